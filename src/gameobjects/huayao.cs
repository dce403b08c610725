/*
 * Defines an ordinary mobile plant enemy that fires rings through annular_attack and periodically
 * calls sprite_power_recover(5). Its attack timer advances only while the player is within
 * detection_range. Its skill timer advances on every call, in range or not, so the skill keeps
 * firing while the player is away or missing. Each attack also raises the animator's attack_bool
 * and the enemy component's huayao_attack_bool, then schedules set_attack_bool_false after one
 * second. Movement runs whenever the enemy is not shackled.
 */
using UnityEngine;
namespace gameobjects
{
    public class huayao : enemyclass
    {

        public huayao(int _id, GameObject enemy_gameobjects)
        {

            this.creature_gameobject = enemy_gameobjects;
            this.id = _id;
            can_move_in_game = true;//是否可以移动
            name = "花妖";//敌人名称
            enemy_type = gameobjects.enemy_types.ordinary;//敌人属性（精英，普通，boss）
            attack = 10;//敌人的攻击力
            attackspeed = 4f;//敌人的攻击速度（多少秒攻击一次）
            skillcd = 10;
            ballspeed = 20f;//发射子弹的速度
            duringtime = 2f;//子弹存活时长
            movespeed = 20f;//移动速度
            maxhp = 25;//最大生命值
            hp = maxhp;//敌人的当前生命值
            element = elements.wood;//敌人元素类型
            can_near_attack = false;//能不能近身攻击
            detection_range = 40f;//探测范围
            this_race = races.plant;
        }

        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {

            // The projectiles annular_attack returns are not touched here, so they keep whatever
            // settings it gave them.
            annular_attack(this_object, launcher_object, player, thiszengyi, 4, 45);


        }

        public override void to_skill(enemy this_enemy_script)
        {
            sprite_power_recover(5);
        }


        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)//敌人行为
        {


            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                // attackspeed 4 gives a threshold of 4 × (1 − bonus); with a bonus of 0.25 that is
                // 3, roughly 150 in-range calls.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null)
                {

                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                    this.creature_gameobject.GetComponent<Animator>().SetBool("attack_bool", true);
                    // A flag specific to this enemy, kept on the shared enemy component and raised
                    // together with the animator's attack_bool.
                    this_gameobject.GetComponent<enemy>().huayao_attack_bool = true;
                    this_gameobject.GetComponent<enemy>().StartCoroutine(set_attack_bool_false(1f));
                    attackspeed_time = 0;

                }
                // In range the timer advances here, once per call, so the skill fires every 10 s.
                skillcd_time += 0.02f;
                if (skillcd_time > skillcd && player != null)
                {

                    skillcd_time = 0;
                    to_skill(this_gameobject.GetComponent<enemy>());
                }
            }
            else
            {
                // Out of range the skill fires without any player check, so with skillcd 10 it
                // repeats after roughly 500 calls whether or not a player exists.
                skillcd_time += 0.02f;
                if (skillcd_time > skillcd)
                {

                    skillcd_time = 0;
                    to_skill(this_gameobject.GetComponent<enemy>());
                }
            }
            if (!bool_shackles)
            {
                this_gameobject.GetComponent<enemy>().move();
            }
        }



    }

}
