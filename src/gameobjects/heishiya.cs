/*
 * Defines an enemy that shoots on a timer and dashes sideways at the player. Each behaviour call
 * adds 0.02 to the attack timer while the player is in range, and to the skill timer always. When
 * it is not dashing and is more than 1 unit above or below the player, it moves 0.04 per call
 * toward the player's height. Once it is within 1 unit of that height and the skill timer passes
 * skillcd, to_skill stores the player's position and sets isskill. From then on each call sets a
 * horizontal velocity toward that stored x until the enemy is within 0.5 of it.
 */
using UnityEngine;

namespace gameobjects
{
    public class heishiya : enemyclass
    {
        /// <summary>
        /// True from to_skill until the dash ends; while set, vertical tracking is skipped and the
        /// dash velocity is written on every call.
        /// </summary>
        private bool isskill;
        /// <summary>
        /// Player position captured when the skill starts, so the dash aims at where the player
        /// was, not where the player is now; it is (0,0) until the first skill.
        /// </summary>
        private Vector2 _player_position;
        public heishiya(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = true;
            name = "黑蚀鸦";
            enemy_type = enemy_types.ordinary;
            attack = 8;
            attackspeed = 4;
            ballspeed = 20;
            duringtime = 5;
            movespeed = 20;
            maxhp = 20;
            hp = maxhp;
            element = elements.physical;
            can_near_attack = true;
            detection_range = 40;
            this_race = races.beast;

            skillcd = 10;//技能发动冷却时间
            skillcd_time = 7;//skillcd-skillcd_time是技能第一次发动的时间
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            can_near_attack = true;
            ordinary_attack( this_object,  launcher_object, player,  thiszengyi);
        }
        public override void to_skill(enemy this_enemy_script)
        {
            isskill = true;
            GameObject player = GameObject.Find("player");
            // Snapshot taken once here; behaviour reads only this copy during the dash.
            _player_position = player.transform.position;
            creature_gameobject.GetComponent<Animator>().SetBool("fly",true);
        }
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                // The threshold shrinks as the modifier grows: attackspeed 4 with a modifier of
                // 0.25 gives 4 - 1 = 3, so a shot every 150 in-range calls.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null)
                {
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                    attackspeed_time = 0;
                }
            }
            skillcd_time += 0.02f;
            // The dash needs the player on roughly the same row, within 1 unit vertically, as well
            // as an expired cooldown.
            if (player != null && Mathf.Abs(player.transform.position.y - this_gameobject.transform.position.y) < 1 && skillcd_time > skillcd)
            {
                to_skill(this_gameobject.GetComponent<enemy>());
                skillcd_time = 0;
            }
            // At exactly 1 unit apart neither this nor the skill check fires.
            if (player != null && Mathf.Abs(player.transform.position.y - this_gameobject.transform.position.y) > 1 && !isskill)
            {
                if (player.transform.position.y > this_gameobject.transform.position.y)//在玩家下方，往上飞
                {
                    this_gameobject.transform.Translate(0, 0.04f, 0);
                    
                }
                else
                {
                    this_gameobject.transform.Translate(0, -0.04f, 0);
                }
            }
            if (isskill)
            {
                
                if (_player_position.x > this_gameobject.transform.position.x)//技能向玩家所在方向水平冲刺
                {
                    // Velocity is assigned, not added, so the dash speed stays at 16 whatever the
                    // body was doing before.
                    this_gameobject.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(16, 0);
                
                }
                else
                {
                    this_gameobject.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-16, 0);
                }
            }
            // Not gated by isskill, so it also runs when idle: any time the enemy is within 0.5 of
            // the stored x, the flag and the fly animation are cleared again.
            if (Mathf.Abs(_player_position.x - this_gameobject.transform.position.x) < 0.5f)
            {
               isskill=false;
                creature_gameobject.GetComponent<Animator>().SetBool("fly", false);
            }
        }
    }
}
