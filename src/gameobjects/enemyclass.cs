/*
 * Shared base for enemy types: it holds an enemy's combat stats and status-effect flags, and it
 * provides the helpers that spawn projectile launchers, summon allies, buff or heal other enemies,
 * and run timed follow-ups. Subclasses implement behaviour, to_attack and to_skill, and call these
 * helpers from them. Each firing helper instantiates a launcher prefab and aims it by setting both
 * the Z rotation and a direction vector. It then copies stats scaled by the enemyzengyi modifiers
 * as base plus base times modifier, along with the status flags and element. The IEnumerator
 * methods do nothing until started with StartCoroutine on a MonoBehaviour, which is how the
 * subclasses run them through their enemy component.
 */
using Pathfinding;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static UnityEngine.Object;

namespace gameobjects
{
    public abstract class enemyclass : creature
    {
        public enemy_types enemy_type;

        /// <summary>
        /// Base stats. attack and ballspeed are scaled per projectile by the matching enemyzengyi
        /// field, while duringtime is copied unchanged onto each launcher.
        /// </summary>
        public float attack, attackspeed, skillcd, ballspeed, duringtime, crit_probability;
        public elements element;
        public float detection_range;
        public bool can_near_attack;
        public bool can_move_in_game;
        /// <summary>
        /// Poison amount. When it is nonzero, the helpers add the modifier's poison to it and write
        /// the sum to each projectile; otherwise they leave the launcher's poison untouched.
        /// </summary>
        public int poison;
        /// <summary>
        /// These flags are copied onto every projectile the helpers below create. A false flag is
        /// never written, so it cannot clear a flag already set on the launcher prefab.
        /// </summary>
        public bool unstrong;
        public bool burn;
        public bool slow;
        public bool palsy;
        public bool shackles;
        public bool parasitic;
        public bool bleed;
        /// <summary>
        /// Called by subclasses when their attack timer fires; later_attack also calls it after a
        /// delay.
        /// </summary>
        public abstract void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi);
        /// <summary>
        /// Per-update logic. The shown subclasses advance attackspeed_time by 0.02 each call and
        /// act once it passes attackspeed reduced by the modifier's share of it.
        /// </summary>
        public abstract void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object);
        public abstract void to_skill(enemy this_enemy_script);
        public float crit = 2f;
        /// <summary>
        /// Runs before any subclass constructor, so the default skillcd of 100 holds only for
        /// subclasses that do not assign their own.
        /// </summary>
        public enemyclass()
        {
            skillcd = 100;
        }


        /// <summary>
        /// Spawns attack_times launchers at the caster and returns them in spawn order. For
        /// ordinary ids they are spread evenly around a full circle, offset by deviation degrees.
        /// The step uses integer division, so 4 shots with deviation 0 give 0, 90, 180 and 270,
        /// while with 7 shots the second angle is 51. For id 14 the prefabs come from
        /// huayao_attack_launchers, keep their own rotation and direction, and are tagged by index.
        /// </summary>
        public GameObject[] annular_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi, int attack_times, float deviation = 0)
        {
            // One slot per launcher; an attack_times of 0 returns an empty array without spawning
            // anything.
            GameObject[] all_launcher_gameobject = new GameObject[attack_times];
            for (int i = 0; i < attack_times; i++)
            {
                GameObject launcher_gameobject = null;
                if (id == 14)//如果是花妖，则会将attack_times个launcher创建出来。
                {
                    // Reads huayao_attack_launchers[i] from the enemy component above the first
                    // object tagged "Enemy", so for id 14 attack_times must not exceed that
                    // array's length.
                    launcher_gameobject = Instantiate(GameObject.FindGameObjectWithTag("Enemy").GetComponentInParent<enemy>().huayao_attack_launchers[i], this_object.transform.position, Quaternion.identity);
                }
                else
                {
                    launcher_gameobject = Instantiate(launcher_object, this_object.transform.position, Quaternion.identity);
                }
                launcher launcher_script = launcher_gameobject.GetComponent<launcher>();
                if (id != 14)
                {
                    // Rotation and direction use the same angle, so the sprite faces the way the
                    // projectile travels.
                    launcher_gameobject.transform.eulerAngles = new Vector3(0, 0, i * 360 / attack_times + deviation);
                    launcher_script.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1f, 0), i * 360 / attack_times + deviation);

                }
                launcher_script.this_launcher.attacker = this_object.gameObject;
                // Final attack is base times (1 + modifier): attack 5 with modifier 0.2 gives 5 +
                // 0.2 * 5 = 6. Speed is scaled the same way.
                launcher_script.this_launcher.attack = this.attack + thiszengyi.attack * attack;
                launcher_script.this_launcher.speed = this.ballspeed + thiszengyi.ballspeed * ballspeed;
                launcher_script.this_launcher.id = id;
                // Only id 5 gets projectiles that pass through walls.
                if (id == 5)
                {
                    launcher_script.this_launcher.is_through_wall = true;
                }
                launcher_script.this_launcher.duringtime = duringtime;
                // Reads this_extra_attack from the enemy component on the caster or one of its
                // parents.
                launcher_script.this_launcher.this_extra_attack = this_object.gameObject.GetComponentInParent<enemy>().this_extra_attack;
                launcher_script.this_launcher.launcherform = launcher_form.enemy;
                if (poison != 0)
                {
                    launcher_script.this_launcher.poison = poison + thiszengyi.poison;
                }
                if (burn)
                {
                    launcher_script.this_launcher.burn = true;
                }
                if (slow)
                {
                    launcher_script.this_launcher.slow = true;
                }
                if (unstrong)
                {
                    launcher_script.this_launcher.unstrong = true;
                }
                if (palsy)
                {
                    launcher_script.this_launcher.palsy = true;
                }
                if (shackles)
                {
                    launcher_script.this_launcher.shackles = true;
                }
                if (parasitic)
                {
                    launcher_script.this_launcher.parasitic = true;
                }
                if (bleed)
                {
                    launcher_script.this_launcher.bleed = true;
                }

                launcher_script.this_launcher.element = element;
                // Only the first four id 14 launchers get a tag; any higher index keeps its
                // default.
                if (id == 14)
                {
                    switch (i)
                    {
                        case 0:
                            launcher_script.this_launcher.this_launcher_my_tag = launcher_my_tag.huayao_1; break;
                        case 1:
                            launcher_script.this_launcher.this_launcher_my_tag = launcher_my_tag.huayao_2; break;
                        case 2:
                            launcher_script.this_launcher.this_launcher_my_tag = launcher_my_tag.huayao_3; break;
                        case 3:
                            launcher_script.this_launcher.this_launcher_my_tag = launcher_my_tag.huayao_4; break;
                    }
                }
                all_launcher_gameobject[i] = launcher_gameobject;
            }
            return all_launcher_gameobject;
        }

        //弹弓技能会用到的程序
        public void sector_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            // Fires a fixed three-shot fan at the player. Shots i = 0, 1 and 2 aim at player_angle
            // - 20, player_angle and player_angle + 20 degrees.
            for (int i = 0; i < 3; i++)
            {
                GameObject launcher_gameobject = Instantiate(launcher_object,
                    this_object.transform.position, Quaternion.identity);
                launcher launcher_script = launcher_gameobject.GetComponent<launcher>();
                Vector2 player_position = player.transform.position;
                // Vector2.Angle is unsigned (0 to 180), so it is negated below when the player is
                // lower than the launcher, giving a signed angle. For example, a player at offset
                // (1, -1) yields 45, which is flipped to -45.
                float player_angle = UnityEngine.Vector2.Angle(new Vector2(player_position.x - launcher_gameobject.transform.position.x, player_position.y - launcher_gameobject.transform.position.y), Vector2.right);
                if (player_position.y < launcher_gameobject.transform.position.y)
                {
                    player_angle = -player_angle;
                }
                if (i == 0)
                {
                    launcher_gameobject.transform.eulerAngles = new Vector3(0, 0, player_angle - 20);
                    launcher_script.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), (player_angle - 20));
                }
                else if (i == 1)
                {
                    launcher_gameobject.transform.eulerAngles = new Vector3(0, 0, player_angle);
                    launcher_script.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), (player_angle));
                }
                else if (i == 2)
                {
                    launcher_gameobject.transform.eulerAngles = new Vector3(0, 0, player_angle + 20);
                    launcher_script.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), (player_angle + 20));
                }
                launcher_script.this_launcher.attacker = this_object.gameObject;
                launcher_script.this_launcher.attack = this.attack + thiszengyi.attack * attack;
                launcher_script.this_launcher.speed = this.ballspeed + thiszengyi.ballspeed * ballspeed;
                launcher_script.this_launcher.this_extra_attack = this_object.gameObject.GetComponentInParent<enemy>().this_extra_attack;
                launcher_script.this_launcher.id = id;
                launcher_script.this_launcher.duringtime = duringtime;
                launcher_script.this_launcher.launcherform = launcher_form.enemy;
                if (poison != 0)
                {
                    launcher_script.this_launcher.poison = poison + thiszengyi.poison;
                }

                if (burn)
                {
                    launcher_script.this_launcher.burn = true;
                }
                if (slow)
                {
                    launcher_script.this_launcher.slow = true;
                }
                if (unstrong)
                {
                    launcher_script.this_launcher.unstrong = true;
                }
                if (palsy)
                {
                    launcher_script.this_launcher.palsy = true;
                }
                if (shackles)
                {
                    launcher_script.this_launcher.shackles = true;
                }
                if (parasitic)
                {
                    launcher_script.this_launcher.parasitic = true;
                }
                if (bleed)
                {
                    launcher_script.this_launcher.bleed = true;
                }

                launcher_script.this_launcher.element = element;
            }
        }
        //普通的攻击
        public GameObject ordinary_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            //实例化一个火球
            GameObject launcher_gameobject = Instantiate(launcher_object, this_object.transform.position, Quaternion.identity);
            // Returns the single launcher, so callers such as yezhu_wang can re-aim it after all
            // these settings are applied.
            launcher launcher_script = launcher_gameobject.GetComponent<launcher>();
            //计算发射子弹的方向
            if (this_object.gameObject.GetComponentInParent<enemy>().this_enemy.id != 34)
            {
                // Aiming is skipped when the parent enemy's this_enemy.id is 34; that launcher
                // keeps the rotation and direction it was instantiated with.
                Vector2 player_position = player.transform.position;
                float player_angle = UnityEngine.Vector2.Angle(new Vector2(player_position.x - launcher_gameobject.transform.position.x, player_position.y - launcher_gameobject.transform.position.y), Vector2.right);
                if (player_position.y < launcher_gameobject.transform.position.y)
                {
                    player_angle = -player_angle;
                }

                launcher_gameobject.transform.eulerAngles = new Vector3(0, 0, player_angle);
                launcher_script.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), (player_angle));
            }
            launcher_script.this_launcher.attacker = this_object.gameObject;
            launcher_script.this_launcher.attack = this.attack + thiszengyi.attack * attack;
            launcher_script.this_launcher.speed = this.ballspeed + thiszengyi.ballspeed * ballspeed;
            launcher_script.this_launcher.id = id;
            launcher_script.this_launcher.this_extra_attack = this_object.gameObject.GetComponentInParent<enemy>().this_extra_attack;
            launcher_script.this_launcher.duringtime = duringtime;
            launcher_script.this_launcher.launcherform = launcher_form.enemy;

            if (poison != 0)
            {
                launcher_script.this_launcher.poison = poison + thiszengyi.poison;
            }

            if (burn)
            {
                launcher_script.this_launcher.burn = true;
            }
            if (slow)
            {
                launcher_script.this_launcher.slow = true;
            }
            if (unstrong)
            {
                launcher_script.this_launcher.unstrong = true;
            }
            if (palsy)
            {
                launcher_script.this_launcher.palsy = true;
            }
            if (shackles)
            {
                launcher_script.this_launcher.shackles = true;
            }
            if (parasitic)
            {
                launcher_script.this_launcher.parasitic = true;
            }
            if (bleed)
            {
                launcher_script.this_launcher.bleed = true;
            }

            launcher_script.this_launcher.element = element;

            // This runs after attack is computed, so for ids 13 and 10 the doubling applies to the
            // modified value: attack 5 with modifier 0 ends at 10. The launcher also takes the
            // creature's scale.
            if (id == 13 || id == 10)   //神社的泡钱攻击用
            {
                launcher_gameobject.transform.localScale = creature_gameobject.transform.localScale;
                launcher_script.this_launcher.attack *= 2;
            }

            return launcher_gameobject;
        }
        //考虑到人物朝向的攻击
        public GameObject ordinary_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi, Vector3 attack_off)
        {
            // Mirrors the offset whenever x divided by the creature's scale.x is not positive,
            // which includes a ratio of zero, such as when x is 0.
            if (!(this_object.GetComponent<enemy>().x / creature_gameobject.transform.localScale.x > 0)) attack_off.x *= -1;
            //实例化一个火球
            GameObject launcher_gameobject = Instantiate(launcher_object, (this_object.transform.position + attack_off), Quaternion.identity);
            launcher launcher_script = launcher_gameobject.GetComponent<launcher>();
            //计算发射子弹的方向
            Vector2 player_position = player.transform.position;
            // Aim is measured from the offset spawn point, not from the enemy's centre.
            float player_angle = UnityEngine.Vector2.Angle(new Vector2(player_position.x - launcher_gameobject.transform.position.x, player_position.y - launcher_gameobject.transform.position.y), Vector2.right);
            if (player_position.y < launcher_gameobject.transform.position.y)
            {
                player_angle = -player_angle;
            }
            // Id 19 only shoots horizontally: 180 when the player is left of the spawn point,
            // otherwise 0.
            if (id == 19)
            {
                if (player_position.x < launcher_gameobject.transform.position.x)
                {
                    player_angle = 180;
                }
                else
                {
                    player_angle = 0;
                }
            }
            launcher_gameobject.transform.eulerAngles = new Vector3(0, 0, player_angle);
            launcher_script.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), (player_angle));

            launcher_script.this_launcher.attacker = this_object.gameObject;
            launcher_script.this_launcher.attack = this.attack + thiszengyi.attack * attack;
            launcher_script.this_launcher.speed = this.ballspeed + thiszengyi.ballspeed * ballspeed;
            launcher_script.this_launcher.id = id;
            launcher_script.this_launcher.this_extra_attack = this_object.gameObject.GetComponentInParent<enemy>().this_extra_attack;
            launcher_script.this_launcher.duringtime = duringtime;
            launcher_script.this_launcher.launcherform = launcher_form.enemy;

            if (poison != 0)
            {
                launcher_script.this_launcher.poison = poison + thiszengyi.poison;
            }

            if (burn)
            {
                launcher_script.this_launcher.burn = true;
            }
            if (slow)
            {
                launcher_script.this_launcher.slow = true;
            }
            if (unstrong)
            {
                launcher_script.this_launcher.unstrong = true;
            }
            if (palsy)
            {
                launcher_script.this_launcher.palsy = true;
            }
            if (shackles)
            {
                launcher_script.this_launcher.shackles = true;
            }
            if (parasitic)
            {
                launcher_script.this_launcher.parasitic = true;
            }
            if (bleed)
            {
                launcher_script.this_launcher.bleed = true;
            }

            launcher_script.this_launcher.element = element;

            // Unlike the overload without an offset, only id 13 gets the matching scale and
            // doubled attack here.
            if (id == 13)   //神社的泡钱攻击用
            {
                launcher_gameobject.transform.localScale = creature_gameobject.transform.localScale;
                launcher_script.this_launcher.attack *= 2;
            }

            return launcher_gameobject;
        }
        //伊卡诺斯的攻击
        public IEnumerator continues_attack(int attack_times, Vector2 player_position, float attack_seconds, enemyzengyi thiszengyi, GameObject launcher_object, GameObject this_object)
        {
            // Coroutine that fires attack_times shots attack_seconds apart, waiting after every
            // shot including the last. player_position is a snapshot passed in, and direction is
            // computed only at i = 0 from the first launcher's spawn point. Later shots reuse it,
            // so the whole burst keeps one heading even if the target moves.
            Vector2 direction = new Vector2();
            for (int i = 0; i < attack_times; i++)
            {
                //实例化一个火球
                GameObject launcher_gameobject = Instantiate(launcher_object, this_object.transform.position, Quaternion.identity);
                launcher launcher_script = launcher_gameobject.GetComponent<launcher>();
                //计算发射子弹的方向
                if (i == 0)
                {
                    direction = new Vector2((player_position.x - launcher_gameobject.transform.position.x), player_position.y - launcher_gameobject.transform.position.y);

                }
                float player_angle = UnityEngine.Vector2.Angle(direction, Vector2.right);
                // The sign is read from the direction fixed at the first shot, so every shot of
                // the burst flies the same way even if the enemy moves across the target's height.
                if (direction.y < 0)
                {
                    player_angle = -player_angle;
                }

                launcher_gameobject.transform.eulerAngles = new Vector3(0, 0, player_angle);
                launcher_script.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), (player_angle));
                launcher_script.this_launcher.attacker = this_object.gameObject;
                launcher_script.this_launcher.attack = this.attack + thiszengyi.attack * attack;
                launcher_script.this_launcher.speed = this.ballspeed + thiszengyi.ballspeed * ballspeed;
                launcher_script.this_launcher.id = id;
                launcher_script.this_launcher.this_extra_attack = this_object.gameObject.GetComponentInParent<enemy>().this_extra_attack;
                launcher_script.this_launcher.duringtime = duringtime;
                launcher_script.this_launcher.launcherform = launcher_form.enemy;
                // Id 9 rolls a separate 20% chance per shot to add shackles, on top of the
                // shackles flag handled below.
                if (id == 9 && Random.Range(0f, 1f) < 0.2f)
                {
                    launcher_script.this_launcher.shackles = true;
                }
                // Here the sum is tested, so modifier poison alone is enough to apply poison. The
                // other helpers require the enemy's own poison to be nonzero.
                if (poison + thiszengyi.poison != 0)
                {
                    launcher_script.this_launcher.poison = poison + thiszengyi.poison;
                }

                if (burn)
                {
                    launcher_script.this_launcher.burn = true;
                }
                if (slow)
                {
                    launcher_script.this_launcher.slow = true;
                }
                if (unstrong)
                {
                    launcher_script.this_launcher.unstrong = true;
                }
                if (palsy)
                {
                    launcher_script.this_launcher.palsy = true;
                }
                if (shackles)
                {
                    launcher_script.this_launcher.shackles = true;
                }
                if (parasitic)
                {
                    launcher_script.this_launcher.parasitic = true;
                }
                if (bleed)
                {
                    launcher_script.this_launcher.bleed = true;
                }

                launcher_script.this_launcher.element = element;

                yield return new WaitForSeconds(attack_seconds);
            }
        }
        //攻击后重新使攻击bool变回去
        public IEnumerator set_attack_bool_false(float wait_time)
        {
            // Coroutine: after wait_time it clears the animator's attack_bool and can_near_attack.
            // For id 14 it also clears huayao_attack_bool on the enemy component.
            yield return new WaitForSeconds(wait_time);
            creature_gameobject.GetComponent<Animator>().SetBool("attack_bool", false);
            can_near_attack = false;
            if (id == 14)
            {
                creature_gameobject.GetComponentInParent<enemy>().huayao_attack_bool = false;

            }
        }
        //攻击延时函数
        public IEnumerator later_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi, float wait_time)
        {
            // Coroutine that runs to_attack after wait_time. For id 19 it casts the enemy's
            // this_enemy to lvyaowa to clear is_attack, so an id 19 enemy must be of that type or
            // the cast throws.
            yield return new WaitForSeconds(wait_time);
            to_attack(this_object, launcher_object, player, thiszengyi);
            if (id == 19)
            {
                ((lvyaowa)creature_gameobject.GetComponentInParent<enemy>().this_enemy).is_attack = false;
            }
        }
        //野猪召唤同族
        public void herd_summon(enemy this_enemy_script)
        {
            // Ids 2, 4 and 12 summon 1, 1 and 2 enemies with ids 1, 3 and 11 respectively. Any
            // other id leaves number at 0, so nothing spawns.
            int number = 0;//召唤数
            int summon_id = 0;
            switch (this.id)
            {
                case 2://野猪
                    number = 1;
                    summon_id = 1;
                    break;
                case 4://毒蛇
                    number = 1;
                    summon_id = 3;
                    break;
                case 12://金属绵羊
                    number = 2;
                    summon_id = 11;
                    break;
            }
            // Points are copied into a list so each used point can be removed, giving every summon
            // a different point. There must be at least number points, since Random.Range(0, 0)
            // returns 0 and indexing an empty list throws.
            GameObject[] all_summonpoint = GameObject.FindGameObjectsWithTag("enemy_summon_point"); //召唤地点数组
            List<GameObject> list_summonpoint = new List<GameObject>();
            for (int i = 0; i < all_summonpoint.Length; i++)
            {
                list_summonpoint.Add(all_summonpoint[i]);
            }
            for (int i = 0; i < number; i++)
            {
                int point_index = Random.Range(0, list_summonpoint.Count);
                GameObject summoned = GameObject.Instantiate(player_s.instance.enemy_perfab, list_summonpoint[point_index].transform.position, Quaternion.identity);
                // Only id and is_summon are set on the new enemy component; the prefab comes from
                // player_s.instance.enemy_perfab.
                summoned.GetComponent<enemy>().id = summon_id;
                summoned.GetComponent<enemy>().is_summon = true;
                list_summonpoint.RemoveAt(point_index);

            }
        }
        //野猪buff技能
        public void wild_call()
        {
            // Adds an enemy-side wild_call buff to the buff_list of every object tagged "enemy",
            // including the caster if it carries that tag. Each such object needs an enemy
            // component directly on it.
            GameObject[] all_enemy = GameObject.FindGameObjectsWithTag("enemy");
            foreach (var item in all_enemy)
            {
                buff.add_buff(item.GetComponent<enemy>().this_enemy.buff_list, buff_type.wild_call, launcher_form.enemy);
            }

        }

        //异色羊技能
        public void sprite_power_recover(int recovery_num)
        {
            // Adds recovery_num to the hp of the enemy component above every "Enemy"-tagged
            // object. It then calls pain_UI with a fixed -5 and the wood element, whatever
            // recovery_num is.
            GameObject[] all_enemy = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (var item in all_enemy)
            {
                item.GetComponentInParent<enemy>().this_enemy.hp += recovery_num;
                launcher.pain_UI(item.GetComponentInParent<enemy>().gameObject, -5, elements.wood);
            }
        }
        //惊鸡技能
        public void jingji_attack_skill(enemy enemy_script, int attack_time)
        {
            GameObject launcher = enemy_script.jingji_skill_attack_gameobject;
            for (int i = 0; i < attack_time; i++)
            {
                Vector2 attack_position = Vector2.zero;
                // Places attack_time objects on the enemy's horizontal line, 5 units apart. The
                // first half go to the right, moving inward; the rest go to the left, moving
                // outward; none lands at the centre. With attack_time 4 (half 2) the offsets are
                // +10, +5, -5 and -10; with 5, the extra object lands at -15.
                if (i < attack_time / 2)
                {
                    attack_position = new Vector2(enemy_script.gameObject.transform.position.x + (attack_time / 2 - i) * 5, enemy_script.gameObject.transform.position.y);

                }
                else
                {
                    attack_position = new Vector2(enemy_script.gameObject.transform.position.x - (i - (attack_time / 2 - 1)) * 5, enemy_script.gameObject.transform.position.y);
                }
                GameObject launcher_attack = Instantiate(launcher, attack_position, Quaternion.identity);
                // Each spawned object takes the player's sprite material.
                launcher_attack.GetComponent<SpriteRenderer>().material = player_s.instance.this_player.creature_gameobject.GetComponent<SpriteRenderer>().material;
                launcher_attack.GetComponent<skill_object>().id = 15;
                launcher_attack.GetComponent<skill_object>().creat_id = i;
                // Parented to the enemy so the objects follow it; creat_id records each object's
                // spawn index.
                launcher_attack.transform.parent = enemy_script.gameObject.transform;
            }
        }
    }
}
