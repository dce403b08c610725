/*
 * Runs one room scene. Awake refreshes the tilemaps, reads the player's map cell and the active
 * scene name, applies challenge-room enemy boosts, finds the four door objects by name and picks
 * the chest sprite. Start sets the camera size, music, first_player setup and dialogue, and shop
 * goods. It then swaps each door with no neighbouring room for a wall and places the player at the
 * door matching their entry side. Each frame, Update checks whether the room is cleared and
 * redraws the doors as closed or open from select_map's enemy state. Almost every branch keys off
 * substrings of the scene name held in room_name.
 */
using UnityEngine;
using System.Collections;
using System;
using gameobjects;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine.UI;

public class map_manager : MonoBehaviour
{
    /// <summary>
    /// Shown only when the current map cell's room name contains "boss" and that cell has no
    /// enemies left; hidden in every other room that runs door_destory_display.
    /// </summary>
    [Header("房间基础")]
    public GameObject iron_door;//地牢专用门

    //房间活跃区域
    public float room_active_width;
    /// <summary>
    /// These two sizes and room_centre_posion are read in this class only by OnDrawGizmos, which
    /// draws them as a box in the editor.
    /// </summary>
    public float room_active_high;
    public Vector2 room_centre_posion;//房间中心点

    /// <summary>
    /// Found by name in Awake and left null in the 测试场 scene. They are also set to null once
    /// first_player_start walls them off. After Destroy, Unity's overloaded == null also reports
    /// them as null, so every access below is guarded by a null check.
    /// </summary>
    private GameObject left_door;
    private GameObject right_door;
    private GameObject up_door;
    private GameObject down_door;

    /// <summary>
    /// Each is filled only just before the wall prefab is spawned at that door's spot, so it holds
    /// a position only for doors that were walled.
    /// </summary>
    private Vector3 left_door_position;
    private Vector3 right_door_position;
    private Vector3 up_door_position;
    private Vector3 down_door_position;

    //该地图的小地图
    public List<rooms> realmap;

    //传送门运转数据
    [HideInInspector]
    public Vector2Int now_position;//现在在地图的那个房间
    /// <summary>
    /// Set in set_playerposition from the player's collider child; it decides which door's teleport
    /// point the player is moved to.
    /// </summary>
    private player_coll.from from_room;
    /// <summary>
    /// Assigned in Start before door_destory_display reads map_rooms through it, so it is still
    /// null during Awake.
    /// </summary>
    private select_map selectmap_script;

    [Header("宝箱房设置")]
    public Sprite[] caoyuanchest_sprites;
    /// <summary>
    /// Awake uses index 0 when the level still allows a chest drop and index 1 otherwise.
    /// shenshe_chest_animator also reads shenshechest_sprites[1..4], so that array needs at least
    /// five entries.
    /// </summary>
    public Sprite[] huangyechest_sprites;
    public Sprite[] duanjianshanzhuangchest_sprites;
    public Sprite[] huoshanchest_sprites;
    public Sprite[] senlinchest_sprites;
    public Sprite[] bingchuanchest_sprites;
    public Sprite[] shenshechest_sprites;

    /// <summary>
    /// enemy_clear treats the room as cleared when this is zero or below. If the inspector value is
    /// 0 and nothing raises it, the clear logic fires on the first Update.
    /// </summary>
    public int enemy_num;
    /// <summary>
    /// The active scene name, set once in Awake; the theme, door, chest, camera and dialogue
    /// choices all test this string.
    /// </summary>
    private string room_name;

    [Header("挑战房设置")]
    public GameObject reward_point;
    /// <summary>
    /// Spawned by creat_challenge_tips beside the door that leads to an adjacent challenge room.
    /// </summary>
    public GameObject talk_boards_perfab;

