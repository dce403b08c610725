/*
 * Turns a door trigger into a room or stage transition once the player has stood in it for a
 * while. While the current room has no enemies, entering starts the door animation and staying
 * sets a flag that FixedUpdate counts. After 75 fixed steps, player_transform_room moves the
 * player on: iron doors advance the stage counter on player_s and choose the win, pass or
 * next-stage sequence, and pass doors start the start sequence. Leaving the trigger stops the
 * count and resets the animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class door : MonoBehaviour
{
    private void Awake()
    {
        this_sprite = GetComponent<SpriteRenderer>().sprite;
        // The door animation stays frozen until the player enters the trigger.
        if (GetComponent<Animator>() != null) GetComponent<Animator>().speed = 0;
        GetComponent<BoxCollider2D>().edgeRadius = 0.1f;
    }

    [Header("草原地图")]
    public Sprite[] caoyuan_close_door_sprites;
    public Sprite[] caoyuan_open_door_sprites;
    public GameObject[] caoyuan_door_walls;

    public Sprite senlin_left_right_door_sprite;


    public Sprite[] default_door_close_open;
    public Sprite this_sprite;
    public GameObject Wall;

    [Header("传送门持续时间判断")]
    public bool start_add_time_bool;
    private int transform_stay_time;
    private void FixedUpdate()
    {
        // OnTriggerStay2D sets the flag on each physics step the player is inside, so the count
        // grows only while the player stays. It is set true again after a transition if the player
        // is still there.
        if (start_add_time_bool) transform_stay_time += 1;
        else transform_stay_time = 0;
        if (transform_stay_time >= 75)
        {
            player_transform_room();
            start_add_time_bool = false;
            transform_stay_time = 0;
        }
    }
    /// <summary>
    /// Once this door has started an iron door transition, a second one is blocked.
    /// </summary>
    public bool can_next_room = true;
    void player_transform_room()
    {
        if (gameObject.CompareTag("iron_door"))
            if (!gameobjects.rooms.room_haveenemy(select_map.instance.map_rooms, player_s.instance.now_position))
            {
                if (!can_next_room) return;
                can_next_room = false;
                // Stage 0 plays the win sequence instead of advancing.
                if (player_s.instance.now_guanqia == 0) { GameObject.Find("player").GetComponentInChildren<player>().start_win_comeover(); }
                else
                {
                    #region 可以切换房间
                    player_s.instance.event_bool = false;
                    player_s.instance.can_get_chest_fall = true;
                    player_s.instance.create_goods_item();
                    player_s.instance.now_position = new Vector2Int(0, 0);
                    // Example: leaving stage 6 makes it 7, which resets it to 0, deletes the saved
                    // run and plays the pass sequence. Leaving stage 3 makes it 4 and plays the
                    // iron door sequence.
                    player_s.instance.now_guanqia = player_s.instance.now_guanqia + 1;
                    // Stage 7, or any exit in first_player mode, ends the run. That mode switches
                    // to ordinary and the player is saved as no longer new, so it ends only one run.
                    if (player_s.instance.now_guanqia == 7 || datatransf_script.instance.game_mode == gameobjects.game_modes.first_player)
                    {
                        if (datatransf_script.instance.game_mode == gameobjects.game_modes.first_player)
                        {
                            datatransf_script.instance.game_mode = gameobjects.game_modes.ordinary;
                            gameobjects.global_data data = gameobjects.global_data.load_global_data();
                            data.is_new_player = false;
                            gameobjects.global_data.save_global_data(data);
                        }
                        player_s.instance.now_guanqia = 0;
                        gameobjects.last_game_data.delete_last_game_data();
                        GameObject.Find("player").GetComponentInChildren<player>().start_pass_comeover();
                    }
                    else GameObject.Find("player").GetComponentInChildren<player>().start_iron_comeover();
                    #endregion
                }
            }
        // Pass doors skip the enemy check and the can_next_room check here.
        if (gameObject.CompareTag("pass_door"))
            player_s.instance.this_player.creature_gameobject.GetComponent<player>().start_start_comeover(0);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (gameObject.CompareTag("iron_door") || gameObject.CompareTag("pass_door"))
            if (collision.gameObject.CompareTag("Player") && !gameobjects.rooms.room_haveenemy(select_map.instance.map_rooms, player_s.instance.now_position))
            {
                GetComponent<Animator>().speed = 1;
            }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (gameObject.CompareTag("iron_door") || gameObject.CompareTag("pass_door"))
            if (collision.gameObject.CompareTag("Player") && !gameobjects.rooms.room_haveenemy(select_map.instance.map_rooms, player_s.instance.now_position))
            {
                start_add_time_bool = true;
            }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (gameObject.CompareTag("iron_door") || gameObject.CompareTag("pass_door"))
            if (collision.gameObject.CompareTag("Player") && !gameobjects.rooms.room_haveenemy(select_map.instance.map_rooms, player_s.instance.now_position))
            {
                start_add_time_bool = false;
                // Turning the object off and on again resets its Animator to the default state,
                // and speed 0 keeps it frozen until the next entry.
                gameObject.SetActive(false);
                GetComponent<Animator>().speed = 0;
                gameObject.SetActive(true);
            }
    }
}
