/*
 * Builds and tracks the map of one run. On floor 1, create_map fixes the terrain order for six
 * floors; on every call it also draws a boss, lays the start room, four ordinary rooms and the
 * boss room along y = 0, places the chest, shop, challenge and event rooms in slots above and
 * below, and rolls the weather. The rooms list is then read and updated through the static rooms
 * helpers at player_s.instance.now_position to track cleared rooms. get_now_event sets now_event,
 * which create_map uses as the event room's name and send_event_string uses to pick the dialogue.
 */
using System.Collections.Generic;
using UnityEngine;
using gameobjects;

/// <summary>
/// 一局游戏的地图数据：房间、地形顺序、boss池、事件、天气。
/// Sits on "selectmap" under the player object, so it lives as long as the run through the
/// player's DontDestroyOnLoad.
/// </summary>
public class select_map : MonoBehaviour
{
    /// <summary>
    /// Set only by an Awake that finds at most one object tagged Player_s; a later map's Awake
    /// leaves it pointing at the earlier one.
    /// </summary>
    public static select_map instance { get; set; }

    //全部的地形，顺序同map_manager的宝箱图片
    private static readonly string[] all_map_types = { "caoyuan", "huangye", "duanjianshanzhuang", "huoshan", "senlin", "bingchuan", "shenshe" };
    //幻术妖境只有这六种地形有敌人池
    private static readonly string[] magic_sprite_map_types = { "senlin", "duanjianshanzhuang", "bingchuan", "huoshan", "huangye", "caoyuan" };
    /// <summary>
    /// create_map draws these five through boss_pool without repeats;
    /// create_world_of_magic_sprite_map draws straight from this array.
    /// </summary>
    private static readonly string[] all_boss_names = { "bailangwang", "huodou", "yezhuwang", "jingjishizhe", "wannianshuyao" };
    private static readonly string[] challenge_names = { "dead_flower_sea", "nightmare_tomb" };
    //第7关就是通关，所以一局有6层
    private const int map_type_count = 6;
    /// <summary>
    /// Ordinary rooms take x = 1 to 4 on y = 0, which puts the boss room at x = 5.
    /// </summary>
    private const int ordinary_room_count = 4;

    [Header("房间")]
    public List<rooms> map_rooms = new List<rooms>();
    public List<string> map_type_read = new List<string>();
    /// <summary>
    /// A copy of all_boss_names, so removing drawn bosses never changes the constant array.
    /// </summary>
    private List<string> boss_pool = new List<string>(all_boss_names);
    public string boss_name = "";
    public bool is_get_challenge_reward;

    [Header("事件")]
    public string now_event = "";
    public int event_progress = 0;
    /// <summary>
    /// The point where send_event_string tells text_talk.continue_talk to resume in the split event
    /// text.
    /// </summary>
    public int stringlist_index = 1;
    public GameObject talk_text;
    //事件对话：说话人和台词成对，每段对话以两个end结束
    public TextAsset event_spider_text;
    public TextAsset power_broke_out_text;

    [Header("天气")]
    public int weather_num = -1;
    public weather now_weather;

    private void Awake()
    {
        // A scene's own player is destroyed while one is carried over; its map is not the run's.
        if (GameObject.FindGameObjectsWithTag("Player_s").Length > 1) return;
        instance = this;
    }

    public List<string> get_boss_pool()
    {
        // Returns the list itself, not a copy, so changes made through it change what create_map
        // draws next.
        return boss_pool;
    }

    public void set_boss_pool(List<string> pool)
    {
        // An empty list passed here is refilled with all five bosses on the next create_map.
        boss_pool = pool;
    }

