/*
 * Defines a spider boss that bites when the player is inside a narrow box around it, and
 * periodically fires an eight-projectile ring. The bite and the skill both raise attack_bool, set
 * can_near_attack after 30/60 s through attack_set, and clear the animation after 0.75 s, all as
 * coroutines on the enemy component. The skill also calls annular_attack. behaviour advances its
 * timers only while the player is within detection_range and never calls move().
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace gameobjects
{
    public class zhizhushouling : enemyclass
    {


        public zhizhushouling(int _id, GameObject enemy_gameobjects)
        {

            this.creature_gameobject = enemy_gameobjects;
            this.id = _id;
            can_move_in_game = true;//是否可以移动
            name = "蜘蛛首领";//敌人名称
            enemy_type = gameobjects.enemy_types.boss;//敌人属性（精英，普通，boss）
            attack = 15;//敌人的攻击力
            attackspeed = 4f;//敌人的攻击速度（多少秒攻击一次）
            ballspeed = 10f;//发射子弹的速度
            skillcd = 10f;
            duringtime = 2.6f;//子弹存活时长
            movespeed = 7f * 4;//移动速度
            maxhp = 500;//最大生命值
            hp = maxhp;//敌人的当前生命值
            poison = 3;
            can_near_attack = false;//能不能近身攻击
            detection_range = 25f;//探测范围
            element = elements.physical;//敌人元素类型
            this_race = races.insect;
        }

        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            creature_gameobject.GetComponent<Animator>().SetBool("attack_bool", true);
            this_object.GetComponent<enemy>().StartCoroutine(attack_set());
            this_object.GetComponent<enemy>().StartCoroutine(set_attack_bool_false(0.75f));

        }

        public override void to_skill(enemy this_enemy_script)
        {
            // The skill replays the bite timing, so can_near_attack is also raised 0.5 s after
            // each ring.
            creature_gameobject.GetComponent<Animator>().SetBool("attack_bool", true);
            this_enemy_script.GetComponent<enemy>().StartCoroutine(attack_set());
            this_enemy_script.StartCoroutine(set_attack_bool_false(0.75f));

            // to_skill receives no launcher or player argument, so the launcher comes from the
            // enemy's list indexed by this enemy's id, and the player is found by object name.
            annular_attack(this_enemy_script.gameObject, this_enemy_script.enemy_launchergameobjects[id], GameObject.Find("player"), this_enemy_script.this_enemyzengyi, 8, 0);
        }


        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)//敌人行为
        {
            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                // With attackspeed 4 and no bonus the threshold is 4, roughly 200 in-range calls.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null)
                {

                    Vector3 player_offset = player.transform.position - this_gameobject.transform.position;
                    // A box test, not a distance: the player must be within 2 units vertically and
                    // 5 horizontally. Otherwise the timer is not reset, so the bite fires on the
                    // first call the player enters the box.
                    if (Mathf.Abs(player_offset.y) < 2f && Mathf.Abs(player_offset.x) < 5f)
                    {

                        to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                        attackspeed_time = 0;
                    }
                }


                skillcd_time += 0.02f;
                // skillcd 10 gives a ring roughly every 500 in-range calls, independent of the
                // bite box.
                if (skillcd_time > skillcd && player != null)
                {

                    skillcd_time = 0;
                    to_skill(this_gameobject.GetComponent<enemy>());
                }
            }

        }
        IEnumerator attack_set()
        {
            yield return new WaitForSeconds(30f / 60);
            can_near_attack = true;
        }

    }

}
