/*
 * Defines a stationary fire enemy that throws three lava blobs per volley, each of which later
 * spawns an explosion effect. behaviour pulses the animator's attack flag twice and starts
 * later_attack at 0.5 and 1 on the enemy component. to_attack builds the blobs from
 * launcher_object, sets their damage and launch velocity, and hands two timed coroutines to each
 * blob's launcher component. long_attack flips after every volley, so successive volleys alternate
 * between a narrow and a wide spread.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using gameobjects;
using Pathfinding;
using UnityEngine.SceneManagement;
using static gameobjects.my_create_function;
namespace gameobjects
{

    public class yanjiangxiaoyao : enemyclass
    {
        /// <summary>
        /// The flag starts false, so the narrow spread comes first.
        /// </summary>
        bool long_attack = false;
        public yanjiangxiaoyao(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects; id = _id;
            can_move_in_game = false;
            name = "岩浆小妖"; enemy_type = enemy_types.ordinary;
            attack = 10; attackspeed = 4; ballspeed = 20; duringtime = 1.75f; movespeed = 40f;
            maxhp = 40; hp = maxhp;
            element = elements.fire;
            can_near_attack = false;
            detection_range = 20f;
            this_race = races.nature;

        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            for(int i = 0;i<3;i++)
            {
                // Each blob starts 0.5 above the enemy. launcher_object must carry launcher,
                // Rigidbody2D and Animator components.
                GameObject blob = GameObject.Instantiate(launcher_object, this_object.transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
                launcher this_launcher = blob.GetComponent<launcher>();
                // Damage is attack × (1 + bonus): 10 with a bonus of 0.5 gives 15.
                this_launcher.this_launcher.attacker = this_object.gameObject; this_launcher.this_launcher.attack = attack + thiszengyi.attack * attack; this_launcher.this_launcher.speed = 10f;
                // The extra attack is taken from the enemy script on this object or a parent.
                this_launcher.this_launcher.id = id; this_launcher.this_launcher.this_extra_attack = this_object.gameObject.GetComponentInParent<enemy>().this_extra_attack;
                this_launcher.this_launcher.duringtime = duringtime; this_launcher.this_launcher.launcherform = launcher_form.enemy;
                // Only the middle blob gets its gravityScale changed; the two side blobs keep the
                // prefab's value.
                if (long_attack == false)
                {
                    if (i == 0)
                    {
                        // Narrow spread: sideways speeds of −2, 2 and 0, each with an upward speed
                        // of 8.
                        blob.GetComponent<Rigidbody2D>().velocity = new Vector2(-2f, 8);
                    }
                    else if (i == 1)
                    {
                        blob.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 8);
                    }
                    else if (i == 2)
                    {
                        blob.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 8);
                        blob.GetComponent<Rigidbody2D>().gravityScale = 1.2f;
                    }
                }
                else
                {
                    if (i == 0)
                    {
                        // Wide spread doubles the sideways speed to 4 and gives the middle blob a
                        // gravityScale of 1.3 instead of 1.2.
                        blob.GetComponent<Rigidbody2D>().velocity = new Vector2(-4, 8);
                    }
                    else if (i == 1)
                    {
                        blob.GetComponent<Rigidbody2D>().velocity = new Vector2(4, 8);
                    }
                    else if (i == 2)
                    {
                        blob.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 8);
                        blob.GetComponent<Rigidbody2D>().gravityScale = 1.3f;
                    }
                }
                // The animator is frozen at launch and resumed by the first coroutine after 1.2
                // seconds.
                blob.GetComponent<Animator>().speed = 0f;
                // Both coroutines run on the blob's own launcher component. If the blob is
                // destroyed or deactivated before they finish, they stop and no explosion appears.
                this_launcher.StartCoroutine(yuanjiangtuan_animation_IE(blob));
                this_launcher.StartCoroutine(yuanjiangtuan_create_bomb(blob));
                this_launcher.this_launcher.element = element;

            }
            // The flip comes after the loop, so all three blobs of one volley share the same
            // spread.
            long_attack = (long_attack == false);
        }
        public override void to_skill(enemy this_enemy_script)
        {

        }
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                // With attackspeed 4 and no bonus, a volley sequence starts after just over 200
                // calls of 0.02.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && (player != null))
                {
                    
                    // There are two pulses: the flag goes true now and false at 0.5, then is set
                    // true at 0.5 and false at 1. Each pulse ends together with a later_attack at
                    // the same delay.
                    this.creature_gameobject.GetComponent<Animator>().SetBool("attack", true);
                     this_gameobject.GetComponent<enemy>().StartCoroutine(my_create_function.animator_set_bool_later(creature_gameobject, "attack", false, 0.5f));
                     this_gameobject.GetComponent<enemy>().StartCoroutine(later_attack(this_gameobject, launcher_object, player, this_enemyzengyi, 0.5f));

                     this_gameobject.GetComponent<enemy>().StartCoroutine(my_create_function.animator_set_bool_later(creature_gameobject, "attack", true, 0.5f));
                     this_gameobject.GetComponent<enemy>().StartCoroutine(my_create_function.animator_set_bool_later(creature_gameobject, "attack", false, 1f));
                     this_gameobject.GetComponent<enemy>().StartCoroutine(later_attack(this_gameobject, launcher_object, player, this_enemyzengyi, 1f));
                    // The reset happens at once, so counting toward the next cycle overlaps the
                    // one-second sequence.
                    attackspeed_time = 0;

                }
            }
        }
        //延迟1.2秒，岩浆团子动画变得有意义
        IEnumerator yuanjiangtuan_animation_IE(GameObject this_launcher)
        {
            yield return new WaitForSeconds(1.2f);
            // Speed 1 restores normal playback after the freeze set in to_attack.
            this_launcher.GetComponent<Animator>().speed = 1f;
        }
        //延迟1.7s，岩浆团子爆炸
        IEnumerator yuanjiangtuan_create_bomb(GameObject this_launcher)
        {
            yield return new WaitForSeconds(1.7f);
            // The effect appears wherever the blob is 1.7 seconds after launch. The prefab comes
            // from the enemy script on creature_gameobject or a parent.
            GameObject bomb_object = GameObject.Instantiate(this.creature_gameobject.GetComponentInParent<enemy>().huoshan_bomb_effect, this_launcher.transform.position, Quaternion.identity);
            // The effect prefab must have a water component. Its damage is a fixed 10, not scaled
            // by attack or the bonus.
            bomb_object.GetComponent<water>().this_bomb_attack = 10f;
            // The explosion object is removed 0.45 seconds after it appears.
            GameObject.Destroy(bomb_object, 0.45f);
        }

    }
}
