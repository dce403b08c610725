/*
 * Drives a stationary boss that casts one of three random projectile patterns whenever its skill
 * timer runs out. behaviour only advances skillcd_time and calls the four-argument to_skill, which
 * picks the pattern. The patterns are a ring through the inherited annular_attack, a pair of
 * angled shots, or two falling rows with one shared gap. The last two patterns build each
 * projectile by instantiating launcher_object. They then copy the boss's scaled attack and speed,
 * id, duration, element and status flags into its launcher data.
 */
using System.Diagnostics;
using UnityEngine;
using static UnityEngine.Object;
using Debug = UnityEngine.Debug;



// 技能与攻击力approach
namespace gameobjects
{
    public class wannianshuyao : enemyclass
    {
        // constructor
        public wannianshuyao(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects; // 生物游戏物体
            id = _id;
            name = "万年树妖";
            can_move_in_game = false;
            enemy_type = enemy_types.boss;
            attack = 10; 
            attackspeed = 3;
            ballspeed = 20;
            duringtime = 5;
            skillcd = 3;
            movespeed = 0;
            maxhp = 800; 
            hp = maxhp;
            element = elements.wood;
            can_near_attack = false; // 不可以近身攻击
            detection_range = 1000; // 寻路有问题是因为它（寻路的敌对方players的位置）在小地图上，寻路的目的地在大地图上
            this_race = races.plant;
        }

        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
        }

        /// <summary>
        /// This inherited one-argument override is empty; behaviour calls the overload below
        /// instead.
        /// </summary>
        public override void to_skill(enemy this_enemy_script)
        {
            
        }
        
