/*
 * Drives a moving winged enemy that fires one projectile at the player on a timer while the player
 * is in range. When behaviour passes the threshold, it starts two coroutines on the enemy
 * component. longattack fires after 0.417 s, and return_attack clears the attack animation flag
 * after 0.583 s, so the shot leaves while the animation still plays. Movement runs at the end of
 * every call unless the enemy is shackled.
 */
using System.Collections;
using UnityEngine;
using Debug = UnityEngine.Debug;


namespace gameobjects
{
    public class lvyifuyao : enemyclass
    {
        // constructor
        public lvyifuyao(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects; // 生物游戏物体
            id = _id;
            can_move_in_game = true;
            name = "绿翼蝠妖";
            enemy_type = enemy_types.ordinary;
            attack = 8f; 
            attackspeed = 3f;
            ballspeed = 20;
            duringtime = 2;
            movespeed = 30;
            maxhp = 17; 
            hp = maxhp;
            element = elements.wood;
            can_near_attack = false; // 不可以近身攻击
            detection_range = 30f; // 寻路有问题是因为它（寻路的敌对方players的位置）在小地图上，寻路的目的地在大地图上
            this_race = races.beast;
        }

        /// <summary>
        /// Empty; firing goes through longattack instead.
        /// </summary>
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
        }

        public override void to_skill(enemy this_enemy_script)
        {
            
        }

        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if (player != null)
            {
                if (Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range) // 在范围外不攻击，追击
                {
                    attackspeed_time += 0.02f; // 加攻速
                    // With attackspeed 3 and no bonus the threshold is 3, about 150 calls; a bonus
                    // of 0.5 halves it to 1.5.
                    if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null)
                    {
                        creature_gameobject.GetComponent<Animator>().SetBool("attack", true); // 攻击动画生效开始
                        this_gameobject.GetComponent<enemy>().StartCoroutine(return_attack()); // 停止攻击，关闭动画
                        this_gameobject.GetComponent<enemy>().StartCoroutine(longattack(this_gameobject, launcher_object, player, this_enemyzengyi)); // 延迟发射
                        attackspeed_time = 0; // 重置
                    }
                }
                //移动，距离大于detection_range不移动
            }
            if (!bool_shackles)
            {
                this_gameobject.GetComponent<enemy>().move(); // 被禁锢不动,得让到执行动作处调用
            }
        }

        /// <summary>
        /// Keeps the arguments from the moment the attack began, so it aims at the player seen
        /// then, which is checked again after the wait.
        /// </summary>
        private IEnumerator longattack(GameObject this_gameobject, GameObject launcher_object, GameObject player, enemyzengyi this_enemyzengyi)
        {
            yield return new WaitForSeconds(0.41666666f); // 因为射击僵直时间和攻速相同，看着有点奇怪，就提前一点射
            if (player == null) yield break; // 主角已死，不再射击
            // The (1, 0, 0) is the spawn offset, mirrored to the side the bat faces; the shot is
            // aimed at the player, and only its sprite's rotation is forced to zero.
            ordinary_attack(this_gameobject, launcher_object, player,
                this_enemyzengyi, new Vector3(1, 0, 0)).transform.eulerAngles = new Vector3(0, 0, 0);
        }
        /// <summary>
        /// Clears the flag on the same Animator that behaviour set, 0.167 s after the shot leaves.
        /// </summary>
        private IEnumerator return_attack()
        {
            yield return new WaitForSeconds(0.58333333f);
            creature_gameobject.GetComponent<Animator>().SetBool("attack", false);
        }
        
        
    }
}
