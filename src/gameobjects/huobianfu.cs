/*
 * Defines a ranged fire enemy with no skill. Each behaviour call advances the attack timer by 0.02
 * only while the player is within detection_range, and calls ordinary_attack when the timer passes
 * the scaled threshold. Then, unless bool_shackles is set, it passes movement to the attached
 * enemy component's move.
 */
using UnityEngine;

namespace gameobjects
{
    public class huobianfu : enemyclass
    {
        public huobianfu(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = true;
            name = "火蝙蝠";
            enemy_type = enemy_types.ordinary;
            attack = 10;
            attackspeed = 4;
            ballspeed = 10;
            duringtime = 3.5f;
            movespeed = 40;
            maxhp = 35;
            hp = maxhp;
            element = elements.fire;
            can_near_attack = false;
            detection_range = 20;
            this_race = races.beast;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            ordinary_attack(this_object, launcher_object, player, thiszengyi);
        }
        /// <summary>
        /// Left empty, so this enemy has no skill.
        /// </summary>
        public override void to_skill(enemy this_enemy_script)
        {
        }
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                // With attackspeed 4 and a modifier of 0, a shot comes every 200 in-range calls;
                // out of range the timer keeps its value instead of resetting.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null)
                {
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                    attackspeed_time = 0;
                }
            }
            // Movement runs on every call, whether or not the player is in range or present.
            if (!bool_shackles)
            {
                this_gameobject.GetComponent<enemy>().move();
            }
        }
    }
}
