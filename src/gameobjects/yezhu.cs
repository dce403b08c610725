/*
 * Charging enemy type. When the attack timer passes its threshold, to_attack sets is_attack, and a
 * 5-second coroutine clears it again. While is_attack holds, behaviour plays the walk animation
 * and lets AIPath move at a quarter of movespeed; otherwise it sets maxSpeed to 0, so the enemy
 * stands still.
 */
using UnityEngine;
using System.Collections;
namespace gameobjects
{
    public class yezhu : enemyclass  //野猪怪
    {
        bool is_attack;
        public yezhu(int _id, GameObject enemy_gameobjects)
        {
            this.creature_gameobject = enemy_gameobjects;
            this.id = _id;
            this.can_move_in_game = true;
            this.name = "野猪";
            this.enemy_type = enemy_types.ordinary;
            this.attack = 5f;
            this.attackspeed = 8f;
            this.ballspeed = 50;
            this.duringtime = 1;
            this.movespeed = 30;
            this.maxhp = 50;
            this.hp = this.maxhp;
            this.element = elements.physical;
            this.can_near_attack = false;

            this.detection_range = 100;
            this.can_near_attack = false;

            this.this_race = races.beast;
            // Starting at 5 against a threshold of 8 (with no modifier) means the first charge
            // needs 3 / 0.02 = 150 in-range calls instead of 400.
            this.attackspeed_time = 5;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            can_near_attack = true;
            is_attack = true;
        }
        public override void to_skill(enemy this_enemy_script)
        {

        }

        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if ((player != null) && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                if (attackspeed_time > this.attackspeed - this_enemyzengyi.attackspeed * attackspeed && (player != null))
                {
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                    this_gameobject.GetComponent<enemy>().StartCoroutine(attack_end());
                    attackspeed_time = 0;
                }
            }

            // Checked on every call, even when no player is in range, so the speed is reset as
            // soon as the charge ends.
            if (is_attack)
            {
                this_gameobject.GetComponentInChildren<Animator>().SetBool("walk_bool", true);
                this_gameobject.GetComponent<Pathfinding.AIPath>().maxSpeed = movespeed / 4;
            }
            else
            {
                this_gameobject.GetComponentInChildren<Animator>().SetBool("walk_bool", false);
                this_gameobject.GetComponent<Pathfinding.AIPath>().maxSpeed = 0;
            }
        }
        IEnumerator attack_end()
        {
            yield return new WaitForSeconds(5f);
            is_attack = false;
        }
    }
}
