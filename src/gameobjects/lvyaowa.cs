/*
 * Defines an enemy that alternates between hops and shots. behaviour advances the attack timer on
 * every call. When the player is within 10 units, no hop is under way and the timer passes the
 * threshold, it sets is_attack, starts the attack animation and schedules both the shot and the
 * animation reset 0.4167 seconds later. Otherwise, while not attacking or shackled, it picks a
 * random unit direction toward the player's side and drives the body along it. Within this class,
 * is_move and is_attack are only ever set to true, and canmove is only read.
 */
using UnityEngine;

namespace gameobjects
{
    public class lvyaowa : enemyclass
    {
        /// <summary>
        /// Set by lvyaowa_move_rotate_set to a vector of length 1; until then it is zero, which
        /// gives no velocity.
        /// </summary>
        public Vector2 move_rotate = new Vector2(0,0);//在圆圈范围内选择点移动
        public bool canmove;
        public bool is_move;
        public bool is_attack;
        public lvyaowa(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = true;
            name = "绿妖蛙";
            enemy_type = enemy_types.ordinary;
            attack = 8;
            attackspeed = 4;
            ballspeed = 20;
            duringtime = 0.5f;
            movespeed = 30;
            maxhp = 30;
            hp = maxhp;
            element = elements.wood;
            can_near_attack = false;
            detection_range = 40;
            this_race = races.beast;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            // The shot offset points down and toward the player's side, using the root enemy's x
            // for the comparison.
            if (player.transform.position.x> creature_gameobject.GetComponentInParent<enemy>().transform.position.x) {
                ordinary_attack(this_object, launcher_object, player, thiszengyi, new Vector3(1, -1, 0));
            }
            else {
                ordinary_attack(this_object, launcher_object, player, thiszengyi, new Vector3(-1, -1, 0));
            }
        }
        public override void to_skill(enemy this_enemy_script)
        {
        }
        /// <summary>
        /// Picks x in [0,1], flips its sign when the player is to the left, and sets y to plus or
        /// minus sqrt(1 - x*x), which keeps the vector at unit length. For example, x = 0.6 gives y
        /// = ±0.8.
        /// </summary>
        private void lvyaowa_move_rotate_set()
        {
            float random_x = Random.Range(0f,1f);
            float random_y = Random.Range(-1f, 1f);
            // The comparison uses the parent transform, which is the enemy root, because
            // creature_gameobject is a child of it.
            if (GameObject.Find("player").transform.position.x < creature_gameobject.transform.parent.transform.position.x) {
                random_x = -random_x;//怪物x大于玩家时x为负
            }
            // The sign of y is chosen with roughly even odds.
            float plus_or_subtract = Random.Range(-1f, 1f);
            float move_y = Mathf.Sqrt(1 - random_x * random_x);
            if (plus_or_subtract >= 0)
            {
                move_y = 0 + move_y;
            }
            else
            {
                move_y = -move_y;
            }
            move_rotate = new Vector2(random_x, move_y);
        }
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            attackspeed_time += 0.02f;
            // detection_range is 40, so the 10-unit distance check is the one that actually limits
            // the attack.
            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range &&
            !is_move && attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null &&
                Vector2.Distance(player.transform.position, this_gameobject.transform.position) < 10)
            {
                is_attack = true;
                creature_gameobject.GetComponent<Animator>().SetBool("attack_bool",true);
                // Both coroutines use the same delay, so the shot comes when the attack flag is
                // cleared.
                this_gameobject.GetComponent<enemy>().StartCoroutine(set_attack_bool_false(0.41666666f));
                this_gameobject.GetComponent<enemy>().StartCoroutine(later_attack(this_gameobject, launcher_object, player, this_enemyzengyi, 0.41666666f));
                // The timer resets when the attack starts, not when the shot fires.
                attackspeed_time = 0;
            }


            if (!bool_shackles && !is_attack)
            {
                creature_gameobject.GetComponent<Animator>().SetBool("move", true);
                enemyclass this_enemy = creature_gameobject.GetComponentInParent<enemy>().this_enemy;
                if (canmove) {
                    // Speed is 0.17 × movespeed × (1 + modifier); with movespeed 30 and a modifier
                    // of 0, that gives a velocity of magnitude 5.1.
                    creature_gameobject.GetComponentInParent<enemy>().GetComponent<Rigidbody2D>().velocity = move_rotate.normalized *
                0.17f * (this_enemy.movespeed + this_enemyzengyi.movespeed * this_enemy.movespeed);
                }
                // A new direction is picked only while is_move is false; the move animation flag
                // is cleared 0.9167 seconds later, so the animation can finish.
                if (!is_move) {
                    lvyaowa_move_rotate_set();
                    creature_gameobject.GetComponentInParent<enemy>().StartCoroutine(my_create_function.animator_set_bool_later(creature_gameobject, "move", false, 0.9166667f));//延迟一点触发停止移动，以保证动画播放完整
                }
                is_move = true;
            }
        }
    }
}
