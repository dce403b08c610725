/*
 * A summoned ranged enemy that, after a spawn delay, chases the player and picks one of three
 * attack coroutines by distance. On each call, behaviour points pathfinding at the player. When
 * attackspeed_time passes its threshold, it starts near_attack, long_near_attack or long_attack on
 * the enemy component. Each coroutine closes pathfinding and raises can_near_attack during its
 * animation, then reopens pathfinding at its end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace gameobjects
{
    public class renoushuzhaohuanwu : enemyclass  //人偶树的召唤物--扔斩击的弓箭手
    {
        private float timer = 2.5f ;//出生无敌时间
        public renoushuzhaohuanwu(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = true;
            name = "人偶树召唤物";
            enemy_type = enemy_types.elite;
            attack = 10f;
            attackspeed = 2f;
            skillcd = 15f;
            ballspeed = 35;
            duringtime = 2f;
            movespeed = 70f;
            maxhp = 300f;
            hp = maxhp;
            element = elements.thunder;
            can_near_attack = false;
            detection_range = 100;
            this_race = races.man_create;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {

        }
        public override void to_skill(enemy this_enemy_script)
        {

        }
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            // At 0.02 per call, the 2.5 s delay lasts 125 calls, and nothing else runs during
            // them.
            if (timer > 0)
            {
                timer -= 0.02f;
                return;
            }
            if (player != null)
            {
                creature_gameobject.GetComponent<Animator>().SetBool("walk", true);//移动动画
                this_gameobject.GetComponent<enemy>().this_pathfinding.target = player.transform;//敌人索敌
                attackspeed_time += 0.02f;
                if (attackspeed_time > (attackspeed - this_enemyzengyi.attackspeed * attackspeed) && player != null)
                {
                    float player_distance = Vector2.Distance(player.transform.position, this_gameobject.transform.position);
                    // Under 3.84 it makes the close attack. Between 5.35 and 8.65, with a height
                    // gap under 1.2, it makes the slash. Every other case takes the ranged shot,
                    // including 3.84 to 5.35, anything beyond 8.65 and any larger height gap.
                    // Example: distance 6 at the same height chooses the slash.
                    if (player_distance < 3.84f)
                    {
                        this_gameobject.GetComponent<enemy>().StartCoroutine(near_attack(this_gameobject));
                        attackspeed_time = 0;
                    }
                    else if (player_distance>5.35f&& player_distance < 8.65f && Mathf.Abs(player.transform.position.y - this_gameobject.transform.position.y) < 1.2f)
                    {
                        this_gameobject.GetComponent<enemy>().StartCoroutine(long_near_attack(this_gameobject, launcher_object, player, this_enemyzengyi));
                        // Setting -1 instead of 0 lengthens the next wait: with threshold 2 and no
                        // buff, 3 units pass before the next attack. That is more than this
                        // coroutine's 0.92 + 1.67 = 2.58 s.
                        attackspeed_time = -1;
                    }else
                    {
                        this_gameobject.GetComponent<enemy>().StartCoroutine(long_attack(this_gameobject, launcher_object, player, this_enemyzengyi));
                        attackspeed_time = 0;
                    }
                   
                    
                }
            }
        }
        private IEnumerator near_attack(GameObject this_object) //短距离攻击
        {
            my_create_function.close_pathfinding(this_object);//不移动
            can_move_in_game = false;//不移动
            creature_gameobject.GetComponent<Animator>().SetTrigger("near_attack");//攻击动画
            can_near_attack = true;//颜色修改
            yield return new WaitForSeconds(0.6666666f);
            my_create_function.open_pathfinding(this_object);//恢复移动
            can_near_attack = false;//颜色修改
            can_move_in_game = true;//恢复移动
        }
        private IEnumerator long_near_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi) //长条斩击
        {
            my_create_function.close_pathfinding(this_object);//不移动
            can_move_in_game = false;//不移动
            can_near_attack = true;//颜色修改
            creature_gameobject.GetComponent<Animator>().SetTrigger("long_near_attack");//攻击动画
            yield return new WaitForSeconds(0.9166666f);
            // Fires from enemy_launchergameobjects[40] rather than the passed launcher, offset 3.5
            // upward, after the 0.92 s wind-up.
            var launcherobj = ordinary_attack(this_object, this_object.GetComponent<enemy>().enemy_launchergameobjects[40], player, thiszengyi, new Vector3(0, 3.5f, 0)); //召唤"火"
            float to_angle = 0;
            // A negative x scale selects -25 degrees, otherwise -155. The same angle rotates both
            // the object and the direction vector (1, 0), so the slash travels the way it points.
            if (creature_gameobject.transform.localScale.x < 0)
            {
                to_angle = -25;
            }
            else
            {
                to_angle = -155;
            }
            launcherobj.transform.eulerAngles = new Vector3(0, 0, to_angle);
            launcherobj.GetComponent<launcher>().this_launcher.direction =
                my_create_function.vector_rotate(new Vector2(1, 0), to_angle);
            // These values are written after ordinary_attack returns the launcher, so they replace
            // whatever it held for speed, duringtime, id and is_through_wall.
            launcherobj.GetComponent<launcher>().this_launcher.speed = 50;
            launcherobj.GetComponent<launcher>().this_launcher.duringtime = 0.35f;
            launcherobj.GetComponent<launcher>().this_launcher.id = 40;
            launcherobj.GetComponent<launcher>().this_launcher.is_through_wall = true;
            // Pathfinding reopens only after this further 1.67 s, so the enemy stands still for
            // about 2.58 s in total.
            yield return new WaitForSeconds(1.6666666f);
            can_near_attack = false;//颜色修改
            my_create_function.open_pathfinding(this_object);//恢复移动
        }
        private IEnumerator long_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi) //远程攻击
        {
            my_create_function.close_pathfinding(this_object);//不移动
            can_move_in_game = false;//不移动
            creature_gameobject.GetComponent<Animator>().SetTrigger("long_attack");//攻击动画
            can_near_attack = true;//颜色修改
            yield return new WaitForSeconds(0.5833333f);
            // Fires through the passed launcher with a (3, 0, 0) offset 0.58 s after the trigger.
            // Movement resumes 0.08 s later.
            ordinary_attack(this_object, launcher_object, player, thiszengyi, new Vector3(3, 0, 0));
                  
            yield return new WaitForSeconds(0.08333333f);
            can_near_attack = false;//颜色修改
            my_create_function.open_pathfinding(this_object);//恢复移动
            can_move_in_game = true;//恢复移动
        }
    }
}
