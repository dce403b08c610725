/*
 * Defines a stationary plant enemy with a 100-unit detection range that runs annular_attack on a
 * timer. When the counter passes the threshold, behaviour sets the animator's attack flag. It then
 * starts two coroutines on the enemy component: one clears the flag and the other runs
 * later_attack, both with the same 0.75 delay. The reset and the delayed attack are therefore
 * scheduled for the same moment.
 */
using UnityEngine;
using static gameobjects.my_create_function;
using gameobjects;
using Pathfinding;
using UnityEngine.SceneManagement;
namespace gameobjects
{
    public class huangdiciji : enemyclass
    {
        public huangdiciji(int _id,GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = false;
            name = "荒地刺棘"; enemy_type = enemy_types.ordinary;
            attack = 6; attackspeed = 3.75f; skillcd = 14; ballspeed = 30f; duringtime = 3f; movespeed = 20f;
            maxhp = 40; element = elements.wood;  hp = maxhp; 
            can_near_attack = false;
            detection_range = 100f;
            this_race = races.plant;
        }
        public override void to_attack(GameObject this_object,GameObject launcher_object,GameObject player, enemyzengyi thiszengyi)
        {
            annular_attack(this_object, launcher_object, player, thiszengyi, 4,0);
        }
        public override void to_skill(enemy this_enemy)
        {
            
        }
        public override void behaviour(GameObject player,enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                // With attackspeed 3.75 and no bonus, the counter must exceed 3.75, which takes
                // 188 calls of 0.02 (187 calls reach only 3.74).
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && (player != null))
                {
                    this.creature_gameobject.GetComponent<Animator>().SetBool("attack", true);
                    this_gameobject.GetComponent<enemy>().StartCoroutine(my_create_function.animator_set_bool_later(creature_gameobject, "attack", false, 0.75f));

                    this_gameobject.GetComponent<enemy>().StartCoroutine(later_attack(this_gameobject, launcher_object, player, this_enemyzengyi,0.75f));

                    // The counter resets at once rather than after the 0.75 delay, so the next
                    // cycle's count starts during the animation.
                    attackspeed_time = 0;
                }
            }
        }
    }
}
