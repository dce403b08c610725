/*
 * Defines a lantern enemy that deals no damage: its to_attack is empty and its counter is never
 * advanced. Once the player comes within 6.4 units, it attaches to the player and circles them at
 * 6.4 units. At that moment it also lowers the player's movespeed bonus and the arm's attackspeed
 * bonus by 0.2 each. Every behaviour call first checks for any tagged enemy with an id other than
 * 30 and sets hp to 0 if none exists.
 */
using UnityEngine;
using static gameobjects.my_create_function;
using gameobjects;
using Pathfinding;
using UnityEngine.SceneManagement;
namespace gameobjects
{
    public class naoguidenglong : enemyclass
    {
        /// <summary>
        /// The flag is set once and never cleared here, so the attach step and the bonus cut run
        /// only once per lantern.
        /// </summary>
        public bool is_follow_player = false;
        public naoguidenglong(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = true;
            name = "闹鬼灯笼"; enemy_type = enemy_types.ordinary;
            attack = 0; attackspeed = 6; ballspeed = 20; duringtime = 5f; movespeed = 30f;
            maxhp = 40; hp = maxhp;
            element = elements.physical;
            can_near_attack = false;
            detection_range = 6.4f;
            this_race = races.man_create;
        }
        public float _radius_length = 6.4f;
        /// <summary>
        /// The angle grows by 0.04 per call while following, so a full turn takes about 2π / 0.04 ≈
        /// 157 calls.
        /// </summary>
        float orbit_angle = 0f;
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            
        }
        public override void to_skill(enemy this_enemy_script)
        {

        }
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            have_enemy_dead();
            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range && is_follow_player == false)
            {
                is_follow_player = true;
                // Pathfinding is removed before reparenting, so path movement no longer moves the
                // lantern.
                this_gameobject.GetComponent<enemy>().delete_pathfinding();
                // This world position is replaced in the same call, because the orbit block below
                // runs right after the flag is set and writes localPosition.
                this_gameobject.transform.position = new Vector3(0, -6.4f);
                // The cut is applied once per lantern. Nothing in this class adds the 0.2 back,
                // including when hp is set to 0.
                player_s.instance.this_zengyi.movespeed -= 0.2f;
                arm.instance.this_zengyi.attackspeed -= 0.2f;
                this_gameobject.transform.parent = player.transform;
            }

            if (is_follow_player == true)
            {
                orbit_angle += 0.04f;
                // localPosition is relative to the player, so the lantern keeps circling at
                // _radius_length as the player moves.
                this_gameobject.transform.localPosition = new Vector3(Mathf.Cos(orbit_angle) * _radius_length, 0f + Mathf.Sin(orbit_angle) * _radius_length, 0);
            }
        }
        void have_enemy_dead()
        {
            // An empty result also counts as having no other enemy, so hp drops to 0.
            GameObject[] all_enemy = GameObject.FindGameObjectsWithTag("Enemy");
            bool have_other_enemy = false;
            foreach (GameObject enemy_object in all_enemy)
            {
                // Objects whose enemy script, found on the object or a parent, has id 30 are
                // ignored, so only other ids keep the lantern alive.
                if (!enemy_object.GetComponentInParent<enemy>().this_enemy.id.Equals(30))
                {
                    have_other_enemy = true;
                    break;
                }
            }
            if (!have_other_enemy)
            {
                hp = 0;
            }
        }
    }
}
