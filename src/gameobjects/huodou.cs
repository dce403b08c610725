/*
 * Defines a mobile fire boss of the old_beast race that attacks with a 16-projectile ring and, as
 * its skill, fires two faster rings in quick succession. behaviour advances the attack timer only
 * while the player is within detection_range. Each attack plays the animation and launches the
 * ring through later_attack after the same 40/60 s delay that clears the animation flag. The skill
 * timer advances on every call regardless of range or player. The skill runs as a coroutine on the
 * enemy component; behaviour never calls the empty to_skill(enemy) override.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace gameobjects
{
    public class huodou : enemyclass
    {

        public huodou(int _id, GameObject enemy_gameobjects)
        {

            this.creature_gameobject = enemy_gameobjects;
            this.id = _id;

            can_move_in_game = true;//是否可以移动
            name = "祸斗";//敌人名称
            enemy_type = gameobjects.enemy_types.boss;//敌人属性（精英，普通，boss）
            attack = 10;//敌人的攻击力
            attackspeed = 6f;//敌人的攻击速度（多少秒攻击一次）
            skillcd = 14;//技能冷却时长
            ballspeed = 10f;//发射子弹的速度
            duringtime = 30f;//子弹存活时长
            movespeed = 20f;//移动速度
            maxhp = 600;//最大生命值
            element = elements.fire;//敌人元素类型
            hp = maxhp;//敌人的当前生命值
            can_near_attack = false;//能不能近身攻击
            detection_range = 40f;//探测范围
            this_race = races.old_beast;
        }

        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            annular_attack(this_object, launcher_object, player, thiszengyi, 16, 0f);

        }

        /// <summary>
        /// Coroutine overload of to_skill. Each ring's projectiles are relabelled as skill shots
        /// and have their speed doubled from whatever annular_attack set.
        /// </summary>
        public IEnumerator to_skill(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            foreach (GameObject g in annular_attack(this_object, launcher_object, player, thiszengyi, 16, 0f))
            {
                g.GetComponent<launcher>().this_launcher.launcher_way = launcher_ways.skill;
                g.GetComponent<launcher>().this_launcher.speed *= 2f;
            }
            // The wait splits the skill into two volleys 0.7 s apart; the arguments captured when
            // the coroutine started are reused for the second.
            yield return new WaitForSeconds(0.7f);
            foreach (GameObject g in annular_attack(this_object, launcher_object, player, thiszengyi, 16, 0f))
            {
                g.GetComponent<launcher>().this_launcher.launcher_way = launcher_ways.skill;
                g.GetComponent<launcher>().this_launcher.speed *= 2f;
            }


        }



        public override void to_skill(enemy this_enemy)
        {

        }


        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)//敌人行为
        {


            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {

                attackspeed_time += 0.02f;
                // attackspeed 6 is the longest wait among these enemies: roughly 300 in-range
                // calls with no bonus.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null)
                {

                    this.creature_gameobject.GetComponent<Animator>().SetBool("attack", true);

                    // The animation flag and the shot share the 40/60 s (about 0.67 s) delay, so
                    // the ring appears as attack is switched off.
                    this_gameobject.GetComponent<enemy>().StartCoroutine(my_create_function.animator_set_bool_later(creature_gameobject, "attack", false, 40f / 60));

                    this_gameobject.GetComponent<enemy>().StartCoroutine(later_attack(this_gameobject, launcher_object, player, this_enemyzengyi, 40f / 60));
                    attackspeed_time = 0;

                }
            }
            skillcd_time += 0.02f;
            // No range or player check here. With skillcd 14 the double ring fires after roughly
            // 700 calls, and player is passed on as given, even when null.
            if (skillcd_time > skillcd)
            {

                skillcd_time = 0;
                this_gameobject.GetComponent<enemy>().StartCoroutine(to_skill(this_gameobject, launcher_object, player, this_enemyzengyi));
            }
            if (!bool_shackles)
            {
                this_gameobject.GetComponent<enemy>().move();
            }

        }
    }

}
