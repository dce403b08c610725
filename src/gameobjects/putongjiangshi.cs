/*
 * Drives a melee enemy that stays paused and invincible until is_active is set. Once active, it
 * chases the player and uses a short strike and a poison skill on separate timers. Each call to
 * behaviour gates on is_active, points pathfinding at the player, counts up both timers and calls
 * to_attack or to_skill when their range checks pass. to_skill clears the pathfinding target, and
 * IE_poison_attack restores it and spawns the poison object once the animation has played.
 */
using Newtonsoft.Json.Serialization;
using UnityEngine;
using static UnityEngine.Object;
using System.Collections;
using Debug = UnityEngine.Debug;
using UnityEngine.UI;


// 技能与攻击力approach
namespace gameobjects
{
    public class putongjiangshi : enemyclass
    {
        /// <summary>
        /// Public, and only read in this class. While it is false, behaviour returns early with the
        /// Animator paused.
        /// </summary>
        public bool is_active; // 是否开始攻击

        // constructor
        public putongjiangshi(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects; // 生物游戏物体
            id = _id;
            can_move_in_game = true;
            name = "普通僵尸";
            enemy_type = enemy_types.ordinary;
            attack = 7f;
            skillcd = 8f;
            attackspeed = 4f;
            ballspeed = 50f;
            duringtime = 1f;
            movespeed = 80f;
            maxhp = 50f;
            hp = maxhp;
            element = elements.physical;
            can_near_attack = true;
            detection_range = 40f; // 寻路有问题是因为它（寻路的敌对方players的位置）在小地图上，寻路的目的地在大地图上
            this_race = races.man_create;
        }

        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            // In this class it is cleared only by the inactive branch of behaviour.
            can_near_attack = true;
            creature_gameobject.GetComponent<Animator>().SetBool("attack", true);
            this_object.GetComponent<enemy>().StartCoroutine(my_create_function.animator_set_bool_later(creature_gameobject, "attack", false, 0.5833333f));
        }

        public override void to_skill(enemy this_enemy_script)
        {
            // Clearing the target halts the chase while the poison animation plays.
            // IE_poison_attack sets it back after the same 0.667 s.
            this_enemy_script.this_pathfinding.target = null;
            creature_gameobject.GetComponent<Animator>().SetBool("poison_attack", true);
            this_enemy_script.StartCoroutine(my_create_function.animator_set_bool_later(creature_gameobject, "poison_attack", false, 0.666666666f));
            this_enemy_script.StartCoroutine(IE_poison_attack(this_enemy_script));

        }
        
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if (!is_active)
            {
                creature_gameobject.GetComponent<Animator>().speed = 0;
                invincible = true;
                can_near_attack = false;
                return; // 没激活，下面不执行
            }
            else
            {
                creature_gameobject.GetComponent<Animator>().speed = 1;
                // Chasing starts only after the animator's "start" flag is set, so the wake-up
                // animation finishes first, and waits while the poison skill plays.
                if (player != null && creature_gameobject.GetComponent<Animator>().GetBool("start") && !creature_gameobject.GetComponent<Animator>().GetBool("poison_attack"))
                {
                    this_gameobject.GetComponent<enemy>().this_pathfinding.target = player.transform;
                }
            }

            // Reached only when active, so the invincibility set by the inactive branch is lifted
            // on the first active call.
            invincible = false;
            if (player != null) // 防止装备出错
            {
                attackspeed_time += 0.02f; // 加攻速
                // approach
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < 1.6f )
                {
                    
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi); // 普通攻击

                    attackspeed_time = 0; // 重置
                }

                // 技能攻击
                skillcd_time += 0.02f; // 加攻速
                // With skillcd 8 this needs about 400 calls. The check is a box, not a circle: the
                // player must be within 3.6 horizontally and 1.6 vertically. So a player 3 units
                // to the side is in range for the skill but not for the 1.6-unit strike.
                if (skillcd_time > skillcd && player != null 
                    && Mathf.Abs(player.transform.position.x - this_gameobject.transform.position.x) < 3.6f
                    && Mathf.Abs(player.transform.position.y - this_gameobject.transform.position.y) < 1.6f) 
                {
                    skillcd_time = 0;
                    to_skill(this_gameobject.GetComponent<enemy>()); // 技能释放
                        
                }
            }
        }

        private IEnumerator IE_poison_attack(enemy this_enemy)
        {
            yield return new WaitForSeconds(0.666666666f);
            if (GameObject.Find("player") == null) yield break; // 主角已死，不再放毒
            this_enemy.this_pathfinding.target = GameObject.Find("player").transform;
            // The x offset is multiplied by localScale.x, so it follows the facing: a scale of -1
            // puts the poison 3.76 units to the left. The spawned copy is destroyed after 0.833 s.
            Destroy(Instantiate(this_enemy.jiangshi_poison_pool, 
                creature_gameobject.transform.position + new Vector3(3.76f * creature_gameobject.transform.localScale.x, -1.46f, 0), Quaternion.identity), 0.83333333f);
        }


    }
}
