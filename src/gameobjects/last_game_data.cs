/*
 * Snapshots an ongoing run so it can be resumed: character, level, both bags, kill counts, money,
 * current props, weapon, accessories, and the map's rooms, boss pool and event state.
 * save_last_game_data fills a fresh instance from the player_s, arm and select_map singletons and
 * hands it to base_save under last_game_data.bin, and load_last_game_data reads it back.
 * load_data_to_player rebuilds the room list, loads the scene of the room at (0, 0), and writes
 * every value back into those singletons, reapplying accessory bonuses on the way. Items are
 * stored only as ids and counts and resolved again through the player's catalog arrays, so a saved
 * id is an index into those arrays.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace gameobjects
{
    //这个是上次的保存数据
    //负责管理上次的数据保存和载入
    public class last_game_data
    {
        //角色
        public int id;
        //关卡
        public int now_guanqia;

        #region 背包的物品信息
        //真包
        public int[] real_bag_id;
        /// <summary>
        /// real_bag_id, real_bag_type and real_bag_num are parallel arrays: index i of each
        /// describes the same bag slot. The type is the item_type enum stored as an int.
        /// </summary>
        public int[] real_bag_type;
        public int[] real_bag_num;
        //只能去查询的物品
        public int[] de_prop_bag_id;
        /// <summary>
        /// Parallel to de_prop_bag_id. Each id's count is also how many times get_de_prop is run
        /// for that id on load.
        /// </summary>
        public int[] de_prop_bag_num;
        #endregion
        #region 玩家的状态
        //玩家的击杀数量
        public int kill_elite_num;
        public int kill_boss_num;
        public int kill_ordinary_num;

        //玩家的金币数量
        public int money;

        //玩家的回合制道具
        public int now_prop_id;
        public int now_prop_point;

        //玩家的无回合制道具
        public int now_np_point_prop_id;
        public int now_np_point_prop_count;

        //玩家的debuff技能池
        public int[] de_prop_pool_id;

        //玩家的回旋镖刷新机会和威力
        public int boomergang_update_times;
        public int kill_power;
        #endregion
        #region 玩家的装备
        //玩家的武器
        public int this_armobject_id;

        //玩家的配件
        public int accessory1;
        public int accessory2;
        #endregion
        #region 地图地图房间连接

        //房间存储
        //固定的长度
        public List<string> map_type;

        //按顺序存储生成的房间名字，以及后期cur_rooms递减列表
        public List<string> boss_pool;

        //当前地图的房间数量可变因此需要长度
        public string[] map_rooms_name;

        /// <summary>
        /// Parallel to map_rooms_name: entry i is the grid position of the room named at the same
        /// index.
        /// </summary>
        public Vector2Int[] map_rooms_vector2;

        //游戏的事件事件
        public string now_event;
        public int event_progress;

        #endregion


        public List<string> talk_stringlist = new List<string>();
        /// <summary>
        /// Copied from select_map.stringlist_index when saving and written back to it when loading.
        /// </summary>
        public int stringlist_index = 1;
        #region 保存方法
        //这个方法负责接受玩家信息后进行保存
        public static void save_last_game_data()
        {
            // A fresh instance is filled on each save, so nothing from an earlier save carries
            // over.
            last_game_data save_last_game_data = new last_game_data();
            process_lastgame_data(save_last_game_data);

            // The same file name is read by load_last_game_data, and delete_last_game_data removes
            // it from game_data.
            base_save.save_data<last_game_data>(save_last_game_data, "last_game_data.bin");
        }
        private static void process_lastgame_data(last_game_data data)
        {
            player_s the_player = player_s.instance;//这是总体的玩家的背包信息
            skill sk = skill.instance;//以及技能

            select_map selectmap = select_map.instance;//这是全体的房间数量
            arm arm = arm.instance;//武器信息

            //玩家角色
            data.id = the_player.this_player.id;

            //玩家位置
            data.now_guanqia = the_player.now_guanqia;

            //数据传输
            //背包数据
            data.real_bag_id = new int[(the_player.real_bag.bag_item.Count)];
            data.real_bag_num = new int[(the_player.real_bag.bag_item.Count)];
            data.real_bag_type = new int[(the_player.real_bag.bag_item.Count)];
            for (int i = 0; i < the_player.real_bag.bag_item.Count; i++)
            {
                data.real_bag_id[i] = (the_player.real_bag.bag_item[i].id);
                data.real_bag_num[i] = the_player.real_bag.bag_item[i].num;
                // Convert.ToInt32 turns the enum into its underlying number, and loading casts it
                // back with (item_type).
                data.real_bag_type[i] = System.Convert.ToInt32(the_player.real_bag.bag_item[i].itemtype);

            }
            data.de_prop_bag_id = new int[(the_player.de_prop_bag.bag_item.Count)];
            data.de_prop_bag_num = new int[(the_player.de_prop_bag.bag_item.Count)];

            for (int i = 0; i < the_player.de_prop_bag.bag_item.Count; i++)
            {
                data.de_prop_bag_id[i] = (the_player.de_prop_bag.bag_item[i].id);
                data.de_prop_bag_num[i] = the_player.de_prop_bag.bag_item[i].num;
            }


            //玩家的统计数据

            data.kill_elite_num = the_player.kill_elite_num;
            data.kill_boss_num = the_player.kill_boss_num;
            data.kill_ordinary_num = the_player.kill_ordinary_num;
            data.money = the_player.money;

            // An id of 0 stands for no turn-based prop. load_data_to_player leaves now_prop
            // untouched when it reads 0.
            if (the_player.now_prop == null)
            {
                data.now_prop_id = 0;
                data.now_prop_point = 0;
            }
            else
            {
                data.now_prop_id = the_player.now_prop.id;
                data.now_prop_point = the_player.now_prop.charge_point;
            }


            // Unlike now_prop, there is no null branch here, so now_no_point_prop has to be set
            // before saving.
            data.now_np_point_prop_id = the_player.now_no_point_prop.id;
            data.now_np_point_prop_count = the_player.now_no_point_prop.now_count;

            data.boomergang_update_times = the_player.update_times;
            data.kill_power = the_player.kill_power;

            data.de_prop_pool_id = new int[the_player.de_prop_pool.Count];
            for (int i = 0; i < the_player.de_prop_pool.Count; i++)
            {
                data.de_prop_pool_id[i] = 0;

                // Only the ids of the debuff pool are saved. Loading rebuilds the pool from
                // de_props using these ids.
                data.de_prop_pool_id[i] = the_player.de_prop_pool[i].id;

            }
            //武器
            data.this_armobject_id = arm.this_armobject.id;
            data.accessory1 = arm.accessory1;
            data.accessory2 = arm.accessory2;

            //房间数据
            data.map_type = selectmap.map_type_read;
            data.boss_pool = selectmap.get_boss_pool();
            data.now_event = selectmap.now_event;

            // Rooms are flattened into two parallel arrays of names and positions, which
            // load_data_to_player pairs back into rooms objects.
            data.map_rooms_name = new string[selectmap.map_rooms.Count];
            data.map_rooms_vector2 = new Vector2Int[selectmap.map_rooms.Count];
            for (int i = 0; i < selectmap.map_rooms.Count; i++)
            {
                data.map_rooms_name[i] = selectmap.map_rooms[i].name;
                data.map_rooms_vector2[i] = selectmap.map_rooms[i].position;
            }
            data.event_progress = selectmap.event_progress;

            //文本
            data.stringlist_index = selectmap.stringlist_index;
        }
        #endregion
        #region 读取方法

        /// <summary>
        /// 读取下来的原始数据
        /// </summary>
        public static last_game_data load_last_game_data()
        {
            return base_save.load_data<last_game_data>("last_game_data.bin");
        }

        /// <summary>
        /// 这个是负责将读取下来的数据录入玩家
        /// </summary>
        /// <param name="data"></param>
        public static void load_data_to_player(last_game_data data)
        {
            // Rooms are rebuilt first because the scene to load is taken from the room stored at
            // grid position (0, 0).
            List<rooms> all_rooms = new List<rooms>();//获取全体房间数据
            all_rooms.Clear();
            // Each name is paired with the position at the same index, so both saved arrays need
            // equal length.
            for (int i = 0; i < data.map_rooms_name.Length; i++)
            {
                all_rooms.Add(new rooms(data.map_rooms_vector2[i], data.map_rooms_name[i]));
            }

            datatransf_script.instance.id = data.id;

            // find_room picks the room whose position is (0, 0), and that room's name is used as
            // the scene name.
            SceneManager.LoadScene(rooms.find_room(all_rooms, new Vector2Int(0, 0)).name);//passby，前往至第一层

            player_s the_player = player_s.instance;//这是总体的玩家的背包信息
            skill sk = skill.instance;//以及技能

            select_map selectmap = select_map.instance;//这是全体的房间数量
            arm arm = arm.instance;//武器信息

            // The rebuilt room list replaces select_map's own list as a whole.
            selectmap.map_rooms = all_rooms;
            //1.角色传入
            the_player.this_player.id = data.id;

            //玩家位置
            the_player.now_guanqia = data.now_guanqia;

            //2.玩家的背包
            the_player.real_bag.bag_item.Clear();
            // Each saved slot is resolved by its type into the matching catalog array (accessorys,
            // props, makings or no_point_props) and then given its saved count.
            for (int i = 0; i < data.real_bag_id.Length; i++)
            {
                switch ((item_type)data.real_bag_type[i])
                {
                    case item_type.accessory:
                        {
                            the_player.real_bag.bag_item.Add(the_player.accessorys[data.real_bag_id[i]]);
                            break;
                        }
                    case item_type.prop:
                        {
                            the_player.real_bag.bag_item.Add(the_player.props[data.real_bag_id[i]]);
                            break;

                        }
                    case item_type.making:
                        {
                            the_player.real_bag.bag_item.Add(the_player.makings[data.real_bag_id[i]]);
                            break;
                        }
                    case item_type.no_point_prop:
                        {
                            the_player.real_bag.bag_item.Add(the_player.no_point_props[data.real_bag_id[i]]);
                            break;
                        }
                }
                the_player.real_bag.bag_item[i].num = data.real_bag_num[i];
            }
            // The debuff bag is cleared first, like the real bag; each id is added once with its
            // saved count, then get_de_prop runs num times to reapply its stacks.
            the_player.de_prop_bag.bag_item.Clear();
            for (int i = 0; i < data.de_prop_bag_id.Length; i++)
            {
                the_player.de_prop_bag.bag_item.Add(the_player.de_props[data.de_prop_bag_id[i]]);
                the_player.de_prop_bag.bag_item[i].num = data.de_prop_bag_num[i];
                for (int ii = 0; ii < data.de_prop_bag_num[i]; ii++)
                {
                    de_prop.get_de_prop(data.de_prop_bag_id[i]);

                }
            }
            //玩家的统计数据

            the_player.kill_elite_num = data.kill_elite_num;
            the_player.kill_boss_num = data.kill_boss_num;
            the_player.kill_ordinary_num = data.kill_ordinary_num;
            the_player.money = data.money;

            //载入玩家此时的回合制道具
            if (data.now_prop_id != 0)
            {
                the_player.now_prop = the_player.props[data.now_prop_id];
                the_player.now_prop.charge_point = data.now_prop_point;
                // The sprite is picked from prop_image by the restored charge_point, so a prop
                // saved at 2 points shows its third image. The colour then makes the icon fully
                // opaque.
                the_player.now_prop_image.sprite = the_player.props[data.now_prop_id].prop_image[the_player.props[data.now_prop_id].charge_point];
                the_player.now_prop_image.color = new Color(1, 1, 1, 1);

            }


            //载入玩家的非回合制道具
            the_player.update_times = data.boomergang_update_times;
            the_player.kill_power = data.kill_power;



            // The saved id is used as an index even when it is 0. Only a non-zero id goes on to
            // rebuild the held object.
            the_player.now_no_point_prop = (the_player.no_point_props[data.now_np_point_prop_id]);
            the_player.now_no_point_prop.now_count = (data.now_np_point_prop_count);

            if (the_player.now_no_point_prop.id != 0)
            {
                the_player.now_no_point_prop_image.sprite = the_player.now_no_point_prop.item_image;
                // The current held object is destroyed before the new one is instantiated as a
                // child of the object named arm, so the previous object is not left beside the new
                // one.
                GameObject.Destroy(the_player.now_no_point_prop_object);
                the_player.now_no_point_prop_object = GameObject.Instantiate(the_player.no_point_props[the_player.now_no_point_prop.id].no_point_prop_gameobject, GameObject.Find("arm").transform.position, Quaternion.identity, GameObject.Find("arm").transform);

                // The new object stays inactive unless is_use_no_point_prop is already true.
                if (!the_player.is_use_no_point_prop)
                {
                    the_player.now_no_point_prop_object.SetActive(false);
                }
            }


            the_player.de_prop_pool.Clear();//代替原来的构造方法
            for (int i = 0; i < data.de_prop_pool_id.Length; i++)
            {
                the_player.de_prop_pool.Add(the_player.de_props[data.de_prop_pool_id[i]]);
            }


            //载入武器
            arm.this_armobject = arm.armobjects[data.this_armobject_id];
            arm.accessory1 = data.accessory1;
            arm.accessory2 = data.accessory2;


            // Both accessory slots are checked in turn, and each id adds to the current
            // this_zengyi or crit values. Id 1 adds ballspeed +0.1, 2 adds poison +1, 3 adds
            // attack +0.1, 4 adds attackspeed +0.1, 6 adds crit_probability +0.05 and 7 adds
            // get_blood +0.03. Any other id adds nothing. Two copies of accessory 3 give attack
            // +0.2.
            for (int i = 0; i < 2; i++)
            {
                int accessory_id = 0;
                if (i == 0)
                {
                    accessory_id = data.accessory1;
                }
                else
                {
                    accessory_id = data.accessory2;
                }
                switch (accessory_id)
                {
                    case 1:
                        {
                            arm.this_zengyi.ballspeed += 0.1f;
                            break;
                        }
                    case 2:
                        {
                            arm.this_zengyi.poison += 1;
                            break;
                        }
                    case 3:
                        {
                            arm.this_zengyi.attack += 0.1f;
                            break;
                        }
                    case 4:
                        {
                            arm.this_zengyi.attackspeed += 0.1f;
                            break;
                        }
                    case 6:
                        {
                            arm.crit_probability += 0.05f;

                            break;
                        }
                    case 7:
                        {
                            arm.this_zengyi.get_blood += 0.03f;
                            break;
                        }
                }
            }



            //房间连接
            selectmap.map_type_read = data.map_type;

            // The boss pool goes back through set_boss_pool, mirroring the get_boss_pool call used
            // when saving.
            selectmap.set_boss_pool(data.boss_pool);

            selectmap.now_event = data.now_event;

            selectmap.event_progress = data.event_progress;


            //文本

            selectmap.stringlist_index = data.stringlist_index;

            // Resuming a save always sets the game mode to ordinary.
            datatransf_script.instance.game_mode = game_modes.ordinary;
        }
        

        public static void delete_last_game_data()
        {
            // If no save file is present, nothing is deleted and the call does nothing.
            if(File.Exists(Application.persistentDataPath + "/game_data/last_game_data.bin"))
            {
                File.Delete(Application.persistentDataPath + "/game_data/last_game_data.bin");

            }
        }
        #endregion
    }
}
