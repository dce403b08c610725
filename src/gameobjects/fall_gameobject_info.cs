/*
 * Keeps records of loose pickups left in rooms so they can be respawned when the player comes
 * back. add_room_fall_gameobject_info scans the active scene for objects tagged item or money. For
 * each one it appends a record holding the position, the scene name, and either the item or the
 * coin amount. set_room_fall_gameobject_info later instantiates every record whose scene name
 * matches the active scene and then drops those records. All rooms share the one static list, so
 * records for other scenes stay untouched until their scene is active. clear_fall_gameobject_infos
 * empties the list for every room.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace gameobjects
{
    public class fall_gameobject_info
    {
        public Vector2 position;
        /// <summary>
        /// 0 marks an item record, which uses this_item. 1 marks a money record, which uses
        /// money_num instead.
        /// </summary>
        public int type;

        public item this_item;

        /// <summary>
        /// Name of the scene the object was found in. set_room_fall_gameobject_info compares it
        /// with the active scene name to decide what to respawn.
        /// </summary>
        public string room_name;
        public int money_num;//在类型为1的时候才需要使用


        public static List<fall_gameobject_info> fall_gameobject_infos = new List<fall_gameobject_info>();

        public fall_gameobject_info()
        {
            this.position = new Vector2(0, 0);
            this.type = 0;
            this.this_item = null;
            this.room_name = null;
            money_num = 0;
        }
        public fall_gameobject_info(Vector2 _position, int _type, item _this_item, string _room_name)
        {
            this.position = _position;
            this.type = _type;
            this.this_item = _this_item;
            this.room_name = _room_name;
            money_num = 0;
        }

        public fall_gameobject_info(Vector2 _position, int _type, item _this_item, string _room_name, int _money_num)
        {
            this.position = _position;
            this.type = _type;
            this.this_item = _this_item;
            this.room_name = _room_name;
            this.money_num = _money_num;
        }

        public static void clear_fall_gameobject_infos()
        {
            fall_gameobject_infos.Clear();
        }


        public static void add_room_fall_gameobject_info()
        {
            Scene scene = SceneManager.GetActiveScene();
            string room_name = scene.name;
            GameObject[] item_array = GameObject.FindGameObjectsWithTag("item");
            GameObject[] money_array = GameObject.FindGameObjectsWithTag("money");
            if (item_array!=null&&item_array.Length!=0)
            {
                foreach (var item_object in item_array)
                {
                    fall_gameobject_infos.Add(new fall_gameobject_info(item_object.transform.position, 0, item_object.GetComponent<this_item>().thisitem, room_name));
                }
            }
            if(money_array!=null&&money_array.Length!=0)
            {
                foreach (var money_object in money_array)
                {
                    fall_gameobject_infos.Add(new fall_gameobject_info(money_object.transform.position, 1, null, room_name, money_object.GetComponent<this_item>().money_num));

                }
            }
            
        }

        public static void set_room_fall_gameobject_info()
        {
            Scene scene = SceneManager.GetActiveScene();
            string room_name = scene.name;

            player_s the_player = player_s.instance;
            List<int> to_romove_list=new List<int>();
            for(int ii=0; ii < fall_gameobject_infos.Count; ii++)
            {
                var info = fall_gameobject_infos[ii];
                if (info.room_name == room_name)
                {
                    if(info.type==1)
                    {
                        // Money is respawned from the player's money prefab, and the saved amount
                        // is written back onto its this_item component.
                        GameObject.Instantiate(the_player.money_gameobject, info.position, Quaternion.identity).GetComponent<this_item>().money_num = info.money_num;
                    }
                    else
                    {
                        // Items are respawned from the prefab array that matches their type,
                        // indexed by item id. A type not listed here spawns nothing, yet its
                        // record is still removed below.
                        switch (info.this_item.itemtype)
                        {
                            case item_type.accessory:
                                {
                                    GameObject.Instantiate(the_player.accessorys_perfab[info.this_item.id], info.position, Quaternion.identity);
                                    break;
                                }
                            case item_type.prop:
                                {
                                    GameObject.Instantiate(the_player.props_perfab[info.this_item.id], info.position, Quaternion.identity);
                                    break;
                                }
                            case item_type.making:
                                {
                                    GameObject.Instantiate(the_player.makings_perfab[info.this_item.id], info.position, Quaternion.identity);
                                    break;
                                }
                            case item_type.de_prop:
                                {
                                    GameObject.Instantiate(the_player.de_props_perfab[info.this_item.id], info.position, Quaternion.identity);
                                    break;
                                }
                        }
                    }
                    // The record is marked for removal once handled, so a single visit to the room
                    // consumes it.
                    to_romove_list.Add(ii);
                }
                
            }

            // Indices were collected in ascending order. This bubble pass sorts them into
            // descending order, so [1, 3, 4] becomes [4, 3, 1].
            for(int ii=0;ii<to_romove_list.Count;ii++)
            {
                for(int j=0;j<to_romove_list.Count-1;j++)
                {
                    if(to_romove_list[j]<to_romove_list[j+1])
                    {
                        int swap = to_romove_list[j + 1];
                        to_romove_list[j + 1] = to_romove_list[j];
                        to_romove_list[j] = swap;
                    }
                }
            }

            // Removing from the highest index down keeps the lower indices still waiting to be
            // removed pointing at the same records. Removing index 1 first would shift 3 and 4
            // onto the wrong entries.
            for(int ii=0;ii<to_romove_list.Count;ii++)
            {
                
                fall_gameobject_infos.RemoveAt(to_romove_list[ii]);
            }

        }

    }
}
