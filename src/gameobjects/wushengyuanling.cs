/*
 * Defines a moving enemy with attack 15 and a 40-unit detection range that runs ordinary_attack
 * once per cycle. behaviour counts and fires only while the player is in range. It calls the enemy
 * component's move on every call unless bool_shackles is set.
 */
using UnityEngine;
using static gameobjects.my_create_function;
using gameobjects;
using Pathfinding;
using UnityEngine.SceneManagement;
namespace gameobjects
{
    public class wushengyuanling : enemyclass
    {
        public wushengyuanling(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = true;
            name = "无声怨灵"; enemy_type = enemy_types.ordinary;
            attack = 15; attackspeed = 4; ballspeed = 15; duringtime = 3f; movespeed = 20f;
            maxhp = 40; hp = maxhp;
            element = elements.physical;
            can_near_attack = false;
            detection_range = 40f;
            this_race = races.man_create;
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
                // The threshold is attackspeed × (1 − bonus). With 4 and a bonus of 0.25 it is 3,
                // passed after 151 calls of 0.02. A bonus of 1 or more fires on every in-range
                // call.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && (player != null))
                {
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);

                    // The counter restarts from 0 right after the shot.
                    attackspeed_time = 0;
                }
            }
            if (bool_shackles == false)
            {
                // Movement is outside the range check, so it also runs when the player is null or
                // far away.
                this_gameobject.GetComponent<enemy>().move();
            }
        }
    }
}
