/*
 * Defines a stationary plant enemy with attack 15 and wood element that runs ordinary_attack once
 * per cycle while the player is within 9.6 units. Of the enemies in these files, it is the only
 * one that sets slow to true.
 */
using UnityEngine;
using static gameobjects.my_create_function;
using gameobjects;
using Pathfinding;
using UnityEngine.SceneManagement;
namespace gameobjects
{
    public class yinanlian : enemyclass
    {
        public yinanlian(int _id, GameObject enemy_gameobjects)
        { 
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = false; 
            name = "阴暗莲";enemy_type = enemy_types.ordinary;
            attack = 15; attackspeed = 6; ballspeed = 20; duringtime = 3f; movespeed = 20f;
            maxhp = 40; hp = maxhp; 
             element = elements.wood;
            can_near_attack = false;
            detection_range = 9.6f;
            this_race = races.plant;
            slow = true;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            ordinary_attack(this_object, launcher_object, player, thiszengyi);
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
                // counter only grows while the player is in range and is kept, not cleared, when
                // the player leaves.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && (player != null))
                {
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);

                    // The reset right after the shot makes each cycle start from 0.
                    attackspeed_time = 0;
                }
            }
        }
    }
}
