/*
 * Defines a moving torch enemy that, while the player is within 16 units, runs annular_attack with
 * 16 and 0 as its last arguments. It then starts later_attack with a delay of 2 on the enemy
 * component. Movement through the enemy component's move runs on each call unless bool_shackles is
 * set.
 */
using UnityEngine;
using static gameobjects.my_create_function;
using gameobjects;
using Pathfinding;
using UnityEngine.SceneManagement;
namespace gameobjects
{
    public class naoguihuoba : enemyclass
    {
        public naoguihuoba(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = true;
            name = "闹鬼火把"; enemy_type = enemy_types.ordinary;
            attack = 10; attackspeed = 6; ballspeed = 20; duringtime = 5f; movespeed = 20f;
            maxhp = 40; hp = maxhp;
            element = elements.physical;
            can_near_attack = false;
            detection_range = 16f;
            this_race = races.man_create;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            annular_attack(this_object, launcher_object, player, thiszengyi, 16, 0);
        }
        public override void to_skill(enemy this_enemy_script)
        {

        }
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                // With attackspeed 6 and a bonus of 0.2, the threshold is 4.8, which is passed
                // after 241 calls of 0.02.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && (player != null))
                {
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                    
                    this_gameobject.GetComponent<enemy>().StartCoroutine(later_attack(this_gameobject, launcher_object, player, this_enemyzengyi, 2));
                    // The reset happens as soon as the first attack fires, so counting toward the
                    // next cycle runs during the delay of 2.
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