        // 技能攻击
        public  void to_skill(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            // Integer Random.Range excludes its upper bound, so index is 0, 1 or 2 with equal
            // chance.
            int index = Random.Range(0, 3); // 三种类型
            if (index == 0)
            {
                annular_attack(this_object, launcher_object, player, thiszengyi, 32, 0);
            }
            else if (index == 1)
            {
                for (int i = 0; i < 2; i++)
                {
                    launcher newLauncher = Instantiate(launcher_object, this_object.transform.position, Quaternion.identity).GetComponent<launcher>();
                    if (i == 0)
                    {
                        // The two directions are (1, 0) turned by -70 and by -110, which lie 20 to
                        // either side of -90 and so form a mirrored pair.
                        newLauncher.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), -70);
                    }
                    else
                    {
                        newLauncher.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), -110);
                    }

                    newLauncher.this_launcher.attacker = this_object.gameObject; // 本身，类初始化赋予的
                    // Damage and speed scale by (1 + bonus). Attack 10 with a bonus of 0.5 gives
                    // 15, and ballspeed 20 with a bonus of 0.5 gives 30.
                    newLauncher.this_launcher.attack = attack + thiszengyi.attack * attack;
                    newLauncher.this_launcher.speed = ballspeed + thiszengyi.ballspeed * ballspeed;
                    newLauncher.this_launcher.id = id;
                    // GetComponentInParent checks the boss object itself before its parents.
                    newLauncher.this_launcher.this_extra_attack = this_object.gameObject.GetComponentInParent<enemy>().this_extra_attack;
                    newLauncher.this_launcher.duringtime = duringtime;
                    newLauncher.this_launcher.is_through_wall = true;
                    newLauncher.this_launcher.launcherform = launcher_form.enemy;
                    newLauncher.this_launcher.launcher_way = launcher_ways.skill;
                    // Poison is added, not scaled, and only when the base value is non-zero, so a
                    // bonus alone never adds poison.
                    if (poison != 0)
                    {
                        newLauncher.this_launcher.poison = poison + thiszengyi.poison;
                    }
                    // Flags are only ever switched on here. A false base flag leaves whatever the
                    // launcher prefab already holds.
                    if (burn)
                    {
                        newLauncher.this_launcher.burn = true;
                    }
                    if (slow)
                    {
                        newLauncher.this_launcher.slow = true;
                    }
                    if (unstrong)
                    {
                        newLauncher.this_launcher.unstrong = true;
                    }
                    if (palsy)
                    {
                        newLauncher.this_launcher.palsy = true;
                    }
                    if (shackles)
                    {
                        newLauncher.this_launcher.shackles = true;
                    }
                    if (parasitic)
                    {
                        newLauncher.this_launcher.parasitic = true;
                    }
                    if (bleed)
                    {
                        newLauncher.this_launcher.bleed = true;
                    }
                    newLauncher.this_launcher.element = element;
                }
            }
            else
            {
                // 隔有间隔的光波
                index = Random.Range(6, 22);
                
                // index, drawn from the integer range 6 to 21, is the slot left empty. Both rows
                // use the same value, so their gaps line up.
                for (int i = 0; i < 2; i++)
                { 
                    // Each row starts 30 units left of the boss and steps 2 units per slot over 30
                    // slots, spanning x − 30 to x + 28. With index 6 the gap is at x − 18, and
                    // with index 21 at x + 12. Each row gets 29 projectiles, 58 in all.
                    Vector2 enemy_position = this_object.transform.position - new Vector3(30, 0, 0);
                    for (int j = 0; j < 30; j++)
                    {
                        // The empty slot still advances the position, so the spacing of the other
                        // slots is unchanged.
                        if (j == index)
                        {
                            enemy_position.x += 2;
                        }
                        else
                        {
                            GameObject newgameobject;
                            if (i == 0)
                            {
                                newgameobject =
                                    Instantiate(launcher_object, enemy_position, Quaternion.identity);
                            }
                            else
                            {
                                // The second row sits 2 units above the first.
                                newgameobject =
                                    Instantiate(launcher_object, enemy_position + new Vector2(0, 2), Quaternion.identity);
                            }

                            launcher newLauncher = newgameobject.GetComponent<launcher>();
                            // Every projectile in the rows travels straight down.
                            newLauncher.this_launcher.direction = new Vector2(0, -1);
                            newLauncher.this_launcher.attacker = this_object.gameObject; // 本身，类初始化赋予的
                            newLauncher.this_launcher.attack = attack + thiszengyi.attack * attack;
                            newLauncher.this_launcher.speed = ballspeed + thiszengyi.ballspeed * ballspeed;
                            newLauncher.this_launcher.id = id;
                            newLauncher.this_launcher.this_extra_attack =
                                this_object.gameObject.GetComponentInParent<enemy>().this_extra_attack;
                            newLauncher.this_launcher.duringtime = duringtime;
                            newLauncher.this_launcher.is_through_wall = true;
                            newLauncher.this_launcher.launcherform = launcher_form.enemy;
                            if (poison != 0)
                            {
                                newLauncher.this_launcher.poison = poison + thiszengyi.poison;
                            }

                            if (burn)
                            {
                                newLauncher.this_launcher.burn = true;
                            }

                            if (slow)
                            {
                                newLauncher.this_launcher.slow = true;
                            }

                            if (unstrong)
                            {
                                newLauncher.this_launcher.unstrong = true;
                            }

                            if (palsy)
                            {
                                newLauncher.this_launcher.palsy = true;
                            }

                            if (shackles)
                            {
                                newLauncher.this_launcher.shackles = true;
                            }

                            if (parasitic)
                            {
                                newLauncher.this_launcher.parasitic = true;
                            }

                            if (bleed)
                            {
                                newLauncher.this_launcher.bleed = true;
                            }

                            newLauncher.this_launcher.element = element;
                            enemy_position.x += 2;
                        }
                    }
                }
            }
           
        }

        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
        
            // 技能攻击
            skillcd_time += 0.02f; // 加攻速
            // With skillcd 3 a pattern is cast about every 150 calls. No distance is checked, and
            // detection_range is 1000 in the constructor.
            if (skillcd_time > skillcd && player != null)
                {
                    skillcd_time = 0;
                    to_skill(this_gameobject, launcher_object, player, this_enemyzengyi); // 技能释放
                
                }
            
        }
        
    }
}
