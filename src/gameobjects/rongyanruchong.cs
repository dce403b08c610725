/*
 * Defines a stationary fire enemy with no skill. behaviour only runs the attack timer, which
 * advances by 0.02 per call while the player is within 20 units. It calls ordinary_attack each
 * time the timer passes attackspeed reduced by the attack-speed modifier.
 */
using UnityEngine;

namespace gameobjects
{
    public class rongyanruchong : enemyclass
    {
        public rongyanruchong(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = false;
            name = "熔岩蠕虫";
            enemy_type = enemy_types.ordinary;
            attack = 8;
            attackspeed = 4;
            ballspeed = 20;
            duringtime = 2;
            movespeed = 0;
            maxhp = 22;
            hp = maxhp;
            // Starts the timer explicitly at 0, so the first shot needs the full interval.
            attackspeed_time = 0;
            element = elements.fire;
            can_near_attack = false;
            detection_range = 20;
            this_race = races.insect;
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
            // With attackspeed 4 and a modifier of 0, that is a shot every 200 in-range calls; the
            // timer keeps its value while the player is out of range.
            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null)
                {
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                    attackspeed_time = 0;
                }
            }
        }
    }
}
