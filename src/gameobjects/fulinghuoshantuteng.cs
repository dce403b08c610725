/*
 * Defines a stationary fire enemy that drops four copies of an attack launcher around the player's
 * current position on a timer while the player is within 20 units. behaviour counts toward the
 * attack threshold, switches to the attack texture, calls to_attack directly and starts
 * attack_sprite_reset on the enemy component. The launchers are destroyed after about 2.08
 * seconds, and the idle texture comes back after the same delay. The launcher prefab and both
 * textures are read from the enemy component on the passed object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static UnityEngine.Object;
using static gameobjects.my_create_function;
using gameobjects;
using Pathfinding;
using UnityEngine.SceneManagement;
namespace gameobjects
{
    public class fulinghuoshantuteng : enemyclass
    {
        public fulinghuoshantuteng(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = false;
            name = "附灵火山图腾"; enemy_type = enemy_types.ordinary;
            attack = 5; attackspeed = 4; ballspeed = 20; duringtime = 1.75f; movespeed = 40f;
            maxhp = 50; hp = maxhp;
            element = elements.fire;
            can_near_attack = false;
            detection_range = 20f;
            this_race = races.man_create;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            // i takes 2, 3, 4 and 5, giving four spawns, and 5 falls to default. The offsets put
            // launchers 3.2 above and 3.2 below the player and at (3.2, 3.2) and (-3.2, 3.2), so
            // two of them sit on the upper diagonals.
            for (int i = 2; i < 6; i++)
            {
                
                // The position is read inside the loop, but all four reads happen in the same
                // call, so they share one point.
                Vector3 player_pos = player.transform.position;
                GameObject this_launcher;
                switch (i)
                {
                    case 2:
                        this_launcher = Instantiate(this_object.GetComponent<enemy>().huoshantuteng_attack_launcher, player_pos + new Vector3(0, 3.2f, 0), Quaternion.identity); break;
                    case 3:
                        this_launcher = Instantiate(this_object.GetComponent<enemy>().huoshantuteng_attack_launcher, player_pos + new Vector3(0, -3.2f, 0), Quaternion.identity); break;
                    case 4:
                        this_launcher = Instantiate(this_object.GetComponent<enemy>().huoshantuteng_attack_launcher, player_pos + new Vector3(3.2f, 3.2f, 0), Quaternion.identity); break;
                    default:
                        this_launcher = Instantiate(this_object.GetComponent<enemy>().huoshantuteng_attack_launcher, player_pos + new Vector3(-3.2f, 3.2f, 0), Quaternion.identity); break;
                }
                // (5 / 6f) * 2.5f is float math: 0.8333 × 2.5 ≈ 2.083 seconds, the same wait that
                // attack_sprite_reset uses.
                Destroy(this_launcher, (5 / 6f) * 2.5f);
            }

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
                // which is passed after 151 calls of 0.02. A bonus of 1 or more makes it zero or
                // less, so every in-range call attacks.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && (player != null))
                {
                    // The texture array must hold at least two entries. Index 1 stays until the
                    // coroutine puts back index 0.
                    this.creature_gameobject.GetComponent<SpriteRenderer>().sprite = this_gameobject.GetComponent<enemy>().fulinghuoshantuteng_textures[1];
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                    // The coroutine runs on the enemy component. If that object is deactivated
                    // before the wait ends, the reset never runs and the attack texture stays.
                    this_gameobject.GetComponent<enemy>().StartCoroutine(attack_sprite_reset(this_gameobject));
                    attackspeed_time = 0;
                }
            }
        }
        IEnumerator attack_sprite_reset(GameObject this_gameobject)
        {
            yield return new WaitForSeconds((5 / 6f) * 2.5f);
            this.creature_gameobject.GetComponent<SpriteRenderer>().sprite = this_gameobject.GetComponent<enemy>().fulinghuoshantuteng_textures[0];
        }
    }
}
