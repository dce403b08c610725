/*
 * Defines a moving beast enemy that runs sector_attack on a timer while the player is within 9.6
 * units, adding two delayed attacks each time. Its counter starts at 3, so the first attack needs
 * half the usual count. Movement through the enemy component's move runs on every behaviour call
 * unless bool_shackles is set, whether or not the player is in range.
 */
using UnityEngine;
using static gameobjects.my_create_function;
using gameobjects;
using Pathfinding;
using UnityEngine.SceneManagement;
namespace gameobjects
{
    public class mushe : enemyclass
    {
        public mushe(int _id, GameObject enemy_gameobjects)
        { creature_gameobject = enemy_gameobjects;
            id = _id;
          can_move_in_game = true; 
            name = "木蛇"; enemy_type = enemy_types.ordinary;
          attack = 10; attackspeed = 6; ballspeed = 20; duringtime = 3f; movespeed = 20f;
          maxhp = 40; hp = maxhp; 
            element = elements.physical;
            can_near_attack = false;
            detection_range = 9.6f;
            this_race = races.beast;
            // With attackspeed 6 and no bonus, the first attack needs just over 150 calls of 0.02
            // instead of just over 300.
            attackspeed_time = 3f;

        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            sector_attack(this_object, launcher_object, player, thiszengyi);



        }
        public override void to_skill(enemy this_enemy_script)
        {

        }
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && (player != null))
                {
                    // Each cycle starts one immediate to_attack, then later_attack coroutines with
                    // 0.5 and 1 as delays, all on the enemy component.
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                    this_gameobject.GetComponent<enemy>().StartCoroutine(later_attack(this_gameobject, launcher_object, player, this_enemyzengyi, 0.5f));
                    this_gameobject.GetComponent<enemy>().StartCoroutine(later_attack(this_gameobject, launcher_object, player, this_enemyzengyi, 1));
                    // The counter goes back to 0 here, not to the starting 3, so later cycles take
                    // the full count.
                    attackspeed_time = 0;
                }
            }
             if (bool_shackles == false)
            {
                // This runs even when the player is null or out of range.
                this_gameobject.GetComponent<enemy>().move();
            }
        }
    }
    }
