/*
 * Defines a plant enemy that stays dormant until able is set; jingjishizhe sets it for id 16 when
 * below half health. While dormant, each behaviour call pauses its animator, freezes its body and
 * keeps it invincible. Once awake, it runs a 0.6 hardening and arms a close strike through the
 * attack timer and a skill through the cooldown. It then uses one of them depending on where the
 * player is, and moves unless shackled. The skill plays an animation and, 0.3 seconds later,
 * spawns a launcher that carries this enemy's attack and the wood element.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace gameobjects
{
    public class shuyao : enemyclass
    {
        public bool can_pain_player;//接触伤害
        public bool have_onehand;//有手掌否
        /// <summary>
        /// Set once the cooldown expires and stays set until the player enters the skill box, where
        /// it is cleared.
        /// </summary>
        public bool can_use_skill;
        /// <summary>
        /// Switch between the dormant and active branches of behaviour; false at construction.
        /// </summary>
        public bool able;

        public shuyao(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = true;
            name = "树妖";
            enemy_type = enemy_types.ordinary;
            attack = 15;
            attackspeed = 4;
            skillcd = 28;
            skillcd_time = 22;
            ballspeed = 20;
            duringtime = 2;
            movespeed = 20;
            maxhp = 150;
            hp = maxhp;
            element = elements.wood;
            can_near_attack = false;
            detection_range = 40;
            can_pain_player = false;
            have_onehand = false;
            can_use_skill = false;
            able = false;
            this_race = races.plant;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            // Only arms the close strike; the strike itself is started from behaviour when the
            // player is in the strike box.
            can_near_attack = true;
        }
        public override void to_skill(enemy this_enemy_script)
        {
            this_enemy_script.this_enemy.creature_gameobject.GetComponent<Animator>().SetBool("longattack_bool", true);
            this_enemy_script.StartCoroutine(skill_IE(this_enemy_script));
            
        }
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if (able)
            {
                this_gameobject.GetComponent<enemy>().this_enemy.creature_gameobject.GetComponent<Animator>().speed = 1;
                // Written on every active call; in the same call the hardening below overrides it
                // with FreezeAll while during_time is under 0.6.
                this_gameobject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
                if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
                {
                    attackspeed_time += 0.02f;
                    if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null)
                    {
                        to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                        attackspeed_time = 0;
                    }

                    skillcd_time += 0.02f;
                    if (skillcd_time > skillcd && player != null)
                    {
                        // Only latches the flag; the skill fires later, when the player's position
                        // matches.
                        can_use_skill = true;
                    }
                }
                // Same spawn hardening as the boss, but shorter, 0.6 seconds; the release writes
                // during_time past the window, so it runs once.
                float during_time = creature_gameobject.GetComponent<Animator>().GetFloat("during_time");
                // From 0, this takes 30 calls (0.6 / 0.02).
                if (during_time < 0.6f)
                {
                    this_gameobject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
                    creature_gameobject.GetComponent<Animator>().SetFloat("during_time", during_time + 0.02f);
                    invincible = true;
                }
                else if (during_time >= 0.6f && during_time <= 0.7f)
                {
                    creature_gameobject.GetComponent<Animator>().SetFloat("during_time", 2);
                    invincible = false;
                    this_gameobject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
                }

                //判断是否需要触发特定攻击效果
                Vector2 view_player = player == null ? Vector2.zero : new Vector2(this_gameobject.transform.position.x - player.transform.position.x, this_gameobject.transform.position.y - player.transform.position.y);
                // Close strike box: player 0 to 5 units below and within 2.5 units sideways. Being
                // armed takes priority over the skill. With no player the offset stays zero, which
                // is in neither box.
                if (view_player.y>0&& view_player.y<5& view_player.x>-2.5f&& view_player.x<2.5f&& can_near_attack)
                {
                    this_gameobject.GetComponent<enemy>().StartCoroutine(this_gameobject.GetComponent<enemy>().enemy_attack_animation());
                }
                else if (view_player.y > 0  && view_player.x > -2.5f && view_player.x < 2.5f && can_use_skill)
                {
                    
                    // Cleared before to_skill, so the next skill needs another 28 timer units,
                    // which is 1400 in-range calls.
                    skillcd_time = 0;
                    can_use_skill = false;
                    to_skill(this_gameobject.GetComponent<enemy>());
                }

                if (!bool_shackles)
                {
                    this_gameobject.GetComponent<enemy>().move();
                }
            }
            else
            {
                // Animator speed 0 holds the current animation frame while dormant; the active
                // branch sets it back to 1.
                this_gameobject.GetComponent<enemy>().this_enemy.creature_gameobject.GetComponent<Animator>().speed = 0;
                this_gameobject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
                invincible = true;
            }
        }
        private IEnumerator skill_IE(enemy this_enemy_script)
        {
            yield return new WaitForSeconds(0.3f);
            // The launcher spawns at the enemy's position when the 0.3-second delay ends, not
            // where it stood when the skill began.
            launcher thislauncher = Object.Instantiate(this_enemy_script.shuyao_skill_attack_gameobject, this_enemy_script.transform.position, Quaternion.identity).GetComponent<launcher>();
            thislauncher.this_launcher.attacker = this_enemy_script.gameObject;
            // attack is read when the coroutine resumes, so the launcher gets the value at that
            // moment.
            thislauncher.this_launcher.attack = attack;
            thislauncher.this_launcher.speed = 0.3f;
            thislauncher.this_launcher.id = 16;
            thislauncher.this_launcher.duringtime = 5;
            thislauncher.this_launcher.launcherform = launcher_form.enemy;
            thislauncher.this_launcher.element = elements.wood;
        }

    }

}