    /// <summary>
    /// room_haveenemy is re-read every frame rather than cached, so the door sprites follow
    /// whatever select_map reports for now_position as soon as it changes. The else-if chains are
    /// tested in order. A scene name holding two theme substrings takes the first matching branch.
    /// For example, "dead_flower_sea" is matched in the grass-style group before the later groups
    /// are tried.
    /// </summary>
    private void Update()
    {
        enemy_clear();
        // Home, 通关房 and iron_room keep their doors as placed in the scene.
        if (room_name == "Home" || room_name == "通关房" || room_name == "iron_room")
        { }
        else
        {
            // Enemies still in this cell: draw every remaining door in its closed look.
            if (rooms.room_haveenemy(select_map.instance.map_rooms, now_position))
            {
                // In this group the door sprite is restored to this_sprite and each of the door's
                // two wall pieces gets its closed sprite. caoyuan_door_walls and
                // caoyuan_close_door_sprites therefore need at least two entries on every door
                // here.
                if (room_name.Contains("caoyuan") || room_name.Contains("yangyun") || room_name.Contains("jingjishizhe")|| room_name.Contains("dead_flower_sea"))
                {
                    if (left_door != null)
                    {
                        left_door.GetComponent<SpriteRenderer>().sprite = left_door.GetComponent<door>().this_sprite;
                        for (int i = 0; i < 2; i++)
                        {
                            left_door.GetComponent<door>().caoyuan_door_walls[i].GetComponent<SpriteRenderer>().sprite = left_door.GetComponent<door>().caoyuan_close_door_sprites[i];
                        }
                    }
                    if (up_door != null)
                    {
                        up_door.GetComponent<SpriteRenderer>().sprite = up_door.GetComponent<door>().this_sprite;
                        for (int i = 0; i < 2; i++)
                        {
                            up_door.GetComponent<door>().caoyuan_door_walls[i].GetComponent<SpriteRenderer>().sprite = up_door.GetComponent<door>().caoyuan_close_door_sprites[i];
                        }
                    }
                    if (right_door != null)
                    {
                        right_door.GetComponent<SpriteRenderer>().sprite = right_door.GetComponent<door>().this_sprite;
                        for (int i = 0; i < 2; i++)
                        {
                            right_door.GetComponent<door>().caoyuan_door_walls[i].GetComponent<SpriteRenderer>().sprite = right_door.GetComponent<door>().caoyuan_close_door_sprites[i];
                        }
                    }
                    if (down_door != null)
                    {
                        down_door.GetComponent<SpriteRenderer>().sprite = down_door.GetComponent<door>().this_sprite;
                        for (int i = 0; i < 2; i++)
                        {
                            down_door.GetComponent<door>().caoyuan_door_walls[i].GetComponent<SpriteRenderer>().sprite = down_door.GetComponent<door>().caoyuan_close_door_sprites[i];
                        }
                    }
                }
                else if (room_name.Contains("wannianshuyao") || room_name.Contains("yezhuwang") || room_name.Contains("huodou") || room_name.Contains("huoshan")
                    || room_name.Contains("bingchuan") || room_name.Contains("duanjianshanzhuang") || room_name.Contains("nightmare_tomb") || room_name.Contains("huangye") || room_name.Contains("shenshe")
                    || room_name.Contains("power_broke_out"))
                {
                    // Closed look for this group is the door's own sprite at full opacity; the
                    // open branch below only makes it transparent, so the sprite itself never
                    // changes.
                    if (left_door != null)
                    {
                        left_door.GetComponent<SpriteRenderer>().sprite = left_door.GetComponent<door>().this_sprite;
                        left_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    }
                    if (up_door != null)
                    {
                        up_door.GetComponent<SpriteRenderer>().sprite = up_door.GetComponent<door>().this_sprite;
                        up_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    }
                    if (right_door != null)
                    {
                        right_door.GetComponent<SpriteRenderer>().sprite = right_door.GetComponent<door>().this_sprite;
                        right_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    }
                    if (down_door != null)
                    {
                        down_door.GetComponent<SpriteRenderer>().sprite = down_door.GetComponent<door>().this_sprite;
                        down_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    }
                }
                else if (room_name.Contains("senlin"))
                {
                    // Closed look matches the previous group; only the open look differs for
                    // senlin, where side doors and top/bottom doors are treated differently.
                    if (left_door != null)
                    {
                        left_door.GetComponent<SpriteRenderer>().sprite = left_door.GetComponent<door>().this_sprite;
                        left_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    }
                    if (up_door != null)
                    {
                        up_door.GetComponent<SpriteRenderer>().sprite = up_door.GetComponent<door>().this_sprite;
                        up_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    }
                    if (right_door != null)
                    {
                        right_door.GetComponent<SpriteRenderer>().sprite = right_door.GetComponent<door>().this_sprite;
                        right_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    }
                    if (down_door != null)
                    {
                        down_door.GetComponent<SpriteRenderer>().sprite = down_door.GetComponent<door>().this_sprite;
                        down_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    }
                }
                else if (room_name.Contains("bailangwang"))
                {
                    // bailangwang works in reverse. Doors are fully transparent while enemies
                    // remain and turn opaque once the cell is clear. Only the renderer colour is
                    // touched, so these doors need no door component here. This matters because
                    // door_destory_display may have removed it.
                    if (left_door != null)
                    {
                        left_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                    }
                    if (up_door != null)
                    {
                        up_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                    }
                    if (right_door != null)
                    {
                        right_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                    }
                    if (down_door != null)
                    {
                        down_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                    }
                }
                else
                {
                    // Rooms matching no theme use the two-entry default_door_close_open array:
                    // index 1 is the closed sprite and index 0 the open one.
                    if (left_door != null)
                    {
                        left_door.GetComponent<SpriteRenderer>().sprite = left_door.GetComponent<door>().default_door_close_open[1];
                    }
                    if (up_door != null)
                    {
                        up_door.GetComponent<SpriteRenderer>().sprite = up_door.GetComponent<door>().default_door_close_open[1];
                    }
                    if (right_door != null)
                    {
                        right_door.GetComponent<SpriteRenderer>().sprite = right_door.GetComponent<door>().default_door_close_open[1];
                    }
                    if (down_door != null)
                    {
                        down_door.GetComponent<SpriteRenderer>().sprite = down_door.GetComponent<door>().default_door_close_open[1];
                    }
                }
            }
            else if (!rooms.room_haveenemy(select_map.instance.map_rooms, now_position))
            {
                // Open look: the door's own sprite is cleared to null so only its two wall pieces,
                // now showing their open sprites, remain visible.
                if (room_name.Contains("caoyuan") || room_name.Contains("yangyun") || room_name.Contains("jingjishizhe")|| room_name.Contains("dead_flower_sea"))
                {
                    if (left_door != null)
                    {
                        left_door.GetComponent<SpriteRenderer>().sprite = null;
                        for (int i = 0; i < 2; i++)
                        {
                            left_door.GetComponent<door>().caoyuan_door_walls[i].GetComponent<SpriteRenderer>().sprite = left_door.GetComponent<door>().caoyuan_open_door_sprites[i];
                        }
                    }
                    if (up_door != null)
                    {
                        up_door.GetComponent<SpriteRenderer>().sprite = null;
                        for (int i = 0; i < 2; i++)
                        {
                            up_door.GetComponent<door>().caoyuan_door_walls[i].GetComponent<SpriteRenderer>().sprite = up_door.GetComponent<door>().caoyuan_open_door_sprites[i];
                        }
                    }
                    if (right_door != null)
                    {
                        right_door.GetComponent<SpriteRenderer>().sprite = null;
                        for (int i = 0; i < 2; i++)
                        {
                            right_door.GetComponent<door>().caoyuan_door_walls[i].GetComponent<SpriteRenderer>().sprite = right_door.GetComponent<door>().caoyuan_open_door_sprites[i];
                        }
                    }
                    if (down_door != null)
                    {
                        down_door.GetComponent<SpriteRenderer>().sprite = null;
                        for (int i = 0; i < 2; i++)
                        {
                            down_door.GetComponent<door>().caoyuan_door_walls[i].GetComponent<SpriteRenderer>().sprite = down_door.GetComponent<door>().caoyuan_open_door_sprites[i];
                        }
                    }
                }
                else if (room_name.Contains("wannianshuyao") || room_name.Contains("yezhuwang") || room_name.Contains("huodou") || room_name.Contains("huoshan")
                   || room_name.Contains("bingchuan") || room_name.Contains("duanjianshanzhuang") || room_name.Contains("nightmare_tomb") || room_name.Contains("huangye") || room_name.Contains("shenshe")
                   || room_name.Contains("power_broke_out"))
                {
                    // Open look for this group keeps the sprite but sets alpha to 0, which the
                    // closed branch reverses by restoring alpha 1.
                    if (left_door != null)
                    {
                        left_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                    }
                    if (up_door != null)
                    {
                        up_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                    }
                    if (right_door != null)
                    {
                        right_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                    }
                    if (down_door != null)
                    {
                        down_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                    }
                }
                else if (room_name.Contains("senlin"))
                {
                    // senlin opens asymmetrically. Left and right doors switch to
                    // senlin_left_right_door_sprite and stay visible. Up and down doors keep
                    // this_sprite but go transparent.
                    if (left_door != null)
                    {
                        left_door.GetComponent<SpriteRenderer>().sprite = left_door.GetComponent<door>().senlin_left_right_door_sprite;
                        left_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    }
                    if (up_door != null)
                    {
                        up_door.GetComponent<SpriteRenderer>().sprite = up_door.GetComponent<door>().this_sprite;
                        up_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                    }
                    if (right_door != null)
                    {
                        right_door.GetComponent<SpriteRenderer>().sprite = right_door.GetComponent<door>().senlin_left_right_door_sprite;
                        right_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    }
                    if (down_door != null)
                    {
                        down_door.GetComponent<SpriteRenderer>().sprite = down_door.GetComponent<door>().this_sprite;
                        down_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                    }
                }
                else if (room_name.Contains("bailangwang"))
                {
                    // Cleared bailangwang room: doors become visible again.
                    if (left_door != null)
                    {
                        left_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    }
                    if (up_door != null)
                    {
                        up_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    }
                    if (right_door != null)
                    {
                        right_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    }
                    if (down_door != null)
                    {
                        down_door.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    }
                }
                else
                {
                    // Index 0 of default_door_close_open is the open sprite.
                    if (left_door != null)
                    {
                        left_door.GetComponent<SpriteRenderer>().sprite = left_door.GetComponent<door>().default_door_close_open[0];
                    }
                    if (up_door != null)
                    {
                        up_door.GetComponent<SpriteRenderer>().sprite = up_door.GetComponent<door>().default_door_close_open[0];
                    }
                    if (right_door != null)
                    {
                        right_door.GetComponent<SpriteRenderer>().sprite = right_door.GetComponent<door>().default_door_close_open[0];
                    }
                    if (down_door != null)
                    {
                        down_door.GetComponent<SpriteRenderer>().sprite = down_door.GetComponent<door>().default_door_close_open[0];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs before Start. It fills now_position, room_name and the door fields that Start and
    /// Update depend on. creat_challenge_tips runs last because it needs both now_position and
    /// room_name. door_destory_display is left to Start, since selectmap_script is not yet assigned
    /// here.
    /// </summary>
    private void Awake()
    {
        update_map_tilemap();

        // Requires a scene object named "player" carrying player_s; its map cell is copied, so
        // later changes to the player's cell are not reflected here.
        now_position = GameObject.Find("player").GetComponent<player_s>().now_position;//传送门定位
        room_name = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        // Puts the map grid and its children on the "map" layer right after the tilemaps were
        // refreshed.
        change_map_grid_layout();//地图的颜色
        //对于挑战场景的处理
        if (room_name.Contains("challenge"))
        {
            // Boosts are added to each tagged enemy's this_enemyzengyi once per scene load. In
            // dead_flower_sea, an attackspeed of 0 becomes 0.3. In nightmare_tomb, it becomes 0.1
            // and movespeed rises by 0.2. Every object tagged "enemy" must carry an enemy
            // component.
            GameObject[] enemys = GameObject.FindGameObjectsWithTag("enemy");
            if (room_name.Contains("dead_flower_sea"))
            {
                foreach (GameObject item in enemys)
                {
                    item.GetComponent<enemy>().this_enemyzengyi.attackspeed += 0.3f;
                }
            }
            else if (room_name.Contains("nightmare_tomb"))
            {
                foreach (GameObject item in enemys)
                {
                    item.GetComponent<enemy>().this_enemyzengyi.attackspeed += 0.1f;
                    item.GetComponent<enemy>().this_enemyzengyi.movespeed += 0.2f;
                }
            }
        }
        // In the 测试场 scene the door fields stay null, so Update, door_destory_display and the
        // challenge tips all leave doors alone.
        if (room_name != "测试场")
        {
            //门定位
            left_door = GameObject.Find("左门");
            right_door = GameObject.Find("右门");
            up_door = GameObject.Find("上门");
            down_door = GameObject.Find("下门");
        }
        //宝箱房
        if (room_name.Contains("chest"))
        {
            // Index 0 is used when the level still allows a chest drop, index 1 otherwise; the
            // chest object is looked up by name each time a theme matches.
            int sprite_index = 0;
            if (player_s.instance.can_get_chest_fall)//关卡是否有宝箱掉落
            {
                sprite_index = 0;
            }
            else
            {
                sprite_index = 1;
            }
            // Themes are tested in this order, so a name holding two theme substrings uses the
            // first; a chest scene matching none keeps the sprite it was placed with.
            if (room_name.Contains("senlin"))
            {
                GameObject.Find("宝箱").GetComponent<SpriteRenderer>().sprite = senlinchest_sprites[sprite_index];
            }
            else if (room_name.Contains("duanjianshanzhuang"))
            {
                GameObject.Find("宝箱").GetComponent<SpriteRenderer>().sprite = duanjianshanzhuangchest_sprites[sprite_index];
            }
            else if (room_name.Contains("bingchuan"))
            {
                GameObject.Find("宝箱").GetComponent<SpriteRenderer>().sprite = bingchuanchest_sprites[sprite_index];
            }
            else if (room_name.Contains("huangye"))
            {
                GameObject.Find("宝箱").GetComponent<SpriteRenderer>().sprite = huangyechest_sprites[sprite_index];
            }
            else if (room_name.Contains("shenshe"))
            {
                GameObject.Find("宝箱").GetComponent<SpriteRenderer>().sprite = shenshechest_sprites[sprite_index];
            }
            else if (room_name.Contains("huoshan"))
            {
                GameObject.Find("宝箱").GetComponent<SpriteRenderer>().sprite = huoshanchest_sprites[sprite_index];
            }
            else if (room_name.Contains("caoyuan"))
            {
                GameObject.Find("宝箱").GetComponent<SpriteRenderer>().sprite = caoyuanchest_sprites[sprite_index];
            }
        }
        // Looks at the current map to see whether a challenge room is directly adjacent, and if so
        // places a warning board at that door.
        creat_challenge_tips();
    }

    /// <summary>
    /// Coroutine that must be started with StartCoroutine. It waits 0.2 s before each frame and
    /// steps through shenshechest_sprites indices 4, 3, 2, 1. That takes 0.8 s in total and ends on
    /// index 1.
    /// </summary>
    public IEnumerator shenshe_chest_animator()
    {
        for (int i = 4; i >= 1; i--)
        {
            yield return new WaitForSeconds(0.2f);
            GameObject.Find("宝箱").GetComponent<SpriteRenderer>().sprite = shenshechest_sprites[i];
        }
    }

    //更新每一张地图的颜色
    private void update_map_tilemap()
    {
        // "Grid" is checked after "Grid (1)", so when both exist "Grid" wins.
        GameObject map_grid = null;
        if (GameObject.Find("Grid (1)"))
        {
            map_grid = GameObject.Find("Grid (1)");
        }
        if (GameObject.Find("Grid"))
        {
            map_grid = GameObject.Find("Grid");
        }
        if (map_grid != null)
        {
            UnityEngine.Tilemaps.Tilemap[] maps = map_grid.GetComponentsInChildren<UnityEngine.Tilemaps.Tilemap>();
            foreach (var item in maps)
            {
                // Each tilemap is refreshed, then deactivated and reactivated, which runs the
                // disable and enable callbacks of its components after the refresh.
                item.RefreshAllTiles();
                item.gameObject.SetActive(false);
                item.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Called once from Start, after first_player_start and after selectmap_script is set. For each
    /// side it checks the neighbouring cell. For now_position (2,3), left checks (1,3), right
    /// (3,3), down (2,2) and up (2,4). Where no room exists, the door is replaced by its Wall
    /// prefab at the same position. bailangwang scenes handle this differently, as noted on the
    /// left-door branch.
    /// </summary>
    private void door_destory_display()
    {
        if (room_name != "iron_room" && room_name != "测试场")
        {
            realmap = selectmap_script.map_rooms;
            // iron_room is already excluded by the outer check, so only Home and 通关房 are skipped
            // here.
            if (room_name == "Home" || room_name == "通关房" || room_name == "iron_room")
            {
            }
            else
            {
                // find_room must return a room for now_position, since .name is read without a
                // null check.
                if (rooms.find_room(realmap, now_position).name.Contains("boss") && !rooms.room_haveenemy(realmap, now_position))
                {
                    if (iron_door != null)
                    {
                        iron_door.SetActive(true);
                    }
                }
                else
                {
                    if (iron_door != null)
                    {
                        iron_door.SetActive(false);
                    }
                }
                if (!rooms.exist_room(realmap, new Vector2Int(now_position.x - 1, now_position.y)))
                {
                    if (left_door != null)
                    {
                        if (room_name.Contains("bailangwang"))
                        {
                            // Only the door component is removed, so the GameObject and left_door
                            // remain. Update still recolours its SpriteRenderer, which is why the
                            // bailangwang branches there never call GetComponent<door>().
                            Destroy(left_door.GetComponent<door>());
                        }
                        else
                        {
                            left_door_position = left_door.transform.position;
                            Instantiate(left_door.GetComponent<door>().Wall, left_door_position, Quaternion.identity);
                            Destroy(left_door);
                        }
                    }
                }
                if (!rooms.exist_room(realmap, new Vector2Int(now_position.x + 1, now_position.y)))
                {
                    if (right_door != null)
                    {
                        if (room_name.Contains("bailangwang"))
                        {
                            Destroy(right_door.GetComponent<door>());
                        }
                        else
                        {
                            right_door_position = right_door.transform.position;
                            Instantiate(right_door.GetComponent<door>().Wall, right_door_position, Quaternion.identity);
                            Destroy(right_door);
                        }
                    }
                }
                if (!rooms.exist_room(realmap, new Vector2Int(now_position.x, now_position.y - 1)))
                {
                    if (down_door != null)
                    {
                        if (room_name.Contains("bailangwang"))
                        {
                            // For bailangwang, the down and up doors are destroyed outright and
                            // get no wall, unlike the left and right doors, which only lose their
                            // component.
                            Destroy(down_door);
                        }
                        else
                        {
                            down_door_position = down_door.transform.position;
                            if (room_name.Contains("shenshe"))
                            {
                                GameObject wall = Instantiate(down_door.GetComponent<door>().Wall, down_door_position, Quaternion.identity);
                            }
                            else
                            {
                                Instantiate(down_door.GetComponent<door>().Wall, down_door_position, Quaternion.identity);
                            }
                            Destroy(down_door);
                        }
                    }
                }
                if (!rooms.exist_room(realmap, new Vector2Int(now_position.x, now_position.y + 1)))
                {
                    if (up_door != null)
                    {
                        if (room_name.Contains("bailangwang"))
                        {
                            Destroy(up_door);
                        }
                        else
                        {
                            up_door_position = up_door.transform.position;
                            Instantiate(up_door.GetComponent<door>().Wall, up_door_position, Quaternion.identity);
                            Destroy(up_door);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Acts only in the first_player game mode. It runs before door_destory_display, and every door
    /// it walls is set to null so the later pass skips it. Each door it touches must still exist,
    /// because these accesses are unguarded.
    /// </summary>
    private void first_player_start()
    {
        if (datatransf_script.instance.game_mode == game_modes.first_player)
        {
            if (room_name != "first_player_caoyuan")
            {
                GameObject.Find("player").transform.position = new Vector2((GameObject.Find("左门_传送点").transform.position.x), GameObject.Find("左门_传送点").transform.position.y);
            }
            if (room_name == "first_player_deskill_select_caoyuan")
            {
                skill s_skill = skill.instance;
                // The level counter is set to 1 before the selection panel opens, so the panel
                // works from level 1 in this scene.
                s_skill.thisplayer_s.now_guanqia = 1;
                s_skill.select_deskill_plane_display();
            }
            // In the tutorial the left door is always walled off. The boss room also walls off the
            // right door, and these scenes do not check for neighbouring rooms. A walled door's
            // field is cleared, so door_destory_display does not wall it a second time.
            if (room_name == "first_player_boss_caoyuan")
            {
                left_door_position = left_door.transform.position;
                Instantiate(left_door.GetComponent<door>().Wall, left_door_position, Quaternion.identity);
                Destroy(left_door);
                left_door = null;
                right_door_position = right_door.transform.position;
                Instantiate(right_door.GetComponent<door>().Wall, right_door_position, Quaternion.identity);
                Destroy(right_door);
                right_door = null;
            }
            else
            {
                left_door_position = left_door.transform.position;
                Instantiate(left_door.GetComponent<door>().Wall, left_door_position, Quaternion.identity);
                Destroy(left_door);
                left_door = null;
            }
            if (room_name == "first_player_iron_caoyuan")
            {
                // Reaching the first_player_iron_caoyuan scene grants one accessorys[3], one
                // makings[5] and 200 money. Each item is both added to the bag list and has its
                // num raised.
                player_s.instance.real_bag.bag_item.Add(player_s.instance.accessorys[3]);
                player_s.instance.accessorys[3].num++;
                player_s.instance.money += 200;
                player_s.instance.real_bag.bag_item.Add(player_s.instance.makings[5]);
                player_s.instance.makings[5].num++;
            }
        }
    }

    /// <summary>
    /// The order matters. boss_camera_size and the music lookup need room_name from Awake.
    /// selectmap_script must be set before door_destory_display. first_player_start must walls its
    /// doors before door_destory_display checks them. set_playerposition runs last, after the doors
    /// are final.
    /// </summary>
    void Start()
    {
        boss_camera_size();
        select_map.instance.send_enemy_num();
        selectmap_script = select_map.instance;
        // Needs an object tagged "data_transf" with a player_music component; the track choice is
        // passed the scene name.
        GameObject.FindGameObjectWithTag("data_transf").GetComponent<player_music>().music_room_detection(room_name);
        gameobjects.fall_gameobject_info.set_room_fall_gameobject_info();
        first_player_start();
        talk_about_first_player();
        player_s.instance.UI_map();
        // Shop rooms get now_guanqia*5 plus Random.Range(0, 6), which yields 0 to 5, times
        // (now_guanqia - 1). For example, level 3 gives 15 + r*2, from 15 to 25. Level 1 always
        // gives exactly 5.
        if (GameObject.Find("奸商"))
        {
            //增加预置物种类
            player_s.instance.display_goods();
            //初始化增加的种类
            player_s.instance.update_goods_num = player_s.instance.now_guanqia * 5 + UnityEngine.Random.Range(0, 6) * (player_s.instance.now_guanqia - 1);
            player_s.instance.display_update_goods_num_ui();
        }
        door_destory_display();
        set_playerposition();
    }

    //玩家传送门定位
    public void set_playerposition()
    {
        // Places the player on entering the room. Home, 通关房 and iron_room use the origin. Other
        // rooms use the teleport point of the side given by from_room. wannianshuyao uses a fixed
        // point when entering from up. An unrecognised from value falls back to the origin.
        if (room_name != "测试场")
        {
            if (room_name == "Home" || room_name == "通关房" || room_name == "iron_room")
            {
                GameObject.Find("player").transform.position = new Vector2(0, 0);
            }
            else
            {
                from_room = GameObject.Find("player").GetComponentInChildren<player_coll>().get_from_room();
                if (from_room == player_coll.from.down)
                {
                    GameObject.Find("player").transform.position = new Vector2((GameObject.Find("下门_传送点").transform.position.x), GameObject.Find("下门_传送点").transform.position.y);
                }
                else if (from_room == player_coll.from.up)
                {
                    if (room_name.Contains("wannianshuyao"))
                    {
                        GameObject.Find("player").transform.position = new Vector2(-1.5f, -13);
                    }
                    else
                    {
                        GameObject.Find("player").transform.position = new Vector2((GameObject.Find("上门_传送点").transform.position.x), GameObject.Find("上门_传送点").transform.position.y);
                    }
                }
                else if (from_room == player_coll.from.left)
                {
                    GameObject.Find("player").transform.position = new Vector2((GameObject.Find("左门_传送点").transform.position.x), GameObject.Find("左门_传送点").transform.position.y);
                }
                else if (from_room == player_coll.from.right)
                {
                    GameObject.Find("player").transform.position = new Vector2((GameObject.Find("右门_传送点").transform.position.x), GameObject.Find("右门_传送点").transform.position.y);
                }
                else
                {
                    GameObject.Find("player").transform.position = new Vector2(0, 0);
                }
                // Map cell (0,0) always puts the player at the origin, overriding whichever door
                // point was chosen above.
                if (now_position == new Vector2Int(0, 0))
                {
                    GameObject.Find("player").transform.position = new Vector2(0, 0); ;
                }
            }
        }
    }

    //修改地图可见颜色
    public static void change_map_grid_layout()
    {
        // Static, so it can run without an instance. It uses the same lookup as
        // update_map_tilemap, where "Grid" beats "Grid (1)". It moves the grid and each of its
        // direct children onto the "map" layer. Deeper descendants and the child named 地板 keep
        // their own layers.
        GameObject map_grid = null;
        if (GameObject.Find("Grid (1)"))
        {
            map_grid = GameObject.Find("Grid (1)");
        }
        if (GameObject.Find("Grid"))
        {
            map_grid = GameObject.Find("Grid");
        }
        if (map_grid != null)
        {
            //计算排除的名称
            map_grid.layer = LayerMask.NameToLayer("map");
            for (int i = 0; i < map_grid.transform.childCount; i++)
            {
                if (map_grid.transform.GetChild(i).name != "地板")
                {
                    map_grid.transform.GetChild(i).transform.gameObject.layer = LayerMask.NameToLayer("map");
                }
            }
        }
    }
    //首领镜头调整
    private void boss_camera_size()
    {
        // Boss rooms set a fixed orthographic size: 21 for wannianshuyao, 15 for renoushu, 11
        // otherwise. Other rooms keep the camera's current size. Either way, the size is then
        // scaled by 1 + camera_size. For example, a boss room with camera_size 0.2 gives 11 * 1.2
        // = 13.2.
        if (room_name.Contains("boss"))
        {
            if (room_name.Contains("wannianshuyao"))
            {
                Camera.main.orthographicSize = 21;
            }
            else if (room_name.Contains("renoushu"))
            {
                Camera.main.orthographicSize = 15;
            }
            else
            {
                Camera.main.orthographicSize = 11;
            }
        }
        //镜头大小修正
        Camera.main.orthographicSize *= 1 + player_s.instance.this_zengyi.camera_size;
    }

    /// <summary>
    /// Builds dialogue only for the listed first_player scenes. Entries alternate speaker then
    /// line, and each script ends with an "end","end" pair. Any other scene leaves the list empty,
    /// so continue_talk is not called.
    /// </summary>
    private void talk_about_first_player()
    {
        List<string> talk_wds = new List<string>();
        switch (room_name)
        {
            case "first_player_caoyuan":
                {
                    talk_wds.Clear();
                    talk_wds.Add("player");
                    talk_wds.Add("居然派我来调查这个事件，要不是没了口粮，我才不会来呢(*￣︿￣)");
                    talk_wds.Add("提示");
                    talk_wds.Add("点击屏幕两边区域即可操控虚拟摇杆");
                    talk_wds.Add("end");
                    talk_wds.Add("end");
                    break;
                }
            case "first_player_deskill_select_caoyuan":
                {
                    talk_wds.Clear();
                    talk_wds.Add("player");
                    talk_wds.Add("可以选择天赋了，听说以后只要击败妖力强大的妖物这具躯体就会吸收妖力来强化能力。");
                    talk_wds.Add("提示");
                    talk_wds.Add("在这里选择你想要的天赋吧，在通常关卡中每次战胜boss都可以在一层的天赋里升级天赋");
                    talk_wds.Add("player");
                    talk_wds.Add("另外这里还有部分妖物的残骸，拾取有用的东西吧");
                    talk_wds.Add("end");
                    talk_wds.Add("end");
                    break;
                }
            case "first_player_boss_caoyuan":
                {
                    talk_wds.Clear();
                    talk_wds.Add("player");
                    talk_wds.Add("这就是引起离火闪动的源头祸斗吗，看来刚刚与其他强大的妖物战斗过，伤得不轻呢");
                    talk_wds.Add("提示");
                    talk_wds.Add("这是一只弱化的祸斗，利用手中的武器战胜它吧");
                    talk_wds.Add("end");
                    talk_wds.Add("end");
                    break;
                }
            case "first_player_iron_caoyuan":
                {
                    talk_wds.Clear();
                    talk_wds.Add("player");
                    talk_wds.Add("这里正好有个铁匠，刚刚拾取的就是制作玄重机配件的材料");
                    talk_wds.Add("player");
                    talk_wds.Add("顺便去合成玄重机来升级武器吧");
                    talk_wds.Add("end");
                    talk_wds.Add("end");
                    break;
                }
            case "first_player_shop_caoyuan":
                {
                    talk_wds.Clear();
                    talk_wds.Add("player");
                    // The stored player name is loaded from global data each time this scene
                    // starts and spliced into the line.
                    talk_wds.Add("这里有" + global_data.load_global_data().player_name + "事先准备好的灵魂方便你与六道奸商交易，快去试试购买物品吧");
                    talk_wds.Add("player");
                    talk_wds.Add("还有一个可以恢复生命的法宝，顺便一起拾取吧");
                    talk_wds.Add("end");
                    talk_wds.Add("end");
                    break;
                }
            case "first_player_attack1_caoyuan":
                {
                    talk_wds.Clear();
                    talk_wds.Add("player");
                    talk_wds.Add("前方居然有两个恼人的妖物，击败它们吧");
                    talk_wds.Add("end");
                    talk_wds.Add("end");
                    break;
                }
        }
        if (talk_wds.Count > 0)
        {
            text_talk.continue_talk(talk_wds, 1);
        }
    }

    /// <summary>
    /// Called every frame from Update. While the count is at or below zero and this room is the
    /// player's current cell, it calls haveenemy and get_challenge_reward each frame. The reward
    /// side is kept to one drop by the is_get_challenge_reward flag on select_map.
    /// </summary>
    private void enemy_clear()
    {
        if (enemy_num <= 0 && now_position == player_s.instance.now_position)
        {
            select_map.instance.haveenemy();
            get_challenge_reward();
        }
    }

    //处理挑战奖励
    private void get_challenge_reward()
    {
        //当处于挑战房，并获得奖励后不会进入
        if (room_name.Contains("challenge") && !select_map.instance.is_get_challenge_reward)
        {
            //define
            List<int> de_item = new List<int>() { 17 };
            // Each list holds one prefab index, so the inner Random.Range(0, Count) is always 0.
            // The outer Random.Range(0, 2) gives 0 or 1 with equal chance. That yields
            // de_props_perfab[17] or props_perfab[3], spawned at reward_point.
            List<int> normal_item = new List<int>() { 3 };
            //获得奖励
            int p = UnityEngine.Random.Range(0, 2);
            switch (p)
            {
                case 0:
                    {
                        p = UnityEngine.Random.Range(0, de_item.Count);
                        p = de_item[p];
                        Instantiate(player_s.instance.de_props_perfab[p], reward_point.transform.position, Quaternion.identity);
                        break;
                    }
                case 1:
                    {
                        p = UnityEngine.Random.Range(0, normal_item.Count);
                        p = normal_item[p];
                        Instantiate(player_s.instance.props_perfab[p], reward_point.transform.position, Quaternion.identity);
                        break;
                    }
            }
            // Setting the flag on the shared select_map keeps later frames, in which enemy_clear
            // still fires, from spawning another reward.
            select_map.instance.is_get_challenge_reward = true;
            // The on-screen notice uses the gold rank colour, split into its r, g and b channels.
            Color tips_color = rank_color.get_rank_color(ranks.gold);
            datatransf_script.global_tips_display("奖励已生成在房间中央", tips_color.r, tips_color.g, tips_color.b);
        }
    }

    /// <summary>
    /// Spawns a warning board only when the map's challenge room is orthogonally adjacent, one cell
    /// away on a single axis. From (2,3), a challenge room at (3,3) uses the right door point. At
    /// (1,3) it uses the left, and at (2,2) the down point. Any other adjacent case, meaning (2,4),
    /// falls to the up point. Only dead_flower_sea and nightmare_tomb get custom text; other
    /// challenge rooms keep the prefab's tips_text.
    /// </summary>
    private void creat_challenge_tips()
    {
        if (room_name == "iron_room" || room_name == "测试场")
        { }
        else
        {
            // The map is read through the object named "selectmap" rather than
            // select_map.instance, so that object must exist in the scene.
            gameobjects.rooms challengeroom = gameobjects.rooms.find_challengeroom(GameObject.Find("selectmap").GetComponent<select_map>().map_rooms);
            if (challengeroom == null)
            { }
            else if ((Mathf.Abs(challengeroom.position.x - now_position.x) == 1 && Mathf.Abs(challengeroom.position.y - now_position.y) == 0) || (Mathf.Abs(challengeroom.position.y - now_position.y) == 1 && Mathf.Abs(challengeroom.position.x - now_position.x) == 0))
            {
                Vector2 instantiate_position = Vector2.zero;
                if (challengeroom.position.x - now_position.x == 1)
                {
                    instantiate_position = GameObject.Find("右门_传送点").transform.position;
                }
                else if (challengeroom.position.x - now_position.x == -1)
                {
                    instantiate_position = GameObject.Find("左门_传送点").transform.position;
                }
                else if (challengeroom.position.y - now_position.y == -1)
                {
                    instantiate_position = GameObject.Find("下门_传送点").transform.position;
                }
                else
                {
                    instantiate_position = GameObject.Find("上门_传送点").transform.position;
                }
                GameObject go = Instantiate(talk_boards_perfab, instantiate_position, Quaternion.identity);
                string challenge_room_name = challengeroom.name;
                if(challenge_room_name.Contains("dead_flower_sea"))
                {
                    go.GetComponent<talk_boards>().tips_text = "\"前面是一片活着的花海，进去的人没有再出来过的......\"";
                }
                else if(challenge_room_name.Contains("nightmare_tomb"))
                {
                    go.GetComponent<talk_boards>().tips_text = "\"此处为养尸禁地，非请勿入，生死自负。\"";
                }
            }
        }
    }

    /// <summary>
    /// Editor-only gizmo showing the room's active area as a black wire box centred on
    /// room_centre_posion.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.black;
        Gizmos.DrawWireCube(room_centre_posion, new Vector3(room_active_width, room_active_high, 0));
    }
}
