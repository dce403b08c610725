/*
 * Defines an ordinary plant enemy that stops, places a shot beside itself and, after a pause,
 * flings that shot at the player's current position. to_attack clears can_move_in_game, spawns the
 * shot with an extra offset vector, and starts two coroutines with the same 35/60 s delay. One
 * coroutine re-enables movement; the other re-aims and launches the shot. behaviour moves the
 * enemy only while it is neither shackled nor paused, so it stands still during the wind-up. The
 * skill is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace gameobjects
{
    public class yingyao : enemyclass
    {

        public yingyao(int _id, GameObject enemy_gameobjects)
        {

            this.creature_gameobject = enemy_gameobjects;
            this.id = _id;
            can_move_in_game = true;//是否可以移动
            name = "樱妖";//敌人名称
            enemy_type = gameobjects.enemy_types.ordinary;//敌人属性（精英，普通，boss）
            attack = 15;//敌人的攻击力
            attackspeed = 3f;//敌人的攻击速度（多少秒攻击一次）
            ballspeed = 0f;//发射子弹的速度
            duringtime = 3f;//子弹存活时长
            movespeed = 20f;//移动速度
            maxhp = 20;//最大生命值
            hp = maxhp;//敌人的当前生命值
            poison = 2;
            element = elements.wood;//敌人元素类型
            can_near_attack = false;//能不能近身攻击
            detection_range = 30f;//探测范围
            this_race = races.plant;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            // Paired with return_attack, which sets this back to true after the same delay as
            // launcher_run.
            can_move_in_game = false;
            this_object.GetComponent<enemy>().StartCoroutine(return_attack());
            // launcher_run later replaces this shot's speed with 40, regardless of ballspeed.
            GameObject launcher_gameobject = ordinary_attack(this_object, launcher_object, player, thiszengyi, new Vector3(2f, 0, 0));
            this_object.GetComponent<enemy>().StartCoroutine(launcher_run(launcher_gameobject.GetComponent<launcher>()));
        }

        public override void to_skill(enemy this_enemy_script)
        {

        }


        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)//敌人行为
        {


            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                // With attackspeed 3 and no bonus the threshold is 3, roughly 150 in-range calls.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null)
                {
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                    attackspeed_time = 0;
                }
            }
            // can_move_in_game is false for 35/60 s after each attack, which holds the enemy in
            // place.
            if (!bool_shackles && can_move_in_game)
            {
                this_gameobject.GetComponent<enemy>().move();
            }
        }
        IEnumerator return_attack()
        {
            yield return new WaitForSeconds(35f / 60);
            can_move_in_game = true;
        }
        IEnumerator launcher_run(launcher launcher_script)
        {

            yield return new WaitForSeconds(35f / 60);

            // Unity's overloaded comparison makes this false once the shot object has been
            // destroyed, so a shot that expired during the wait is skipped.
            if (launcher_script != null)
            {
                // The player is looked up by object name at release time, so the aim uses where
                // the player is then, not where it was when the attack began.
                Vector2 player_position = GameObject.Find("player").transform.position;
                // Vector2.Angle returns an unsigned 0 to 180 degrees; it is negated when the
                // player is below to get a signed angle. For example, a player straight below
                // gives 90, which becomes −90.
                float angle = Vector2.Angle(new Vector2(player_position.x - launcher_script.transform.position.x, player_position.y - launcher_script.transform.position.y), Vector2.right);
                if (player_position.y < launcher_script.transform.position.y)
                {
                    angle = -angle;
                }

                launcher_script.transform.eulerAngles = new Vector3(0, 0, angle);
                launcher_script.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), angle);
                launcher_script.this_launcher.speed = 40f;







            }
        }







    }

}
