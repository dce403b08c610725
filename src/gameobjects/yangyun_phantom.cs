/*
 * A boss clone that alternates between running after the player and standing still, and runs one
 * attack coroutine at a time. behaviour counts run_time down while the state is run or wait and
 * switches between those two. It starts an attack only in run, so an attack state blocks further
 * attacks until its coroutine calls reset_state. reset_state picks run or wait from run_time and
 * increments attack_count. attack_count, together with the tianzhi flag, selects the alternating
 * big attacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace gameobjects
{
    public class yangyun_phantom : enemyclass
    {

        public enum now_active_type
        {
            wait,
            run,
            there_attack,
            max_attack,
            long_attack,
            big_near_attack,
            tianzhi
        };

        /// <summary>
        /// Any state other than run and wait means an attack is in progress. behaviour then leaves
        /// pathfinding alone and starts nothing until reset_state replaces it.
        /// </summary>
        private now_active_type now_state = now_active_type.run; //现在的状态
        private float run_time = 3;//逃跑时间
        private int attack_count; //记录攻击次数
        private bool tianzhi = true; //true时攻击次数刚好5次


        public yangyun_phantom(int  _id, GameObject enemy_gameobjects)
        {
            name = "阳云(幻影分身)";
            enemy_type = enemy_types.boss;
            id = _id;
            attack = 10f;
            attackspeed = 6f;
            // Starting at 4 of the threshold 6 shortens the first wait: without a buff, an attack
            // is possible after 2 more units.
            attackspeed_time = 4f;
            ballspeed = 20;
            duringtime = 3;
            movespeed = 100;
            maxhp = 800;
            hp = maxhp;
            element = elements.physical;
            can_near_attack = false;
            detection_range = 100;
            this_race = races.man;
            creature_gameobject = enemy_gameobjects;
            can_move_in_game = true;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
        }
        public override void to_skill(enemy this_enemy_script)
        {

        }
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if (player != null)
            {
                attackspeed_time += 0.02f;
                // run_time is frozen outside run and wait. Attacks start only in run, after the
                // switch to wait below, so run_time is not negative when reset_state later reads
                // it.
                if (now_state == now_active_type.run || now_state == now_active_type.wait)//移动计时
                {
                    run_time -= 0.02f;
                }
                switch (now_state)
                {
                    case now_active_type.wait: //只有在不移动时才启动打人,否则会和寻路组件掰手腕
                        my_create_function.close_pathfinding(this_gameobject);//不脱离生死一线
                        break;
                    case now_active_type.run:
                        my_create_function.open_pathfinding(this_gameobject);
                        break;
                }
                // Below 0 the clone waits. Below -3, which is 150 further calls at 0.02, it runs
                // again with a new run_time from 3 to 8.
                if (run_time < 0) //跑太久
                {
                    creature_gameobject.GetComponent<Animator>().SetBool("move", false);
                    now_state = now_active_type.wait;
                }
                if (run_time < -3) //待太久
                {
                    creature_gameobject.GetComponent<Animator>().SetBool("move", true);
                    now_state = now_active_type.run;
                    run_time = UnityEngine.Random.Range(3f, 8f);
                }

                if (attackspeed_time > (attackspeed - this_enemyzengyi.attackspeed * attackspeed)&&now_state==now_active_type.run)//攻击时刻
                {
                    // Trace: each reset_state adds one. From 0, six ordinary attacks reach 6,
                    // which triggers a big attack and drops the count to 1. That attack's
                    // reset_state makes it 2, so from then on every fifth attack is big. The flag
                    // flips each time, so the first big attack is tianzhi and the next is
                    // max_attack.
                    if(attack_count>5)//大招
                    {
                        if(tianzhi)//天至
                        {
                            now_state = now_active_type.tianzhi;
                            creature_gameobject.GetComponent<Animator>().SetTrigger("tianzhi");
                            this_gameobject.GetComponent<enemy>().StartCoroutine(yangyun_tianzhi(this_gameobject));
                        }
                        else//斩
                        {
                            now_state = now_active_type.max_attack;
                            creature_gameobject.GetComponent<Animator>().SetTrigger("max_skill");
                            this_gameobject.GetComponent<enemy>().StartCoroutine(yangyun_max_skill(this_gameobject));
                        }
                       
                        tianzhi = !tianzhi;
                        attack_count -= 5;
                    }
                    else
                    {
                        // Integer Random.Range(0, 2) yields 0 or 1, so each branch has an even
                        // chance. Under 5 units the choice is there_attack or the dash; otherwise
                        // it is the long attack or the dash.
                        if (Vector2.Distance(player.transform.position, this_gameobject.transform.position) < 5)//近距离攻击
                        {
                            if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                now_state = now_active_type.there_attack;
                                creature_gameobject.GetComponent<Animator>().SetTrigger("there_attack");
                                this_gameobject.GetComponent<enemy>().StartCoroutine(yangyun_there_attack(this_gameobject));
                            }
                            else
                            {
                                now_state = now_active_type.big_near_attack;
                                creature_gameobject.GetComponent<Animator>().SetTrigger("big_near_attack");
                                this_gameobject.GetComponent<enemy>().StartCoroutine(yangyun_big_attack(this_gameobject, player));
                            }

                        }
                        else//选择攻击方式
                        { if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                now_state = now_active_type.long_attack;
                                creature_gameobject.GetComponent<Animator>().SetTrigger("long_attack");
                                this_gameobject.GetComponent<enemy>().StartCoroutine(yangyun_longattack(player, this_enemyzengyi, this_gameobject, launcher_object));
                            }
                            else
                            {
                                now_state = now_active_type.big_near_attack;
                                creature_gameobject.GetComponent<Animator>().SetTrigger("big_near_attack");
                                this_gameobject.GetComponent<enemy>().StartCoroutine(yangyun_big_attack(this_gameobject, player));
                            }
                          
                        }
                    }

                     attackspeed_time= 0 ;
                }
               
            }
            else
            {
                creature_gameobject.GetComponent<Animator>().SetBool("move", false);
            }
        }
       
        private IEnumerator yangyun_longattack(GameObject player,enemyzengyi this_enemyzengyi,GameObject this_gameobject,GameObject launcher_object) //长途攻击
        {
            my_create_function.close_pathfinding(this_gameobject);
            yield return new WaitForSeconds(0.59999996f);
            
            // Dividing x by the x scale gives a value whose sign combines both. A negative result
            // adds 180 to every random angle.
            float enemyx = this_gameobject.GetComponent<enemy>().x/ creature_gameobject.transform.localScale.x;
            for (int i = 0; i < 30; i++)
            {
                var gameobj = ordinary_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                float angle = UnityEngine.Random.Range(0f, 360f);
                if (enemyx < 0)
                {
                    angle += 180;
                }
                gameobj.GetComponent<launcher>().this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), angle);
                // Each bullet is shifted 7.56 along x, positive when the x scale is negative and
                // negative otherwise. Speed is an integer Random.Range, so it runs from 10 to 39.
                gameobj.GetComponent<launcher>().transform.position += creature_gameobject.transform.localScale.x < 0 ? new Vector3(7.56f, 0f, 0f) : new Vector3(-7.56f, 0f, 0);
                gameobj.transform.eulerAngles = new Vector3(0, 0, angle);
                gameobj.GetComponent<launcher>().this_launcher.speed = UnityEngine.Random.Range(10, 40);
            }
            // Pathfinding is not reopened here; if reset_state picks run, behaviour reopens it on
            // the next call.
            reset_state();
        }
        private IEnumerator yangyun_max_skill(GameObject this_gameobject) //斩击
        {
           
            my_create_function.close_pathfinding(this_gameobject);
            can_near_attack = true;
            yield return new WaitForSeconds(1.5f);
            reset_state();
        }
        private IEnumerator yangyun_there_attack(GameObject this_gameobject) //三段斩
        {
            yield return new WaitForSeconds(0.35f);
            my_create_function.close_pathfinding(this_gameobject);
            // Pathfinding is closed only after the first 0.35 s. can_near_attack is raised then
            // and set again near 0.93 s, and reset_state clears it about 1.92 s after the start.
            can_near_attack = true;
            yield return new WaitForSeconds(0.5833333f);
            can_near_attack = true;
            yield return new WaitForSeconds(0.98333335f);
            reset_state();
        }
        private IEnumerator yangyun_big_attack(GameObject this_gameobject,GameObject player) //冲刺
        {
            my_create_function.close_pathfinding(this_gameobject);
            yield return new WaitForSeconds(0.65000004f);
            // Velocity is the offset to the player times 50, so speed grows with distance: 4 units
            // away gives 200. The Vector3 becomes the 2D velocity with z dropped.
            this_gameobject.GetComponent<Rigidbody2D>().velocity = ( player.transform.position-this_gameobject.transform.position ) * 50;
            yield return new WaitForSeconds(0.4f);
            can_near_attack = true;
            yield return new WaitForSeconds(0.5f);
            reset_state();
        }
        private IEnumerator yangyun_tianzhi(GameObject this_gameobject) //天至:大炸范围
        {
            my_create_function.close_pathfinding(this_gameobject);
            invincible = true;
            yield return new WaitForSeconds(2.0833333f);

            int blast_count = 0;
            // Lower health gives more blasts: a ratio above 0.75 gives 10, above 0.5 gives 20,
            // above 0.25 gives 30, and lower gives 40. Example: 500 of 800 is 0.625, so 20.
            if (hp / maxhp > 0.75f)
            {
                blast_count = 10;
            }
            else if (hp / maxhp > 0.5f)
            {
                blast_count = 20;
            }
            else if (hp / maxhp > 0.25f)
            {
                blast_count = 30;
            }else
            {
                blast_count = 40;
            }
            for (int i = 0; i < blast_count; i++)
            {
                float x, y;
                // Each blast lands at a uniform random point inside the room rectangle of size
                // room_active_width by room_active_high, centred on room_centre_posion. This needs
                // an object named map_manager that carries that component.
                var map_size = new Vector2(GameObject.Find("map_manager").GetComponent<map_manager>().room_active_width,
                    GameObject.Find("map_manager").GetComponent<map_manager>().room_active_high);
                var map_center = GameObject.Find("map_manager").GetComponent<map_manager>().room_centre_posion;
                x = UnityEngine.Random.Range(map_center.x - map_size.x / 2, map_center.x + map_size.x / 2);
                y = UnityEngine.Random.Range(map_center.y - map_size.y / 2, map_center.y + map_size.y / 2);
                UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(this_gameobject.GetComponent<enemy>().tianzhi_object, new Vector3(x, y, 0), Quaternion.identity), 1.33f);
            }
            // invincible covers the 2.08 s wind-up and this 0.5 s after the blasts, each of which
            // is destroyed 1.33 s after creation.
            yield return new WaitForSeconds(0.5f);
            invincible = false;
            reset_state();
        }
        private void reset_state()
        {
            // A run_time of exactly 0 counts as used up, so the clone goes back to wait.
            if (run_time > 0)
            {
                now_state = now_active_type.run;
            }
            else
            {
                now_state = now_active_type.wait;
            }
            attack_count++;
            can_near_attack = false;//确保
        }
    }
}
