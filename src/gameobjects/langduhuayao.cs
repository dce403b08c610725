/*
 * Defines a stationary elite plant enemy that fires single shots via ordinary_attack and grows
 * after lingering near the player. behaviour advances the attack timer and a grow counter only
 * while the player is within detection_range. Each attack raises attack_bool, then schedules its
 * reset after 0.33 s and the shot after 15/60 = 0.25 s, both as coroutines on the enemy component.
 * The skill timer runs on every call but the skill is empty, and behaviour never calls move().
 */
using UnityEngine;
namespace gameobjects
{
    public class langduhuayao : enemyclass
    {

        /// <summary>
        /// Number of in-range behaviour calls; it is only incremented, so the size change below
        /// happens on a single call.
        /// </summary>
        int grow_time;

        public langduhuayao(int _id, GameObject enemy_gameobjects)
        {

            this.creature_gameobject = enemy_gameobjects;
            this.id = _id;

            can_move_in_game = false;//是否可以移动
            name = "狼毒花妖";//敌人名称
            enemy_type = gameobjects.enemy_types.elite;//敌人属性（精英，普通，boss）
            attack = 8;//敌人的攻击力
            attackspeed = 4f;//敌人的攻击速度（多少秒攻击一次）
            ballspeed = 20f;//发射子弹的速度
            duringtime = 5f;//子弹存活时长
            movespeed = 20f;//移动速度
            maxhp = 40;//最大生命值
            hp = maxhp;//敌人的当前生命值
            element = elements.wood;//敌人元素类型
            can_near_attack = false;//能不能近身攻击
            detection_range = 40f;//探测范围
            this_race = races.plant;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {

            ordinary_attack(this_object, launcher_object, player, thiszengyi);

        }

        public override void to_skill(enemy this_enemy_script)
        {

        }


        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)//敌人行为
        {


            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {

                attackspeed_time += 0.02f;
                grow_time += 1;
                // With attackspeed 4 and a bonus of 0.5 the wait drops to 2, roughly 100 in-range
                // calls.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null)
                {
                    creature_gameobject.GetComponent<Animator>().SetBool("attack_bool", true);
                    this_gameobject.GetComponent<enemy>().StartCoroutine(set_attack_bool_false(0.33f));
                    this_gameobject.GetComponent<enemy>().StartCoroutine(later_attack(this_gameobject, launcher_object, player, this_enemyzengyi, 15f / 60));
                    attackspeed_time = 0;

                }
                // Sets the enemy's x and y to 2 on exactly the 400th in-range call;
                // bianyidelangduhuayao uses 4 at the same count.
                if (grow_time == 400)
                {
                    this_gameobject.GetComponent<enemy>().x = 2f;
                    this_gameobject.GetComponent<enemy>().y = 2f;
                }

            }
            // skillcd is not set in the constructor, so the interval comes from enemyclass; firing
            // still needs a non-null player.
            skillcd_time += 0.02f;
            if (skillcd_time > skillcd && player != null)
            {

                skillcd_time = 0;
                to_skill(this_gameobject.GetComponent<enemy>());
            }

        }


    }

}
