/*
 * Defines a boss whose behaviour call runs four things in order. First come a timed ordinary
 * attack and a skill cooldown, both advancing only while the player is in range. Next comes a
 * spawn hardening driven by an Animator float, which freezes the boss and makes it invincible.
 * Then it moves unless shackled. Finally, below half health, it sets able on every tagged enemy
 * with id 16, cast to shuyao. The skill coroutine freezes the body and calls jingji_attack_skill
 * three times, with 4, 6 and 8. It teleports to a random point in the map area before the second
 * and third calls, and releases the freeze after 18 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace gameobjects
{
    public class jingjishizhe : enemyclass
    {
        public jingjishizhe(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = true;
            name = "荆棘使者";
            enemy_type = enemy_types.boss;
            attack = 18;
            attackspeed = 4;
            skillcd = 28;
            // With skillcd 28, the first skill comes after 6 timer units, which is 300 in-range
            // calls.
            skillcd_time = 22;
            ballspeed = 20;
            duringtime = 2;
            movespeed = 20;
            maxhp = 600;
            hp = maxhp;
            element = elements.wood;
            can_near_attack = false;
            detection_range = 40;
            this_race = races.plant;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            ordinary_attack(this_object, launcher_object, player, thiszengyi);
        }
        public override void to_skill(enemy this_enemy_script)
        {
            this_enemy_script.StartCoroutine(toskill_IE(this_enemy_script));
        }
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            
            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null)
                {
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                    attackspeed_time = 0;
                }

                // Unlike the attack timer in some other enemies, the skill timer also stops when
                // the player leaves range.
                skillcd_time += 0.02f;
                if (skillcd_time > skillcd && player != null)
                {
                    // Reset before the coroutine starts. The next skill needs 1400 more in-range
                    // calls, while one skill lasts 18 seconds of real time.
                    skillcd_time = 0;
                    to_skill(this_gameobject.GetComponent<enemy>());
                }
            }

            
            //原地硬化
            float during_time = creature_gameobject.GetComponent<Animator>().GetFloat("during_time");
            // The Animator float goes up by 0.02 per call, so from 0 the hardening lasts 63 calls
            // (1.25 / 0.02 = 62.5).
            if (during_time<1.25f) {
                this_gameobject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
                creature_gameobject.GetComponent<Animator>().SetFloat("during_time", during_time + 0.02f);
                invincible = true;
            }
            else if (during_time >= 1.25f && during_time <= 1.3f) {
                // Written back past the window, so the release runs once and later calls leave the
                // constraints to the skill.
                creature_gameobject.GetComponent<Animator>().SetFloat("during_time", 2);
                invincible = false;
                this_gameobject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
            }

            // move is called during hardening too, but FreezeAll keeps the body in place until the
            // release.
            if (!bool_shackles) {
                this_gameobject.GetComponent<enemy>().move();
            }

             //触发召唤树妖的条件
            if (hp<maxhp/2) {
                // Runs on every call while hp is below half (below 300 here), scanning all objects
                // tagged Enemy each time.
                foreach (GameObject enemy_object in GameObject.FindGameObjectsWithTag("Enemy"))
                {
                    // The cast assumes that any enemy whose id is 16 holds a shuyao; a different
                    // class with that id would throw here.
                    if (enemy_object.GetComponentInParent<enemy>().this_enemy.id == 16)
                    {
                        ((shuyao)enemy_object.GetComponentInParent<enemy>().this_enemy).able = true;
                    }
                }
            }
        }

        private IEnumerator toskill_IE(enemy this_enemy_script)
        {
            // The teleport area is a fixed 38.4 by 12.8 rectangle at the origin in one game mode,
            // and otherwise the active room reported by map_manager.
            Vector2 map_size;
            Vector2 map_center;
            if (datatransf_script.instance.game_mode == game_modes.world_of_magic_sprite)
            {
                map_size = new Vector2(38.4f, 12.8f);
                map_center = new Vector2(0,0);
            }
            else
            {
                map_manager map_manager_script = GameObject.Find("map_manager").GetComponent<map_manager>();
                map_size = new Vector2(map_manager_script.room_active_width, map_manager_script.room_active_high);
                map_center = map_manager_script.room_centre_posion;
            }
            float random_x, random_y;
            // Frozen for the whole skill; the hardening release in behaviour does not run again,
            // because its float was already written past the window.
            this_enemy_script.gameObject.GetComponent<Rigidbody2D>().constraints =  RigidbodyConstraints2D.FreezeAll;
            
            jingji_attack_skill(this_enemy_script, 4);
            yield return new WaitForSeconds(6f);

            // Uniform inside the rectangle: a width of 38.4 centred at 0 gives x between -19.2 and
            // 19.2.
            random_x = Random.Range(map_center.x - map_size.x / 2, map_center.x + map_size.x / 2);
            random_y = Random.Range(map_center.y - map_size.y / 2, map_center.y + map_size.y / 2);
            this_enemy_script.gameObject.transform.position = new Vector2(random_x, random_y);
            jingji_attack_skill(this_enemy_script, 6);
            yield return new WaitForSeconds(7f);

            random_x = Random.Range(map_center.x - map_size.x / 2, map_center.x + map_size.x / 2);
            random_y = Random.Range(map_center.y - map_size.y / 2, map_center.y + map_size.y / 2);
            this_enemy_script.gameObject.transform.position = new Vector2(random_x, random_y);
            jingji_attack_skill(this_enemy_script, 8);
            yield return new WaitForSeconds(5f);

            // Reached 6 + 7 + 5 = 18 seconds after the skill starts; rotation stays frozen, as in
            // the normal state.
            this_enemy_script.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        }
    }
}
