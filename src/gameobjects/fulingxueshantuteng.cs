/*
 * Sets up a stationary ice totem enemy whose only action is to raise four diagonal lasers. This
 * happens the first time behaviour runs with a player present. For each corner, a ray cast against
 * the map layer finds where the laser ends. The laser objects come from object_pool and are kept
 * in laser_s so laser_remove can reach them later. The attack and skill overrides do nothing.
 */
using UnityEngine;

namespace gameobjects
{
    public class fulingxueshantuteng : enemyclass
    {
        /// <summary>
        /// Private, and only ever set to true in behaviour, so the lasers are built at most once
        /// for each instance.
        /// </summary>
        private bool is_laser;
        /// <summary>
        /// Slots follow the loop in behaviour: 0 upper right, 1 upper left, 2 lower right, 3 lower
        /// left.
        /// </summary>
        public GameObject[] laser_s = new GameObject[4]; // 初始化数组

        // constructor
        public fulingxueshantuteng(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects; // 生物游戏物体
            id = _id;
            can_move_in_game = false;
            name = "附灵雪山图腾";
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
                    // 右上，左上，右下，左下创建激光子弹
                    for (int i = 0; i < 4; i++)
                    {
                        RaycastHit2D hit = new RaycastHit2D();
                        Vector3 direction_way = new Vector3();
                        // Vertical lift added to each laser's start: 0.75 for the upper pair and
                        // three times that, 2.25, for the lower pair. For example, lower right
                        // starts at position + (1.5, -1.5 + 2.25) = position + (1.5, 0.75).
                        Vector3 origin_position = new Vector3(0, 0.75f, 0);
                        switch (i)
                        {
                            case 0:
                                direction_way = new Vector3(1.5f, 1.5f, 0);
                                break;
                            case 1:
                                direction_way = new Vector3(-1.5f, 1.5f, 0);
                                break;
                            case 2:
                                direction_way = new Vector3(1.5f, -1.5f, 0);
                                break;
                            case 3:
                                direction_way = new Vector3(-1.5f, -1.5f, 0);
                                break;
                        }
                        // The ray starts at the totem's own position, not at the shifted laser
                        // start, and reaches at most 50 units. If no map collider is hit,
                        // hit.point stays the zero vector.
                        hit = Physics2D.Raycast(this_gameobject.transform.position, direction_way, 50, this_gameobject.GetComponent<enemy>().map_layer);
                        if (i < 2)
                        {
                            laser_s[i] = object_pool.use_laser_object(this_gameobject.transform.position + direction_way + origin_position, hit.point, 10000.000f, launcher_form.enemy, 5, elements.ice, false, new Color(0f, 0.92578125f, 1f, 1f), 0f);  // 射速
                        }
                        else
                        {
                            laser_s[i] = object_pool.use_laser_object(this_gameobject.transform.position + direction_way + origin_position * 3, hit.point, 10000.000f, launcher_form.enemy, 5, elements.ice, false, new Color(0f, 0.92578125f, 1f, 1f), 0f);  // 射速
                        }
                    }
                    is_laser = true; // 防止循环触发
                }
                
            }
        }

        /// <summary>
        /// Works on the objects stored by behaviour. Before behaviour has filled laser_s its
        /// entries are null, so the first access throws and the empty catch returns with nothing
        /// changed. A throw on any entry also ends the loop there.
        /// </summary>
        public void laser_remove()
        {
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
