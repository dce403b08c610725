/*
 * Defines a stationary plant enemy that runs ordinary_attack on a timer at most three times, with
 * long-lived settings (duringtime 100, ballspeed 10). behaviour has no range check, so the counter
 * grows on every call while the player exists, even though detection_range is set.
 */
using UnityEngine;
using static gameobjects.my_create_function;
using gameobjects;
using Pathfinding;
using UnityEngine.SceneManagement;
namespace gameobjects
{
    public class zhaohunlinghua : enemyclass
    {
        /// <summary>
        /// Counts shots fired. Reaching 3 stops further attacks for as long as it stays at 3 or
        /// more.
        /// </summary>
        public int launcher_num;
        public zhaohunlinghua(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = false;
            name = "招魂铃花"; enemy_type = enemy_types.ordinary;
            attack = 7; attackspeed = 3; ballspeed =10; duringtime = 100f; movespeed = 20f;
            maxhp = 40; hp = maxhp;
            element = elements.wood;
            can_near_attack = false;
            detection_range = 100f;
            this_race = races.plant;
            launcher_num = 0;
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
            if (player != null)
            {
                attackspeed_time += 0.02f;
                // With attackspeed 3 and no bonus, each shot needs just over 150 calls. After the
                // third shot the counter keeps growing and is never reset, so if launcher_num is
                // lowered, the next call fires at once.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && (player != null)&& launcher_num<3)
                {
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                    launcher_num++;
                    attackspeed_time = 0;
                }
            }
        }
    }
}
