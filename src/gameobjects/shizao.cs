/*
 * Defines two immobile plant enemies with the same values: 40 hp, no attack, skill cooldown 100
 * with the timer starting at 95. Both leave to_attack, to_skill and behaviour empty. Their calls
 * therefore do nothing and no timer advances, so only these field values set them apart from other
 * enemies.
 */
using UnityEngine;

namespace gameobjects
{
    public class shizao : enemyclass
    {
        public shizao(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = false;
            name = "尸藻";
            enemy_type = enemy_types.ordinary;
            attack = 0;
            attackspeed = 4;
            // The cooldown values are set, but this class's empty behaviour never advances
            // skillcd_time or calls to_skill.
            skillcd = 100;
            skillcd_time = 95;
            ballspeed = 20;
            duringtime = 2;
            movespeed = 0;
            maxhp = 40;
            hp = maxhp;
            element = elements.wood;
            can_near_attack = false;
            detection_range = 40;
            this_race = races.plant;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
        }
        public override void to_skill(enemy this_enemy_script)
        {
            
        }
        /// <summary>
        /// Empty, so each update call through this class has no effect.
        /// </summary>
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {

        }
    }
    /// <summary>
    /// Identical to shizao in every value except name; which one is used depends on the id and
    /// object passed in.
    /// </summary>
    public class youlvguo : enemyclass
    {
        public youlvguo(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = false;
            name = "幽绿果";
            enemy_type = enemy_types.ordinary;
            attack = 0;
            attackspeed = 4;
            skillcd = 100;
            skillcd_time = 95;
            ballspeed = 20;
            duringtime = 2;
            movespeed = 0;
            maxhp = 40;
            hp = maxhp;
            element = elements.wood;
            can_near_attack = false;
            detection_range = 40;
            this_race = races.plant;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
        }
        public override void to_skill(enemy this_enemy_script)
        {

        }
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {

        }
    }
}
