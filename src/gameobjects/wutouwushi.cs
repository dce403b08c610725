/*
 * Melee enemy type. When the player is within 5 units, behaviour fills an attack timer, and
 * to_attack then plays the attack animation, halts pathfinding and freezes the body. A coroutine
 * started on the enemy component undoes all of this 0.75 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace gameobjects
{
    public class wutouwushi : enemyclass  //无头武士
    {
        public wutouwushi(int _id, GameObject enemy_gameobjects)
        {
            this.creature_gameobject = enemy_gameobjects;
            this.id = _id;
            this.can_move_in_game = true;
            this.name = "无头武士";
            this.enemy_type = enemy_types.ordinary;
            this.attack = 5f;
            this.attackspeed = 2f;
            this.skillcd = 15f;
            this.ballspeed = 20;
            this.duringtime = 2f;
            this.movespeed = 35;
            this.maxhp = 40;
            this.hp = this.maxhp;
            this.element = elements.physical;
            this.can_near_attack = false;

            this.detection_range = 5;

            this.this_race = races.ghost;
        }

        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            can_near_attack = true;
            this.creature_gameobject.GetComponent<Animator>().SetBool("attack", true);
            this_object.GetComponent<Pathfinding.AIPath>().enabled = false;
            this_object.GetComponent<Pathfinding.Seeker>().enabled = false;
            this_object.GetComponent<Pathfinding.AIDestinationSetter>().enabled = false;
            // FreezeAll stops all motion during the swing; return_attack then restores
            // FreezeRotation, not whatever constraints were set before.
            this_object.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            this_object.GetComponent<enemy>().StartCoroutine(return_attack(this_object));
        }
        public override void to_skill(enemy this_enemy_script)
        {

        }

        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if ((player != null) && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                // The timer grows only while the player is in range. With attackspeed 2 and
                // modifier 0.25, the threshold is 2 - 0.5 = 1.5, reached after a little over 75
                // calls.
                attackspeed_time += 0.02f;
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && (player != null))
                {
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                    attackspeed_time = 0;
                }
            }
        }

        IEnumerator return_attack(GameObject this_object)
        {
            yield return new WaitForSeconds(0.75f);
            this.creature_gameobject.GetComponent<Animator>().SetBool("attack", false);
            // Re-enables the three pathfinding components that to_attack switched off, so the
            // enemy resumes moving toward its target.
            this_object.GetComponent<Pathfinding.AIPath>().enabled = true;
            this_object.GetComponent<Pathfinding.Seeker>().enabled = true;
            this_object.GetComponent<Pathfinding.AIDestinationSetter>().enabled = true;
            this_object.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        }

    }
}
