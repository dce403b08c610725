/*
 * Sets up a stationary ice totem enemy that raises four lasers, up, down, right and left, the
 * first time behaviour runs with a player present. Each laser starts just off the totem in its own
 * direction and ends where a ray against the map layer stops. The pooled laser objects are kept in
 * laser_s for laser_remove. is_laser limits creation to once per instance, and the attack and
 * skill overrides do nothing.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;


// 技能与攻击力approach
namespace gameobjects
{
    public class xueshantuteng : enemyclass
    {
        /// <summary>
        /// Private, and only ever set to true in behaviour, so the lasers are built at most once
        /// per instance.
        /// </summary>
        private bool is_laser;
        /// <summary>
        /// Slots follow the loop: 0 up, 1 down, 2 right, 3 left.
        /// </summary>
        public GameObject[] laser_s = new GameObject[4]; // 初始化数组

        // constructor
        public xueshantuteng(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects; // 生物游戏物体
            id = _id;
            can_move_in_game = false;
            name = "雪山图腾";
            enemy_type = enemy_types.ordinary;
            attack = 5f;
            skillcd = 8f;
            attackspeed = 4f;
            ballspeed = 50f;
            duringtime = 1f;
            movespeed = 30f;
            maxhp = 50f;
            hp = maxhp;
            element = elements.ice;
            can_near_attack = false; //不可以近身攻击
            detection_range = 40f; // 寻路有问题是因为它（寻路的敌对方players的位置）在小地图上，寻路的目的地在大地图上
            this_race = races.man_create;
        }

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
                // 激光
                if (!is_laser )
                {
                    // 上，下，右，左创建激光子弹
                    for (int i = 0; i < 4; i++)
                    {
                        // Each ray starts at the totem centre against the map layer; hit.point is
                        // where the laser ends, and is zero if nothing within 50 units is hit.
                        RaycastHit2D hit = new RaycastHit2D();
                        // The same vector is the ray direction and the start offset. The up laser
                        // starts 2 above the centre, the down one 0.01 below, and the side ones
                        // 0.75 out.
                        Vector3 direction_way = new Vector3();
                        switch (i)
                        {
                            case 0:
                                direction_way = new Vector3(0, 2, 0);
                                break;
                            case 1:
                                direction_way = new Vector3(0, -0.01f, 0); // 不能是0
                                break;
                            case 2:
                                direction_way = new Vector3(0.75f, 0, 0);
                                break;
                            case 3:
                                direction_way = new Vector3(-0.75f, 0, 0);
                                break;
                        }
                        // Raycast uses only the direction of the vector, so the different lengths
                        // move the start points but not the 50-unit reach.
                        hit = Physics2D.Raycast(this_gameobject.transform.position, direction_way, 50, this_gameobject.GetComponent<enemy>().map_layer);
                        if (i == 0)
                        {
                            laser_s[i] = object_pool.use_laser_object(this_gameobject.transform.position + direction_way, hit.point, 10000.000f, launcher_form.enemy, 5, elements.ice, false, new Color(0f, 0.92578125f, 1f, 1f), 0f);  // 射速
                        }
                        else
                        {
                            laser_s[i] = object_pool.use_laser_object(this_gameobject.transform.position + direction_way, hit.point, 10000.000f, launcher_form.enemy, 5, elements.ice, false, new Color(0f, 0.92578125f, 1f, 1f), 0f);  // 射速
                        }
                    }
                    is_laser = true; // 防止循环触发
                }
                
            }
        }

        // 隐藏激光
        public void laser_remove()
        {
            // Before behaviour has run the slots are null, so the first access throws and the
            // empty catch ends the call. A throw on any slot also stops the loop at that slot.
            try
            {
                foreach (var laser in laser_s)
                {
                    laser.GetComponent<object_perfab>().hide_time = -1f;
                }
            }
            catch
            {
                // 激光对象已经不存在，跳过
            }
        }
        
        
    }
}
