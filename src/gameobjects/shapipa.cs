/*
 * Defines an insect enemy that runs ordinary_attack on a timer while the player is within 12.8
 * units, passing an extra offset of 1.4 on y. can_move_in_game is true, but behaviour has no
 * movement call, so this class by itself only counts and attacks.
 */
using UnityEngine;
using static gameobjects.my_create_function;
using gameobjects;
using Pathfinding;
using UnityEngine.SceneManagement;
namespace gameobjects
{
    public class shapipa : enemyclass
    {
        public shapipa(int _id, GameObject enemy_gameobjects)
        { creature_gameobject = enemy_gameobjects;
            id = _id;
          can_move_in_game = true; 
            name = "沙琵琶"; enemy_type = enemy_types.ordinary;
          attack = 8; attackspeed = 6; ballspeed = 20; duringtime = 5f; movespeed = 20f;
          maxhp = 40; hp = maxhp; 
            element = elements.physical;
            can_near_attack = false;
            detection_range = 12.8f;
            this_race = races.insect;

        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            ordinary_attack(this_object, launcher_object, player, thiszengyi,new Vector3(0,1.4f,0));
            
        }
        public override void to_skill(enemy this_enemy_script)
        {

        }
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                // With attackspeed 6 and no bonus, a shot needs just over 300 calls of 0.02. The
                // counter only grows while the player is in range, so leaving range pauses it
                // without clearing it.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && (player != null))
                {
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);

                    // The reset follows the shot, so each cycle starts again from 0.
                    attackspeed_time = 0;
                }
            }
        }
    }
    }
