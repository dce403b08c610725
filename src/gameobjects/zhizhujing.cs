/*
 * Defines an ordinary insect enemy with a short-range bite: it attacks only when the player is
 * within 5 units, freezing its own rigidbody for the wind-up. to_attack starts the animation and
 * three coroutines on the enemy component. At 0.3 s, 0.6 s and 0.6 s they raise can_near_attack,
 * set the constraints to FreezeRotation and clear attack_bool. behaviour advances its timers only
 * within detection_range and moves the enemy whenever it is not shackled. The skill is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace gameobjects
{
    public class zhizhujing : enemyclass
    {

        public zhizhujing(int _id, GameObject enemy_gameobjects)
        {

            this.creature_gameobject = enemy_gameobjects;
            this.id = _id;

            can_move_in_game = true;//是否可以移动
            name = "蜘蛛精";//敌人名称
            enemy_type = gameobjects.enemy_types.ordinary;//敌人属性（精英，普通，boss）
            attack = 10;//敌人的攻击力
            attackspeed = 2.8f;//敌人的攻击速度（多少秒攻击一次）
            ballspeed = 20f;//发射子弹的速度
            duringtime = 2f;//子弹存活时长
            movespeed = 7f * 4;//移动速度
            maxhp = 30;//最大生命值
            hp = maxhp;//敌人的当前生命值
            poison = 1;
            can_near_attack = false;//能不能近身攻击
            detection_range = 20f;//探测范围
            element = elements.physical;//敌人元素类型
            this_race = races.insect;
        }

        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {

            creature_gameobject.GetComponent<Animator>().SetBool("attack_bool", true);
            // FreezeAll stops both position and rotation, so the spider holds still while the bite
            // plays; rig_reset changes this 36/60 = 0.6 s later.
            this_object.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            this_object.GetComponent<enemy>().StartCoroutine(attack_set());
            this_object.GetComponent<enemy>().StartCoroutine(rig_reset(this_object.GetComponent<Rigidbody2D>()));
            this_object.GetComponent<enemy>().StartCoroutine(set_attack_bool_false(0.6f));
        }

        public override void to_skill(enemy this_enemy_script)
        {

        }


        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)//敌人行为
        {
            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                // The timer keeps growing while the player is between 5 and 20 units away. Once
                // the bonus-adjusted wait of 2.8 × (1 − bonus) has passed, the bite fires on the
                // first call the player comes within 5 units.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null && Vector2.Distance(player.transform.position, this_gameobject.transform.position)<5)
                {
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                    attackspeed_time = 0;
                }

                skillcd_time += 0.02f;
                if (skillcd_time > skillcd && player != null)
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

        IEnumerator attack_set()
        {
            // 18/60 = 0.3 s, halfway through the 0.6 s freeze.
            yield return new WaitForSeconds(18f / 60);
            can_near_attack = true;
        }
        IEnumerator rig_reset(Rigidbody2D r)
        {
            yield return new WaitForSeconds(36f / 60);
            // Sets FreezeRotation outright instead of restoring the constraints that existed
            // before FreezeAll, leaving position free and rotation locked.
            r.constraints = RigidbodyConstraints2D.FreezeRotation;
        }
    }

}
