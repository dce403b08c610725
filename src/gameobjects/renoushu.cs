/*
 * A stationary boss that fires timed ring volleys and moves through phases by dropping its child
 * objects, replacing them with summoned enemies, and waiting until those summons are dead.
 * behaviour is the per-call entry point. It starts the volley coroutine on the enemy component
 * when the attack timer fills. Once cant_check_timer runs out, it uses summon_wave and the summons
 * list to decide whether to start the next wave. summon_renou indexes renoushu_childrens 0 to 8,
 * so that array needs at least nine entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace gameobjects
{
    public class renoushu : enemyclass
    {
        int summon_wave; //招了几波人偶
        public renoushu(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = false;
            name = "人偶树";
            enemy_type = enemy_types.boss;
            attack = 5f;
            attackspeed = 8f;
            ballspeed = 20;
            duringtime = 5;
            skillcd = 3;
            movespeed = 0;
            maxhp = 30000;
            hp = maxhp;
            element = elements.thunder;
            can_near_attack = false;
            detection_range = 1000;
            this_race = races.plant;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
           
        }
        /// <summary>
        /// The int parameter only separates this coroutine from the empty override. It makes ten
        /// annular_attack calls 0.2 s apart, each passing 10 and an offset of (i % 5) * 30, so the
        /// offsets run 0, 30, 60, 90, 120 and then repeat once.
        /// </summary>
        public IEnumerator to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi,int c =0) //协程,按顺序播放多个攻击才使用的						
        {
           
            for (int i = 0; i < 10; i++)
            {
              annular_attack(this_object, launcher_object, player, thiszengyi, 10, (i % 5) * 30);
              yield return new WaitForSeconds(0.2f);
            }
        }
        public override void to_skill(enemy this_enemy_script)
        {

        }
        /// <summary>
        /// Summoned enemies of the current wave; check_summon_all_is_dead reads this list.
        /// </summary>
        private List<GameObject> summons= new List<GameObject>();//召唤物
        /// <summary>
        /// Waits 1 before the first phase check and is reset to 4 after each wave. That outlasts
        /// the 1.6 s during which summon_renou leaves the list empty, so the next wave cannot start
        /// before the new summons exist.
        /// </summary>
        private float cant_check_timer = 1f;
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            attackspeed_time += 0.02f;
            // The buff's attackspeed shrinks the threshold as a fraction: with 8 and a buff of
            // 0.25, the volley starts after 6 units, which is 300 calls at 0.02.
            if (attackspeed_time > (attackspeed - this_enemyzengyi.attackspeed * attackspeed) && player != null)
            {
                this_gameobject.GetComponent<enemy>().StartCoroutine(to_attack(this_gameobject, launcher_object, player, this_enemyzengyi));
                attackspeed_time = 0;
            }
            //阶段转换
            invincible = true;//临时无敌
            bool summons_dead=false;
            if (summons.Count == 0)
            {
                summons_dead = true;
            }
            else
            {
                summons_dead= check_summon_all_is_dead();
            }
            cant_check_timer -= 0.02f;
            if (cant_check_timer<0)
            {
                if (summon_wave == 0 & summons_dead)
                {
                    // Wave 0 drops children 0 and 1 and sets change on children 2 to 4, which the
                    // next wave drops.
                    this_gameobject.GetComponent<enemy>().StartCoroutine(summon_renou(1));
                    for (int i = 2; i < 5; i++)
                    {
                        creature_gameobject.GetComponent<enemy_childobject>().renoushu_childrens[i].GetComponent<Animator>().SetBool("change", true);
                    }
                    summon_wave++;
                    cant_check_timer = 4f;
                }
                else if (summon_wave == 1 & summons_dead)
                {
                    this_gameobject.GetComponent<enemy>().StartCoroutine(summon_renou(2));
                    for (int i = 5; i < 9; i++)
                    {
                        creature_gameobject.GetComponent<enemy_childobject>().renoushu_childrens[i].GetComponent<Animator>().SetBool("change", true);
                    }
                    // hp is stepped down directly: 30000 at start, 20000 with the second wave and
                    // 10000 with the third.
                    hp = 20000;
                    summon_wave++;
                    cant_check_timer = 4f;
                }
                else if (summon_wave == 2 & summons_dead)
                {
                    this_gameobject.GetComponent<enemy>().StartCoroutine(summon_renou(3));
                    hp = 10000;
                    summon_wave++;
                    cant_check_timer = 4f;
                }
                else if (summon_wave == 3 & summons_dead)
                {
                    // Once the third wave's summons are gone, it fires one annular_attack with 36
                    // and pushes hp below zero.
                    annular_attack(this_gameobject, launcher_object, player, this_enemyzengyi,36, 0);
                    hp = -1;
                }
            }
        }
        /// <summary>
        /// Returns false at the first summon with hp above zero. An exception from a summon, such
        /// as GetComponent on an already destroyed object, is swallowed, so that summon counts as
        /// dead. An empty list gives true.
        /// </summary>
        private bool check_summon_all_is_dead()
        {
            foreach (var summon_object in summons)
            {
                try
                {
                    if (summon_object.GetComponent<enemy>().this_enemy.hp > 0)
                    {
                        return false;
                    }
                }
                catch
                { 
                }
            }return true;
        }
        private IEnumerator summon_renou(int wave)
        {
            // Cleared before the delay, so for 1.6 s the list is empty and reads as all dead.
            summons.Clear();
            switch (wave)
            {
                case 1:
                    for (int i = 0; i < 2; i++)
                    {
                        
                        // Wave 1 uses children 0-1, wave 2 uses 2-4 and wave 3 uses 5-8. Gravity
                        // lets each child fall before it is replaced. Any other wave value changes
                        // nothing and spawns nothing.
                        creature_gameobject.GetComponent<enemy_childobject>().renoushu_childrens[i].GetComponent<Rigidbody2D>().gravityScale = 1f;
                    }
                    break;
                case 2:
                    for (int i = 2; i < 5; i++)
                    {
                        creature_gameobject.GetComponent<enemy_childobject>().renoushu_childrens[i].GetComponent<Rigidbody2D>().gravityScale = 1f;
                    }
                    break;
                case 3:
                    for (int i = 5; i < 9; i++)
                    {
                        creature_gameobject.GetComponent<enemy_childobject>().renoushu_childrens[i].GetComponent<Rigidbody2D>().gravityScale = 1f;
                    }
                    break;
            }

            yield return new WaitForSeconds(1.6f);
                int first_child = 0;
                int end_child = 0;
                switch (wave)
                {
                    case 1:
                        first_child = 0;
                        end_child = 2;
                        break;
                    case 2:
                        first_child = 2;
                        end_child = 5;
                        break;
                    case 3:
                        first_child = 5;
                        end_child = 9;
                        break;
                }
                for (int i = first_child; i < end_child; i++)
                {
                    // Object.Destroy takes effect only after the current frame's update, so the
                    // next line can still read this child's position as the spawn point.
                    UnityEngine.Object.Destroy(creature_gameobject.GetComponent<enemy_childobject>().renoushu_childrens[i]);
                    var renou = UnityEngine.Object.Instantiate(player_s.instance.enemy_perfab, creature_gameobject.GetComponent<enemy_childobject>().renoushu_childrens[i].transform.position, Quaternion.identity);
                    renou.GetComponent<enemy>().id = 46; //人偶
                    renou.GetComponent<enemy>().is_summon = true;
                    summons.Add(renou);
                }
        }
    }
}
