/*
 * Boss type whose movement depends on behivaviour_code, which this class reads but does not set.
 * With code 2 and the player within 40 units, it follows its pathfinding target and fires 3 or 4
 * projectiles in random directions every 25 behaviour calls. With any other code in range, its
 * pathfinding is switched off. down_attack_wava is a coroutine that lays a chain of three
 * short-lived wave objects toward the player.
 */
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using static UnityEngine.Object;
namespace gameobjects
{
    public class yezhu_wang : enemyclass
    {
        public int behivaviour_code;
        /// <summary>
        /// Counts in-range behaviour calls in mode 2; reset to 0 after each volley.
        /// </summary>
        public int rotate_attack_timer;
        /// <summary>
        /// Position the next wave is placed from; it moves along the chain as each wave spawns.
        /// </summary>
        GameObject base_position_object;
        public yezhu_wang(int _id, GameObject enemy_gameobjects)
        {
            this.creature_gameobject = enemy_gameobjects;
            this.id = _id;
            this.can_move_in_game = true;
            this.name = "野猪王";
            this.enemy_type = enemy_types.boss;
            this.attack = 10f;
            this.skillcd = 12f;
            this.skillcd_time = 4f;
            this.attackspeed = 2f;
            this.ballspeed = 50;
            this.duringtime = 100;
            this.movespeed = 20;
            this.maxhp = 600;
            this.hp = this.maxhp;
            this.element = elements.physical;
            this.can_near_attack = false;

            this.detection_range = 40;
            this.can_near_attack = false;

            this.this_race = races.beast;

        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {

        }
        public override void to_skill(enemy this_enemy_script)
        {

        }

        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if ((player != null) && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                if (behivaviour_code == 2)
                {
                    //将退出旋转攻击模式
                    this_gameobject.GetComponent<AIPath>().enabled = true;
                    this_gameobject.GetComponent<Seeker>().enabled = true;
                    this_gameobject.GetComponent<AIDestinationSetter>().enabled = true;

                    rotate_attack_timer++;
                    if (rotate_attack_timer >= 25)
                    {
                        can_near_attack = true;
                        rotate_attack_timer = 0;
                        // The integer Random.Range excludes its upper bound, so this yields 3 or
                        // 4.
                        int all_sector_number = Random.Range(3, 5);
                        for (int i = 0; i < all_sector_number; i++)
                        {
                            var launcher_gameobject = ordinary_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                            // ordinary_attack aims at the player first; the random angle then
                            // overrides both the rotation and the direction.
                            var random_angle = Random.Range(0, 360f);
                            var launcher_script = launcher_gameobject.GetComponent<launcher>();
                            launcher_script.transform.eulerAngles = new Vector3(0, 0, random_angle);
                            launcher_script.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), (random_angle));
                        }
                    }

                }
                else
                {
                    this_gameobject.GetComponent<AIPath>().enabled = false;
                    this_gameobject.GetComponent<Seeker>().enabled = false;
                    this_gameobject.GetComponent<AIDestinationSetter>().enabled = false;
                }

            }
        }

        public IEnumerator down_attack_wava(enemy enemy_script)
        {
            base_position_object = enemy_script.gameObject;
            for (int i = 0; i < 3; i++)
            {
                // Direction is recomputed from the previous wave, so the chain bends toward the
                // object named "player". Each wave lives 13/12 seconds, longer than the 0.5
                // seconds the next two steps take, so it still exists when it is used as the next
                // base.
                Vector3 player_direction = (GameObject.Find("player").transform.position - base_position_object.transform.position).normalized;
                GameObject wava = Instantiate(enemy_script.yezhuwang_attack_wava, base_position_object.transform.position + player_direction * 5, Quaternion.identity);
                base_position_object = wava;
                Destroy(wava, 13 / 12f);
                yield return new WaitForSeconds(1 / 4f);
            }
        }
    }
}