    /// <summary>
    /// 生成当前关卡的地图。Start (0,0) and the ordinary rooms form a corridor to the right that ends
    /// in the boss room; chest, shop, challenge and event rooms sit above or below the corridor.
    /// </summary>
    public void create_map()
    {
        // Floors count from 1, and map_type_read holds one terrain per floor, so guanqia must be 1
        // to 6 to index it.
        int guanqia = player_s.instance.now_guanqia;
        //第一层时决定整局的地形顺序
        if (guanqia == 1)
        {
            // Each pick is removed from the list, so this draws six of the seven terrains without
            // repeats and one terrain is left out for the whole run.
            List<string> types = new List<string>(all_map_types);
            map_type_read = new List<string>();
            for (int i = 0; i < map_type_count; i++)
            {
                int index = Random.Range(0, types.Count);
                map_type_read.Add(types[index]);
                types.RemoveAt(index);
            }
        }
        // For example, floor 3 reads map_type_read[2].
        string map_type = map_type_read[guanqia - 1];

        //boss不重复，抽完后重新装满
        if (boss_pool.Count == 0)
        {
            boss_pool = new List<string>(all_boss_names);
        }
        // Starting from a full pool, the five bosses cover floors 1 to 5. On floor 6 the pool is
        // empty and refilled, so any of the five may return.
        int boss_index = Random.Range(0, boss_pool.Count);
        boss_name = boss_pool[boss_index];
        boss_pool.RemoveAt(boss_index);

        map_rooms.Clear();
        // Names join a role and the terrain, for example attack2_huoshan at x = 2 on a huoshan
        // floor. The boss room is named after the boss instead.
        map_rooms.Add(new rooms(new Vector2Int(0, 0), "start_" + map_type));
        for (int i = 1; i <= ordinary_room_count; i++)
        {
            map_rooms.Add(new rooms(new Vector2Int(i, 0), "attack" + i + "_" + map_type));
        }
        map_rooms.Add(new rooms(new Vector2Int(ordinary_room_count + 1, 0), "boss_" + boss_name));

        //走廊上下两侧的空位，特殊房间各占一个
        List<Vector2Int> side_positions = new List<Vector2Int>();
        // This gives eight slots, (1..4, 1) and (1..4, -1); the start and boss columns get no side
        // rooms.
        for (int i = 1; i <= ordinary_room_count; i++)
        {
            side_positions.Add(new Vector2Int(i, 1));
            side_positions.Add(new Vector2Int(i, -1));
        }
        string[] side_names =
        {
            "chest_" + map_type,
            "shop_" + map_type,
            challenge_names[Random.Range(0, challenge_names.Length)] + "_challenge",
            now_event
        };
        // Each slot is removed once it is used, so the four side rooms never share a slot and four
        // of the eight slots stay empty.
        foreach (string side_name in side_names)
        {
            int index = Random.Range(0, side_positions.Count);
            map_rooms.Add(new rooms(side_positions[index], side_name));
            side_positions.RemoveAt(index);
        }

        is_get_challenge_reward = false;
        //天气持续的房间数，0则本层没有天气
        now_weather = (weather)Random.Range(0, 3);
        // map_rooms now holds ten rooms (start, four ordinary, boss, four side), so weather_num
        // falls in 0 to 9. The int Random.Range excludes its upper bound, as in the weather roll
        // above, which gives 0, 1 or 2.
        weather_num = Random.Range(0, map_rooms.Count);
    }

    /// <summary>
    /// 幻术妖境：只有(0,0)一个房间，波数结束后的boss从五个boss里随机。
    /// </summary>
    public void create_world_of_magic_sprite_map()
    {
        // boss_pool is left untouched, so the run's boss draws are unaffected.
        boss_name = all_boss_names[Random.Range(0, all_boss_names.Length)];
        map_rooms.Clear();
        map_rooms.Add(new rooms(new Vector2Int(0, 0), "huanshuyaojing_" + magic_sprite_map_types[Random.Range(0, magic_sprite_map_types.Length)]));
    }

    /// <summary>
    /// 测试用：之后的地图都换成这个地形。
    /// </summary>
    public void change_this_maptype_array(string map_type)
    {
        // Every floor is overwritten, including floors already played.
        for (int i = 0; i < map_type_read.Count; i++)
        {
            map_type_read[i] = map_type;
        }
    }

    /// <summary>
    /// 把场景里的敌人数量交给map_manager。
    /// </summary>
    public void send_enemy_num()
    {
        //已清空的房间再进来时，场景里摆好的敌人不再出现
        if (!rooms.room_haveenemy(map_rooms, player_s.instance.now_position))
        {
            // Summoned enemies stay; only the enemies placed in the scene are removed.
            foreach (GameObject e in GameObject.FindGameObjectsWithTag("enemy"))
            {
                if (!e.GetComponent<enemy>().is_summon)
                {
                    // Destroy only takes effect at the end of the frame, but
                    // FindGameObjectsWithTag skips inactive objects. Deactivating first keeps the
                    // removed enemies out of the count below.
                    e.SetActive(false);
                    Destroy(e);
                }
            }
        }
        // This counts every active object tagged enemy, including summoned ones.
        GameObject.Find("map_manager").GetComponent<map_manager>().enemy_num = GameObject.FindGameObjectsWithTag("enemy").Length;
    }

    /// <summary>
    /// 当前房间的敌人已清空。
    /// </summary>
    public void haveenemy()
    {
        rooms.set_noenemy(map_rooms, player_s.instance.now_position);
        //首领房清空时立刻显示铁门
        GameObject iron_door = GameObject.Find("map_manager").GetComponent<map_manager>().iron_door;
        // create_map puts "boss" only in the boss_ room's name, so this matches only that room.
        if (iron_door != null && rooms.find_room(map_rooms, player_s.instance.now_position).name.Contains("boss"))
        {
            iron_door.SetActive(true);
        }
    }

    /// <summary>
    /// 随机决定这一局的事件。
    /// </summary>
    public void get_now_event()
    {
        // Each event has even odds.
        if (Random.Range(0, 2) == 0)
        {
            now_event = "event_spider";
        }
        else
        {
            now_event = "power_broke_out";
        }
    }

    /// <summary>
    /// 从上次停下的位置继续事件对话。
    /// </summary>
    public void send_event_string()
    {
        // Any now_event other than event_spider reads power_broke_out_text.
        TextAsset event_text = now_event == "event_spider" ? event_spider_text : power_broke_out_text;
        text_talk.continue_talk(new List<string>(event_text.text.Split('\n')), stringlist_index);
    }
}
