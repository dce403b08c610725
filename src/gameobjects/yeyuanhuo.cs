/*
 * Fire enemy type that picks its attack by distance when its timer fires. Within half of
 * detection_range (15 units) it plays a short attack and enables pathfinding for 150 behaviour
 * calls. Otherwise it plays a long attack and fires one projectile through ordinary_attack 0.25
 * seconds later. to_attack and to_skill are empty, so the work is done in behaviour and in the
 * coroutines it starts on the enemy component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace gameobjects
{
    public class yeyuanhuo : enemyclass  //业原火
    {
        /// <summary>
        /// Counts the behaviour calls left before pathfinding is switched off again; 0 means no
        /// countdown is running.
        /// </summary>
        public int timer;
        public yeyuanhuo(int _id, GameObject enemy_gameobjects)
        {
            this.creature_gameobject = enemy_gameobjects;
            this.id = _id;
            this.can_move_in_game = true;
            this.name = "业原火";
            this.enemy_type = enemy_types.ordinary;
            this.attack = 7f;
            this.attackspeed = 3f;
            this.ballspeed = 20;
            this.duringtime = 2f;
            this.movespeed = 80;
            this.maxhp = 20;
            this.hp = this.maxhp;
            this.element = elements.fire;
            this.can_near_attack = false;

            this.detection_range = 30;

            this.this_race = races.ghost;
        }

        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
        }
        public override void to_skill(enemy this_enemy_script)
        {
        }

        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            // Pathfinding components are disabled only on the call where timer steps from 1 to 0.
            if (timer > 0)
            {
                timer--;
                if (timer == 0)
                {
                    this_gameobject.GetComponent<Pathfinding.AIPath>().enabled = false;
                    this_gameobject.GetComponent<Pathfinding.Seeker>().enabled = false;
                    this_gameobject.GetComponent<Pathfinding.AIDestinationSetter>().enabled = false;
                }
            }
            if ((player != null) && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                if (attackspeed_time > this.attackspeed - this_enemyzengyi.attackspeed * attackspeed && (player != null))
                {
                    // to_attack is empty for this type, so this call has no effect; the attack
                    // happens in the branches below.
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                    if (Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range / 2)
                    {
                        can_near_attack = true;
                        // Set to 150 before pathfinding is opened, so the chase lasts 150
                        // behaviour calls unless another short attack resets it.
                        timer = 150;
                        my_create_function.open_pathfinding(this_gameobject);
                        creature_gameobject.GetComponent<Animator>().SetBool("shortattack", true);
                        this_gameobject.GetComponent<enemy>().StartCoroutine(return_attack(1));
                    }
                    else
                    {
                        creature_gameobject.GetComponent<Animator>().SetBool("longattack", true);
                        this_gameobject.GetComponent<enemy>().StartCoroutine(return_attack(2));
                        this_gameobject.GetComponent<enemy>().StartCoroutine(longattack(this_gameobject, launcher_object, player, this_enemyzengyi));
                    }
                    attackspeed_time = 0;
                }
            }
        }
        IEnumerator longattack(GameObject this_gameobject, GameObject launcher_object, GameObject player, enemyzengyi this_enemyzengyi)
        {
            yield return new WaitForSeconds(0.25f);
            ordinary_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
        }
        /// <summary>
        /// Code 1 clears shortattack after 3 seconds. Any other code clears longattack after 7/12
        /// seconds, which is longer than the 0.25 second shot delay.
        /// </summary>
        IEnumerator return_attack(int code)
        {
            if (code == 1)
            {
                yield return new WaitForSeconds(3f);
                creature_gameobject.GetComponent<Animator>().SetBool("shortattack", false);

            }
            else
            {
                yield return new WaitForSeconds(7f / 12f);
                creature_gameobject.GetComponent<Animator>().SetBool("longattack", false);

            }
        }

    }
}
