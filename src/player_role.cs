/*
 * Runs the player character in this scene: movement and facing, fishing with its timing bar, the
 * fish basket and selling, reward codes, figure repair, music, the chest readout, NPC dialogue,
 * reward exchange, upgrades, settings, memory card plots and achievements. Start picks the
 * animator from the character id in datatransf_script.instance, hides that character's NPC, parses
 * text assets, wires button listeners and plays the opening dialogue once. Each FixedUpdate first
 * advances fishing, which sets can_move, and only then moves the body if allowed. Touching scene
 * objects shows or hides their interaction buttons by exact object name, and those buttons call
 * the public methods here. Almost every action loads player_data, polt_data or achievement data,
 * changes it and saves it straight back, so no balance is cached between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Pathfinding;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class player_role : MonoBehaviour
{
    /// <summary>
    /// Cached in Start. gameObject_rotate reads its x velocity and move writes its velocity every
    /// fixed step, so it must be assigned before FixedUpdate first runs.
    /// </summary>
    private Rigidbody2D playerrole_righody;

    private Camera this_camera;

    /// <summary>
    /// Filled from saved global data at the very start of Start. Dialogue labels, the opening
    /// script, memory card titles and achievement 12's reward text all read it, so it must be set
    /// before first_plot and small_top_tips_name_start.
    /// </summary>
    public string player_name;

    /// <summary>
    /// Indexed 0 to 3 in Start by character id: ids 1, 4 and 6 use entry 0, id 2 entry 1, ids 3 and
    /// 5 entry 2, and id 7 entry 3. The array therefore needs at least four controllers.
    /// </summary>
    [Header("控制主角的转换")] public RuntimeAnimatorController[] player_roles_animator_controller;
    /// <summary>
    /// Only entry 0 is read. It replaces the id 2 controller when skin_id is exactly 1.
    /// </summary>
    public RuntimeAnimatorController[] skin_animator_controller;

    [Header("虚拟摇杆")] public Joystick lefthandle;

    [Header("钓鱼系统")] public Button fish_button;

    public GameObject fishing_rod;
    /// <summary>
    /// Stage of the fishing cycle, mirrored into the rod Animator's "fish_process" integer. 0 is
    /// idle, 1 is right after paying, 2 is after the 0.25 s cast delay (the waiting stage), and 3
    /// is while the catch is resolved. Any value above 3 is reset to 0.
    /// </summary>
    public int fish_process;
    
    /// <summary>
    /// True while the timing bar is up. During that time fish_fixupdate advances fish_line_timer,
    /// and the next fish_button_click judges the catch instead of casting.
    /// </summary>
    public bool fish_line_mode;
    public GameObject fish_line_ui;
    public GameObject red_fish_line;
    public GameObject yellow_fish_line;
    /// <summary>
    /// Starts at 0 when the bar opens and grows by 0.02 each fixed step. fish_button_click compares
    /// it with success_fish_range when the bar is released.
    /// </summary>
    public float fish_line_timer;
    
    /// <summary>
    /// Set only when the bar is released inside success_fish_range, and cleared by get_fish_id at
    /// each new cast. fish_get reads it to choose between the catch panel and the escape tip.
    /// </summary>
    public bool is_get_fish;
    
    public GameObject fish_plane;
    public Button sure_fish_button;
    public Button fish_plane_close_button;
    public Toggle sure_auto_remove_soul_frament_toggle;
    /// <summary>
    /// Copied from the toggle after every confirm in sure_fish_button_click, so the choice takes
    /// effect from the following cast. When true, tapping fish at stage 0 pays the 50 fragments at
    /// once instead of opening fish_plane.
    /// </summary>
    private bool is_auto_remove_soul_frament;

    public GameObject get_fish_plane;
    public Button get_fish_plane_close_button;
    public Image get_fish_image;
    public Text get_fish_text;
    public Sprite[] all_fishs;
    /// <summary>
    /// Bite indicator, shown by fish_fixupdate only while fish_timer is inside the bite window.
    /// </summary>
    public GameObject fish_tips_gameobject;

    /// <summary>
    /// Kind of fish on the line, 1 to 6, chosen by get_fish_id. It sets the bar height, the sprite
    /// index into all_fishs and which saved counter display_get_fish raises.
    /// </summary>
    private int fish_id;
    /// <summary>
    /// Rewritten every fixed step by fish_fixupdate (false whenever fishing is under way) and read
    /// by more_platform_input_change. Setting it anywhere else therefore lasts at most one step.
    /// </summary>
    private bool can_move = true;
    /// <summary>
    /// -1 means no fish is awaited. get_fish_id sets it to 0, and fish_fixupdate then adds 0.02 per
    /// fixed step; this counts seconds only at a 0.02 s fixed timestep.
    /// </summary>
    public float fish_timer = -1f;
    /// <summary>
    /// Timer value at which an unanswered bite ends the cast. get_fish_id redraws it between 4 and
    /// 12 for each cast.
    /// </summary>
    public float wait_fish_time = 100f;
    /// <summary>
    /// Length of the bite window that closes at wait_fish_time. Tapping while fish_timer lies
    /// between wait_fish_time minus this value and wait_fish_time raises the timing bar. Set to
    /// 1.5, 1.2 or 0.8 by rarity tier.
    /// </summary>
    public float can_get_fish_time;

    /// <summary>
    /// Size of the box that fish_fixupdate overlaps against the fish layer, centered on
    /// can_fish_range_object. OnDrawGizmos draws the same box.
    /// </summary>
    public Vector2 can_fish_range;
    public GameObject can_fish_range_object;
    /// <summary>
    /// Layer mask for the OverlapBox test. Only colliders on these layers count as fishable water.
    /// </summary>
    public LayerMask fish;

    [Header("鱼篓")] public GameObject fish_reward_plane;
    public Button fish_reward_close_plane;
    public GameObject fish_reward_plane_transform;
    public GameObject fish_reward_button;
    
    public GameObject sale_fish_reward_button;
    /// <summary>
    /// Entry prefab for the basket list. Its first child must hold the Image that receives the fish
    /// sprite.
    /// </summary>
    public GameObject ordinary_button_addimage;

    public GameObject reward_plane;
    public InputField reward_input;
    public Button up_reward_code_button;
    /// <summary>
    /// Base of the two GET endpoints used by the reward code coroutines. Paths and query strings
    /// are appended to it directly.
    /// </summary>
    [Header("兑换码服务器")] public string reward_code_server_url = "http://203.0.113.10:7382";

    [Header("修复系统UI")] public GameObject repair_button;
    public GameObject repair_plan;


    [Header("修复人偶")] public Text soulname;
    public Text souldurability;
    public Text desouldurability;
    public Text need_;
    /// <summary>
    /// Selects which figure soul_repair restores. The soul_button methods set 1 to 4, and any value
    /// other than 1, 2 or 4 reaches soul_repair's default branch.
    /// </summary>
    public int now_soul_repair;

    [Header("音乐面板")] public AudioClip[] all_music;
    public GameObject music_plane;
    public GameObject music_transform;
    public Button music_button;
    public Button music_close_button;
    /// <summary>
    /// Button prefab for the music list. Its child Text receives the clip name.
    /// </summary>
    public GameObject ordinary_button_text;

    [Header("基地箱子")] public GameObject xiangzi_button;

    public GameObject xiangzi_plan;
    public Text xiangzi_text;

    /// <summary>
    /// Position in talk_text_list of the text line shown next. The speaker sits at index - 1, so it
    /// starts at 1 and moves by 2.
    /// </summary>
    [Header("对话系统")] public int index = 1;
    public my_text talk_string;
    public Image talk_head_image;
    public Sprite fengu_head_picture;
    public Sprite wanhua_head_picture;
    public Sprite shenji_head_picture;
    public Sprite kui_head_picture;
    public GameObject talk_text_box;
    public GameObject fengu_talk_button;
    public GameObject wanhua_talk_button;
    public GameObject shenji_talk_button;
    public GameObject kui_talk_button;
    public GameObject zhujue_talk_button;
    /// <summary>
    /// Flat list of speaker and text pairs. Even positions hold a speaker code, a name or "???",
    /// and odd positions hold the line. A pair whose text contains "end" closes the box.
    /// </summary>
    public List<string> talk_text_list = new List<string>();
    public Sprite null_sprite;
    public GameObject first_plot_black_plane;

    [Header("妖王系统")] public GameObject big_spirit_plan;

    public GameObject big_spirit_button;

    public GameObject world_of_magic_sprite_button;

    [Header("兑换奖励面板")] public GameObject select_reward_plan;

    public GameObject select_reward_button;
    /// <summary>
    /// Holds the state the next selectreward_button call will apply: the value is passed to
    /// SetActive and then flipped, so true means the panel is currently closed.
    /// </summary>
    public bool select_reward_active = true;

    [Header("兑换通关奖励系统")] public GameObject get_pass_reward_plan;

    /// <summary>
    /// Same toggle pattern as select_reward_active, for the pass reward panel.
    /// </summary>
    public bool get_pass_reward_active = true;

    /// <summary>
    /// Item picked in the pass reward panel; 0 means none. sure_reward refuses to exchange while it
    /// is 0.
    /// </summary>
    public int now_get_reward_id;


    public my_text reward_info_text;

    [Header("幻术妖境奖励")] public GameObject get_huanshuyaojing_reward_plan;
    /// <summary>
    /// Same toggle pattern, for the 幻术妖境 upgrade panel.
    /// </summary>
    public bool get_huanshuyaojing_reward_active = true;

    public GameObject get_huanshuyaojing_reward_currency_small_plan;
    public GameObject get_huanshuyaojing_reward_character_small_plan;
    public Text now_huanshuyaojing_fargment_num;

    public Text[] display_huanshuyaojing_currency_reward_texts;
    public Text[] display_huanshuyaojing_character_reward_texts;

    [Header("设置系统")] public GameObject setting_plan;

    public Slider volume_slider;
    /// <summary>
    /// Toggle flag of the settings panel. continue_game resets it to true after closing the panel,
    /// so the next setting_button call opens it again.
    /// </summary>
    private bool setting_planbool = true;


    [Header("记忆卡系统")] public GameObject memory_card_main_plane;
    public Button memory_card_main_plane_close_button;
    public Button zhujue_memory_card_main_plane_open_button;
    public Text zhujue_memory_card_name_text;
    public GameObject memory_card_child_plane;
    public Button close_memory_card_child_plane;
    /// <summary>
    /// Character code whose chapters the memory card child panel shows: "fengu", "wanhua",
    /// "shenji", "kui", "zhujue" or "canzhang". An empty string means none is selected. The chapter
    /// and unlock methods pick their data arrays by this value.
    /// </summary>
    private string now_select_plot_name = "";
    public GameObject polt_name_button;
    public Transform polt_name_buttons_parent;
    public GameObject polt_info_text;
    public GameObject polt_info_unlock_button;
    public Transform polt_info_unlockbutton_parent;
    /// <summary>
    /// One text asset per chapter, indexed by the same 0-based chapter number as the polt_num and
    /// progress arrays.
    /// </summary>
    public TextAsset[] fengu_polt_textassets;
    public TextAsset[] wanhua_polt_textassets;
    public TextAsset[] shenji_polt_textassets;
    public TextAsset[] kui_polt_textassets;
    public TextAsset[] zhujue_polt_textassets;
    /// <summary>
    /// Parsed once in Start by start_dispose_polt into the two private lists below.
    /// </summary>
    public TextAsset polt_canzhang_info_textasset;
    public TextAsset polt_canzhang_name_textasset;
    /// <summary>
    /// Both side-story lists are read with the same index, which is also the id stored in the saved
    /// canzhang_polt_process list of unlocked stories.
    /// </summary>
    private List<string> polt_canzhang_info_string_list = new List<string>();
    private List<string> polt_canzhang_name_string_list = new List<string>();
    public GameObject zhujue_plane;
    public Button zhujue_plane_close;
    /// <summary>
    /// When set before a dialogue, reaching that dialogue's end opens zhujue_plane and clears the
    /// flag again.
    /// </summary>
    public bool is_zhujue;

    /// <summary>
    /// The three text lists are filled line by line from the text assets in achievement_start and
    /// indexed by achievement id. The panel builds buttons only for ids 1 to achievement_num, so
    /// entry 0 is never shown.
    /// </summary>
    [Header("成就系统")] public List<string> achievement_name_list = new List<string>();
    public List<string> achievement_info_list = new List<string>();
    public List<string> achievement_reward_list = new List<string>();
    /// <summary>
    /// Saved progress per achievement, where list index equals id. achievement_start pads it so
    /// that every id up to achievement_num exists.
    /// </summary>
    public List<gameobjects.achievements> achievements_list = new List<gameobjects.achievements>();
    public TextAsset achievement_name_textasset;
    public TextAsset achievement_info_textasset;
    public TextAsset achievement_reward_textasset;
    /// <summary>
    /// Achievement currently shown in the detail view; complete_achievement applies to it. It
    /// returns to 0 whenever the panel opens or closes.
    /// </summary>
    public int now_click_achievement_id;
    public Button achievement_button;
    public Button achievement_close_button;
    public GameObject achievement_plane;
    public Button complete_button;
    public Text achievement_name_text;
    public Text achievement_info_text;
    public Text achievement_reward_text;
    public Text achievement_process_text;
    public GameObject achievement_button_transform;
    /// <summary>
    /// Achievement button prefab. Its first child must hold the Text that receives the name.
    /// </summary>
    public GameObject achievement_button_perfab;
    
    
    private void Start()
    {
        // Loaded first because the achievement reward text, the opening dialogue and the name
        // labels all read player_name.
        player_name = gameobjects.global_data.load_global_data().player_name;

        // Fills the public achievement lists and pads the saved achievement list before any
        // achievement button can be clicked.
        achievement_start(achievement_name_list, achievement_info_list, achievement_reward_list);

        // Default rod offset. Character id 7 overrides it with zero below.
        fishing_rod.transform.localPosition = new Vector3(0f, -0.43f, 0f);
        // Chooses the animator for the played character and deactivates the scene NPC of that same
        // character, so it does not appear twice. Ids not listed keep the scene's controller and
        // leave every NPC active.
        switch (datatransf_script.instance.id)
        {
            case 1:
            case 4:
            case 6:
                GameObject.Find("zhujue").GetComponent<Animator>().runtimeAnimatorController =
                    player_roles_animator_controller[0];
                GameObject.Find("焚谷").SetActive(false);
                break;
            case 2:
                GameObject.Find("zhujue").GetComponent<Animator>().runtimeAnimatorController =
                    player_roles_animator_controller[1];
                // The skin only replaces the id 2 controller when skin_id is exactly 1. Any other
                // non-zero skin id keeps the base controller.
                if (datatransf_script.instance.skin_id != 0)
                {
                    if (datatransf_script.instance.skin_id == 1)
                    {
                        GameObject.Find("zhujue").GetComponent<Animator>().runtimeAnimatorController =
                            skin_animator_controller[0];
                    }
                }
                GameObject.Find("万华").SetActive(false);
                break;
            case 3:
            case 5:
                GameObject.Find("zhujue").GetComponent<Animator>().runtimeAnimatorController =
                    player_roles_animator_controller[2];
                GameObject.Find("神机").SetActive(false);
                break;
            case 7:
                GameObject.Find("zhujue").GetComponent<Animator>().runtimeAnimatorController =
                    player_roles_animator_controller[3];
                GameObject.Find("葵").SetActive(false);
                fishing_rod.transform.localPosition = Vector3.zero;
                break;
        }
        
        // Parses the side-story name and info assets now, before the memory card panel can list
        // them.
        start_dispose_polt();
        
        more_platform_start();
        // Destroys the first active object tagged arm_ob, if one exists.
        if (GameObject.FindWithTag("arm_ob") != null)
        {
            Destroy(GameObject.FindWithTag("arm_ob"));
        }

        playerrole_righody = GetComponent<Rigidbody2D>();
        // Looks the camera up by the exact object name "Camera".
        this_camera = GameObject.Find("Camera").GetComponent<Camera>();
        //设置滑条监听
        volume_slider.onValueChanged.AddListener(GameObject.FindGameObjectWithTag("data_transf")
            .GetComponent<player_music>().change_volume);

        //成就的监听
        achievement_button.onClick.AddListener(open_close_achievement_plane);
        // The open button and the close button share one handler, because the handler toggles
        // activeSelf.
        achievement_close_button.onClick.AddListener(open_close_achievement_plane);
        complete_button.onClick.AddListener(complete_achievement);
        //记忆卡的监听
        zhujue_plane_close.onClick.AddListener(zhujue_plane_open_close);
        zhujue_memory_card_main_plane_open_button.onClick.AddListener(open_close_memory_card_main_plane);
        memory_card_main_plane_close_button.onClick.AddListener(open_close_memory_card_main_plane);
        close_memory_card_child_plane.onClick.AddListener(close_memory_card_child_plane_button);

        //设置兑换码系统
        up_reward_code_button.onClick.AddListener(up_reward_code_button_click);

        //音乐系统监听
        music_button.onClick.AddListener(music_button_click);
        music_close_button.onClick.AddListener(music_button_click);

        //钓鱼系统
        fish_button.onClick.AddListener(fish_button_click);
        sure_fish_button.onClick.AddListener(sure_fish_button_click);
        fish_plane_close_button.onClick.AddListener(fish_plane_close_button_click);
        get_fish_plane_close_button.onClick.AddListener(get_fish_plane_close_button_click);

        //鱼篓系统
        fish_reward_button.GetComponent<Button>().onClick.AddListener(fish_reward_button_click);
        fish_reward_close_plane.onClick.AddListener(fish_reward_button_click);

        //对话系统
        talk_system_start();
        // Must follow talk_system_start. When the global save says the opening has not been seen,
        // first_plot fills talk_text_list and shows the first pair.
        first_plot();
        
        //音乐
        GameObject.FindGameObjectWithTag("data_transf").GetComponent<AudioSource>().clip =
            GameObject.FindGameObjectWithTag("data_transf").GetComponent<player_music>().start_room_music;
        // Replaces whatever the shared AudioSource on the data_transf object was playing with its
        // start_room_music clip.
        GameObject.FindGameObjectWithTag("data_transf").GetComponent<AudioSource>().Play();
        
        // Runs after the played character's NPC was deactivated above. GameObject.Find only
        // returns active objects, so that NPC is skipped.
        small_top_tips_name_start();
    }

    private Vector2 success_fish_range = Vector2.zero;

    //对话系统
    void small_top_tips_name_start()
    {
        //焚谷对话系统
        if (datatransf_script.instance.id != 1 && datatransf_script.instance.id != 4 &&
            datatransf_script.instance.id != 6)
        {
            // Only NPCs other than the played character are still active and findable here. The
            // label is the second child of the NPC's first child. 焚谷 shows as 顾舒 once chapter 2 of
            // its plot (index 1) has at least one unlocked section.
            GameObject.Find("焚谷").transform.GetChild(0).GetChild(1).GetComponent<Text>().text =
                gameobjects.polt_data.load_polt_data().fengu_polt_process[1] >= 1
                    ? "<color=#fc5e5e>顾舒</color>"
                    : "<color=#fc5e5e>焚谷</color>";
        }
        //万华对话系统
        if (datatransf_script.instance.id != 2)
        {
            GameObject.Find("万华").transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "<color=#b7ee6f>万华</color>";
        }
        //神机对话系统
        if (datatransf_script.instance.id != 3 && datatransf_script.instance.id != 5)
        {
            GameObject.Find("神机").transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "<color=#5ee6fc>神机</color>";
        }
        // The 主角 object's label always shows the saved player name, whichever character is being
        // played.
        GameObject.Find("主角").transform.GetChild(0).GetChild(1).GetComponent<Text>().text =
            this.player_name;
    }

    /// <summary>
    /// Prepares each character's dialogue system in turn, so talk_button can start any of them
    /// later.
    /// </summary>
    void talk_system_start()
    {
        player_role_talk_system.start_fengu_talk_system();
        player_role_talk_system.start_wanhua_talk_system();
        player_role_talk_system.start_shenji_talk_system();
        player_role_talk_system.start_kui_talk_system();
        player_role_talk_system.start_zhujue_talk_system();
    }

    /// <summary>
    /// Order matters: fish_fixupdate recomputes can_move before more_platform_input_change decides
    /// whether to move, so a cast freezes movement on the same step.
    /// </summary>
    private void FixedUpdate()
    {
        player_s.handle_wait_run(lefthandle);
        fish_fixupdate();
        more_platform_input_change();
    }

    /// <summary>
    /// Facing is checked every rendered frame from the velocity set in FixedUpdate.
    /// </summary>
    private void Update()
    {
        gameObject_rotate();
    }

    private void gameObject_rotate()
    {
        // Flips the sprite by mirroring x scale. A zero x velocity keeps the previous facing, so
        // stopping or moving straight up or down does not turn the player.
        if (playerrole_righody.velocity.x > 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (playerrole_righody.velocity.x < 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    
    /// <summary>
    /// Reads input by platform, drives the Animator's "running" float and sets velocity to the
    /// normalized direction times 13. Example: diagonal input (1, 1) normalizes to about (0.707,
    /// 0.707), giving about (9.19, 9.19), the same speed as a straight move. On platforms other
    /// than Android and Windows nothing is changed.
    /// </summary>
    public void move(Rigidbody2D this_rigidbody)
    {
        float h = 0;
        float v = 0;

        if (Application.platform ==RuntimePlatform.Android)
        {
            // Joystick axes are analog, so "running" becomes |h| + |v| anywhere from 0 upward. For
            // example, (0.3, -0.4) gives 0.7.
            h = lefthandle.Horizontal;
            v = lefthandle.Vertical;

            //动画系统
            if (h != 0 || v != 0)
            {
                GameObject.Find("zhujue").GetComponent<Animator>().SetFloat("running", Mathf.Abs(h) + Mathf.Abs(v));
            }

            if (h == 0 && v == 0)
            {
                GameObject.Find("zhujue").GetComponent<Animator>().SetFloat("running", Mathf.Abs(h) + Mathf.Abs(v));
            }

            //设置速度
            this_rigidbody.velocity = new Vector2(lefthandle.Horizontal,lefthandle.Vertical).normalized * 13f;
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Raw axes are only -1, 0 or 1, so "running" is 0, 1 or 2, with 2 on diagonals.
            v = Input.GetAxisRaw("Vertical");
            h = Input.GetAxisRaw("Horizontal");

            //动画系统
            //移动
            if (Mathf.Abs(h) == 1 || Mathf.Abs(v) == 1)
            {
                GameObject.Find("zhujue").GetComponent<Animator>().SetFloat("running", Mathf.Abs(h) + Mathf.Abs(v));
            }

            //停止
            else if (h == 0 && v == 0)
            {
                GameObject.Find("zhujue").GetComponent<Animator>().SetFloat("running", Mathf.Abs(h) + Mathf.Abs(v));
            }

            //设置速度
            this_rigidbody.velocity = new Vector2(h, v).normalized * 13f;
        }
    }

    /// <summary>
    /// 当主角进入传送门碰撞体
    /// </summary>
    /// <param name="collision"></param>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Each interaction object is recognized by its exact GameObject name, so renaming one in
        // the scene leaves its button hidden.
        if (collision.gameObject.name == "xiangzi")
        {
            xiangzi_button.SetActive(true);
        }

        if (collision.gameObject.name == "工具台")
        {
            repair_button.SetActive(true);
        }

        if (collision.gameObject.name == "大妖水晶")
        {
            big_spirit_button.SetActive(true);
        }

        if (collision.gameObject.name == "小狐妖")
        {
            select_reward_button.SetActive(true);
        }

        if (collision.gameObject.name == "焚谷")
        {
            fengu_talk_button.SetActive(true);
        }

        if (collision.gameObject.name == "万华")
        {
            wanhua_talk_button.SetActive(true);
        }

        if (collision.gameObject.name == "神机")
        {
            shenji_talk_button.SetActive(true);
        }

        if (collision.gameObject.name == "葵")
        {
            kui_talk_button.SetActive(true);
        }

        if (collision.gameObject.name == "主角")
        {
            zhujue_talk_button.SetActive(true);
        }

        if (collision.gameObject.name == "鱼篓")
        {
            fish_reward_button.SetActive(true);
        }

        if (collision.gameObject.name == "幻术妖境大门")
        {
            world_of_magic_sprite_button.SetActive(true);
        }


        // Touching pass_door leaves the scene at once, without showing a button.
        if (collision.gameObject.name == "pass_door")
        {
            wait_door();
        }

        // For these names the touched object's first child (its prompt) is shown. 大妖水晶, 幻术妖境大门 and
        // pass_door have no child switched.
        if (collision.gameObject.name == "xiangzi" || collision.gameObject.name == "鱼篓" ||
            collision.gameObject.name == "工具台" ||
            collision.gameObject.name == "小狐妖" || collision.gameObject.name == "焚谷" ||
            collision.gameObject.name == "万华" || collision.gameObject.name == "神机" || collision.gameObject.name == "葵" || collision.gameObject.name=="主角")
        {
            collision.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Mirrors OnCollisionEnter2D name by name, hiding whatever entering showed. A name added to
    /// one handler must be added to the other, or its button stays up after leaving.
    /// </summary>
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.name == "xiangzi")
        {
            xiangzi_button.SetActive(false);
        }

        if (collision.gameObject.name == "工具台")
        {
            repair_button.SetActive(false);
        }

        if (collision.gameObject.name == "大妖水晶")
        {
            big_spirit_button.SetActive(false);
        }

        if (collision.gameObject.name == "小狐妖")
        {
            select_reward_button.SetActive(false);
        }

        if (collision.gameObject.name == "焚谷")
        {
            fengu_talk_button.SetActive(false);
        }

        if (collision.gameObject.name == "万华")
        {
            wanhua_talk_button.SetActive(false);
        }

        if (collision.gameObject.name == "神机")
        {
            shenji_talk_button.SetActive(false);
        }

        if (collision.gameObject.name == "葵")
        {
            kui_talk_button.SetActive(false);
        }

        if (collision.gameObject.name == "主角")
        {
            zhujue_talk_button.SetActive(false);
        }
        
        if (collision.gameObject.name == "鱼篓")
        {
            fish_reward_button.SetActive(false);
        }

        if (collision.gameObject.name == "幻术妖境大门")
        {
            world_of_magic_sprite_button.SetActive(false);
        }


        // Same name list as the prompt block in the entry handler.
        if (collision.gameObject.name == "xiangzi" || collision.gameObject.name == "鱼篓" || collision.gameObject.name == "工具台" ||
            collision.gameObject.name == "小狐妖" || collision.gameObject.name == "焚谷" ||
            collision.gameObject.name == "万华" || collision.gameObject.name == "神机" || collision.gameObject.name == "葵" || collision.gameObject.name=="主角")
        {
            collision.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    void more_platform_input_change()
    {
        // can_move was set by fish_fixupdate earlier in this fixed step. While it is false,
        // velocity is not written here at all.
        if (can_move)
        {
            move(playerrole_righody);
        }
    }


    void more_platform_start()
    {
        // On Windows the on-screen joystick is hidden, because move reads keyboard axes there.
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            lefthandle.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Removes the object tagged MainCamera before loading. LoadScene completes on the following
    /// frame, not during this call.
    /// </summary>
    void wait_door()
    {
        //销毁摄像机
        Destroy(GameObject.FindGameObjectWithTag("MainCamera"));
        // Loads by build index 5; to_world_of_magic_sprite loads the same index after setting
        // game_mode.
        SceneManager.LoadScene(5);
    }

    /// <summary>
    /// One button drives the whole fishing cycle, checked in this order: with the timing bar up, it
    /// judges and advances the stage; at stage 0 it starts a paid cast; inside the bite window it
    /// raises the bar; otherwise it just advances the stage. Tapping while waiting outside the
    /// window therefore moves stage 2 to 3, and with is_get_fish still false, fish_get reports the
    /// escape.
    /// </summary>
    private void fish_button_click()
    {
        if (fish_line_mode)
        {
            fish_line_mode = false;
            // Success check with 0.01 of slack on each side. Example: a range of 0.5 to 0.6
            // accepts a timer strictly between 0.49 and 0.61.
            if (success_fish_range.x - 0.01f<fish_line_timer && fish_line_timer < success_fish_range.y + 0.01f)
            {
                is_get_fish = true;
            }
            fish_line_ui.SetActive(false);
            // The bar was raised at stage 2, so this normally makes the stage 3, and fish_get runs
            // below.
            fish_process++;
        }else if (fish_process == 0)
        {
            if (is_auto_remove_soul_frament)
            {
                // With auto pay on, the cost is charged without the confirm panel.
                // sure_fish_button_click still shows the shortage tip when fragments run out.
                sure_fish_button_click();
            }
            else
            {
                fish_plane.SetActive(true);
            }
        }else if (fish_timer > (wait_fish_time - can_get_fish_time) && fish_timer < wait_fish_time)
        {
            // Stopping the wait timer keeps fish_fixupdate from treating the cast as expired while
            // the bar is up.
            fish_timer = -1f;
            fish_tips_gameobject.SetActive(false);
            fish_line_mode = true;
            fish_line_start();
        }
        else
        {
            fish_process++;
        }
            
        
        fishing_rod.GetComponent<Animator>().SetInteger("fish_process",fish_process);
        // Stage 3 resolves the catch; fish_get puts the stage back to 0 after its delay.
        if (fish_process == 3)
        {
            StartCoroutine(fish_get());
        }
        
        // Taps that push the stage beyond 3 reset the stage and the animator and free movement.
        if (fish_process > 3)
        {
            fish_process = 0;
            fishing_rod.GetComponent<Animator>().SetInteger("fish_process",0);
            can_move = true;
        }
        
    }

    /// <summary>
    /// Second half of a cast: 0.25 s after paying, the stage moves from 1 to 2, the waiting stage.
    /// </summary>
    private IEnumerator fish_ie()
    {
        yield return new WaitForSeconds(0.25f);
        fish_process++;
        fishing_rod.GetComponent<Animator>().SetInteger("fish_process",fish_process);
    }

    /// <summary>
    /// Builds a timing bar whose target band depends on the fish kind. Band heights are 0.5 for ids
    /// 1 and 4, 0.4 for 2 and 3, and 0.2 for 5 and 6; other ids leave 0. The band start is random
    /// in 0.3 to 2 - height, and both ends are halved into timer units. Example: id 5 with start
    /// 1.0 gives a band of 0.5 to 0.6, reached after 25 fixed steps of 0.02.
    /// </summary>
    private void fish_line_start()
    {
        fish_line_ui.SetActive(true);
        fish_line_timer = 0f;
        float fish_line_height = 0f;
        switch (fish_id)
        {
            case 1:
            case 4:
                fish_line_height = 0.5f;
                break;
            case 2:
            case 3:
                fish_line_height = 0.4f;
                break;
            case 5:
            case 6:
                fish_line_height = 0.2f;
                break;
        }
        // The draw stops at 2 - height, so start + height is at most 2 and the halved upper bound
        // at most 1.0. That is below the 1.1 s automatic release in fish_line_ie.
        float start_percent = Random.Range(0.3f, 2f - fish_line_height);
        // The yellow line's top edge sits 2.39 - start below its parent's top, and the red line
        // sits the band height lower. These offsets only draw the band; the catch check uses
        // success_fish_range.
        yellow_fish_line.GetComponent<RectTransform>().offsetMax =
            new Vector2(yellow_fish_line.GetComponent<RectTransform>().offsetMax.x, -(2.39f-start_percent));
        red_fish_line.GetComponent<RectTransform>().offsetMax = new Vector2(red_fish_line.GetComponent<RectTransform>().offsetMax.x, -(2.39f-start_percent-fish_line_height));
        success_fish_range.x = start_percent/2f;
        success_fish_range.y = (start_percent + fish_line_height)/2f;
        // Releases the bar automatically if the player never taps.
        StartCoroutine(fish_line_ie());
    }

    /// <summary>
    /// After 1.1 s, a bar still up is closed through the normal click path, which judges the timer
    /// as it stands at that moment.
    /// </summary>
    IEnumerator fish_line_ie()
    {
        yield return new WaitForSeconds(1.1f);
        if (fish_line_mode)
        {
            fish_button_click();
        }
    }

    /// <summary>
    /// Resolves stage 3. A miss shows the escape tip at once and stops the wait timer; a catch
    /// waits 0.25 s before showing the fish. In both cases the stage goes back to 0 and the rod
    /// animator is reset.
    /// </summary>
    IEnumerator fish_get()
    {
        // Hides the button while resolving. fish_fixupdate sets the button's visibility again on
        // every fixed step from the water overlap.
        fish_button.gameObject.SetActive(false);
        float get_fish_time = 0.25f;
        if (!is_get_fish)
        {
            datatransf_script.global_tips_display("鱼跑了......",1f,1,1);
            get_fish_time = 0f;
            fish_timer = -1;
        }
        yield return new WaitForSeconds(get_fish_time);
        fish_button.gameObject.SetActive(true);
        fish_process = 0;
        
        if (is_get_fish)
        {
            display_get_fish(fish_id);
        }
        fishing_rod.GetComponent<Animator>().SetInteger("fish_process",fish_process);
    }

    /// <summary>
    /// 关闭灵魂碎片弹窗
    /// </summary>
    void fish_plane_close_button_click()
    {
        fish_plane.SetActive(false);
    }

    /// <summary>
    /// A cast costs 50 fragment_souls; for example, 120 fragments become 70. On success the stage
    /// moves to 1, get_fish_id picks the fish and starts the wait timer, and fish_ie moves the
    /// stage to 2 after 0.25 s.
    /// </summary>
    void sure_fish_button_click()
    {
        gameobjects.player_data data = gameobjects.player_data.load_player_data();
        if (data.fragment_souls >= 50)
        {
            fish_plane.SetActive(false);
            fish_process++;
            fishing_rod.GetComponent<Animator>().SetInteger("fish_process",fish_process);
            data.fragment_souls = data.fragment_souls - 50;
            get_fish_id();
            StartCoroutine(fish_ie());
        }
        else
        {
            datatransf_script.global_tips_display("灵魂碎片不足",1f,1f,1f);
        }
        // Saved in both branches; on a shortage the data is written back unchanged.
        gameobjects.player_data.save_player_data(data);
        // Read after charging, so ticking the toggle affects only later casts.
        is_auto_remove_soul_frament = sure_auto_remove_soul_frament_toggle.isOn;
    }

    void get_fish_plane_close_button_click()
    {
        get_fish_plane.SetActive(false);
    }

    /// <summary>
    /// Adds one to the saved counter of the caught kind and shows it. all_fishs is indexed by id 1
    /// to 6, so it needs at least seven sprites; index 0 is not read here. An id outside 1 to 6
    /// adds nothing but still reads all_fishs[id].
    /// </summary>
    void display_get_fish(int id)
    {
        get_fish_plane.SetActive(true);
        get_fish_text.text = "钓到了一条 ";
        gameobjects.player_data data = gameobjects.player_data.load_player_data();
        // The sell button belongs to the basket view, so it is hidden for a fresh catch.
        sale_fish_reward_button.SetActive(false);
        switch (id)
        {
                
                
            case 1 :
                get_fish_text.text += "绫鲤";
                data.lingli++;
                break;
            case 2 :
                get_fish_text.text += "朱砂鱼";
                data.zhushayu++;
                break;
            case 3 :
                get_fish_text.text += "黑带鱼";
                data.heidaiyu++;
                break;
            case 4 :
                get_fish_text.text += "鲳鱼";
                data.changyu++;
                break;
            case 5 :
                get_fish_text.text += "木精鱼";
                data.mujingyu++;
                break;
            case 6 :
                get_fish_text.text += "蓝靛鱼";
                data.landianyu++;
                break;
        }
        gameobjects.player_data.save_player_data(data);
        get_fish_image.sprite = all_fishs[id];
    }
    
    /// <summary>
    /// Draws a rarity tier, then picks one of its two kinds with equal chance. Tiers are 65% for
    /// ids 1 or 4, 20% for 2 or 3, and 15% for 5 or 6. That makes ids 1 and 4 32.5% each, 2 and 3
    /// 10% each, and 5 and 6 7.5% each. Rarer tiers get shorter bite windows and narrower bars.
    /// </summary>
    void get_fish_id()
    {
        float interval = Random.Range(0f, 1f);
        if (interval < 0.15f)
        {
            // These values are tier codes stored in fish_id only for a moment; the switch below
            // replaces them with the final id.
            fish_id = 3;
        }
        else if (interval < 0.35f)
        {
            fish_id = 2;
        }
        else
        {
            fish_id = 1;
        }

        interval = Random.Range(0f, 1f);
        switch (fish_id)
        {
            case 1:
                if (interval<0.5f)
                {
                    fish_id = 1;
                }
                else
                {
                    fish_id = 4;
                }
                can_get_fish_time = 1.5f;
                break;
            case 2:
                if (interval<0.5f)
                {
                    fish_id = 2;
                }
                else
                {
                    fish_id = 3;
                }
                can_get_fish_time = 1.2f;
                break;
            case 3:
                if (interval<0.5f)
                {
                    fish_id = 5;
                }
                else
                {
                    fish_id = 6;
                }
                can_get_fish_time = 0.8f;
                break;
        }

        // Each cast waits a fresh random 4 to 12 timer units. Starting fish_timer at 0 begins the
        // count, and is_get_fish resets to no catch.
        wait_fish_time= Random.Range(4f, 12f);
        fish_timer = 0f;
        is_get_fish = false;
    }
    /// <summary>
    /// Runs every fixed step. It cancels a cast that reached stage 3 while still waiting, locks
    /// movement during fishing, advances both timers by 0.02, shows the bite tip during the window,
    /// ends an expired wait through fish_button_click, and shows the rod only near water.
    /// </summary>
    private void fish_fixupdate()
    {
        // If stage 3 is reached while the wait is still strictly between 0 and wait_fish_time, the
        // cast is dropped and movement is freed.
        if (fish_process == 3 && fish_timer<wait_fish_time && fish_timer>0f)
        {
            fish_timer = -1f;
            fish_process = 0;
            fishing_rod.GetComponent<Animator>().SetInteger("fish_process",0);
            can_move = true;
        }
        
        // Movement stays locked from paying until the stage returns to 0, and for as long as the
        // bar is up.
        if (fish_line_mode || fish_process != 0)
        {
            can_move = false;
        }
        else
        {
            can_move = true;
        }

        if (fish_line_mode)
        {
            fish_line_timer += 0.02f;
        }

        if (fish_timer >= 0f)
        {
            fish_timer += 0.02f;
        }

        // Example: with wait_fish_time 8 and a window of 1.2, the tip shows for timer values
        // strictly between 6.8 and 8. The same bounds decide in fish_button_click whether a tap
        // raises the bar.
        if (fish_timer > wait_fish_time - can_get_fish_time && fish_timer < wait_fish_time)
        {
            fish_tips_gameobject.SetActive(true);
        }
        else
        {
            fish_tips_gameobject.SetActive(false);
        }

        // Expiry: with the stage at 2, this click falls into the plain increment, reaches 3, and
        // fish_get reports the escape because is_get_fish is still false. The timer is then
        // stopped.
        if (fish_timer > wait_fish_time && fish_process != 0)
        {
            fish_button_click();
            fish_timer = -1;
        }
        
        // OverlapBox at the range object's position, with zero angle, against the fish mask. Away
        // from water, the button and rod are hidden on every step.
        if (Physics2D.OverlapBox(can_fish_range_object.transform.position, can_fish_range, 0f, fish))
        {
            fish_button.gameObject.SetActive(true);
            fishing_rod.SetActive(true);
        }
        else
        {
            fish_button.gameObject.SetActive(false);
            fishing_rod.SetActive(false);
        }
    }

    /// <summary>
    /// Draws the fishing box in the Scene view so can_fish_range can be tuned against the water
    /// colliders.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.black;
        Gizmos.DrawWireCube(can_fish_range_object.transform.position,can_fish_range);
    }

    //鱼篓系统
    private void fish_reward_button_click()
    {
        // Toggles the basket. On opening, old entries are destroyed and one entry is built for
        // each fish kind with a non-zero saved count.
        fish_reward_plane.SetActive(!fish_reward_plane.activeSelf);
        if (fish_reward_plane.activeSelf)
        {
            if (fish_reward_plane.activeSelf)
            {
                foreach (Transform fish_gameobject in fish_reward_plane_transform.transform)
                {
                    Destroy(fish_gameobject.gameObject);
                }
            }

            
            //创建鱼列表
            gameobjects.player_data data = gameobjects.player_data.load_player_data();
            // Kinds 1 to 6 map to the same saved counters as in display_get_fish, and the sprite
            // index equals the kind id.
            for (int i = 0; i < 6; i++)
            {
                int fish_count = 0;
                switch (i+1)
                {
                    case 1:
                        fish_count = data.lingli;
                        break;
                    case 2:
                        fish_count = data.zhushayu;
                        break;
                    case 3:
                        fish_count = data.heidaiyu;
                        break;
                    case 4:
                        fish_count = data.changyu;
                        break;
                    case 5:
                        fish_count = data.mujingyu;
                        break;
                    case 6:
                        fish_count = data.landianyu;
                        break;
                }
                if (fish_count != 0)
                {
                    var fish_entry= Instantiate(ordinary_button_addimage, fish_reward_plane_transform.transform);
                    // Copies the loop variable so each entry's handler keeps its own kind.
                    int id = i+1;
                    fish_entry.transform.GetChild(0).GetComponent<Image>().sprite = all_fishs[i + 1];
                    // Clicking an entry opens the detail panel for that kind. The count text comes
                    // from the data loaded when the list was built and is not reloaded on click.
                    fish_entry.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        get_fish_plane.SetActive(true);
                        get_fish_text.text = "";
                        sale_fish_reward_button.SetActive(true);
                        // Earlier sell handlers are removed first, so the sell button only ever
                        // sells the kind opened last.
                        sale_fish_reward_button.GetComponent<Button>().onClick
                            .RemoveAllListeners();
                        sale_fish_reward_button.GetComponent<Button>().onClick.AddListener(delegate
                        {
                            sale_fish(id);
                        });
                        switch (id)
                        {
                            case 1:
                                get_fish_text.text += "绫鲤:" + data.lingli.ToString() + "条";
                                break;
                            case 2:
                                get_fish_text.text += "朱砂鱼:" + data.zhushayu.ToString() + "条";
                                break;
                            case 3:
                                get_fish_text.text += "黑带鱼:" + data.heidaiyu.ToString() + "条";
                                break;
                            case 4:
                                get_fish_text.text += "鲳鱼:" + data.changyu.ToString() + "条";
                                break;
                            case 5:
                                get_fish_text.text += "木精鱼:" + data.mujingyu.ToString() + "条";
                                break;
                            case 6:
                                get_fish_text.text += "蓝靛鱼:" + data.landianyu.ToString() + "条";
                                break;
                        }
                        get_fish_image.sprite = all_fishs[id];
                    });
                }
            }
        }
    } 
    
    /// <summary>
    /// Sells every fish of one kind at a fixed price each and adds the total to fragment_souls.
    /// Prices are 35, 120, 80, 45, 170 and 200 for kinds 1 to 6. Example: 3 fish of kind 2 give
    /// 360, and that counter becomes 0. The basket is rebuilt from the updated data, so the sold
    /// kind disappears from it.
    /// </summary>
    void sale_fish(int id)
    {
        gameobjects.player_data data = gameobjects.player_data.load_player_data();
        int fish_combined_prices = 0;
        switch (id)
        {
            case 1:
                fish_combined_prices = data.lingli * 35;
                data.lingli = 0;
                break;
            case 2:
                fish_combined_prices = data.zhushayu * 120;
                data.zhushayu = 0;
                break;
            case 3:
                fish_combined_prices = data.heidaiyu * 80;
                data.heidaiyu = 0;
                break;
            case 4:
                fish_combined_prices = data.changyu * 45;
                data.changyu = 0;
                break;
            case 5:
                fish_combined_prices = data.mujingyu * 170;
                data.mujingyu = 0;
                break;
            case 6:
                fish_combined_prices = data.landianyu * 200;
                data.landianyu = 0;
                break;
        }

        data.fragment_souls += fish_combined_prices;
        // Rebuilds the same list as fish_reward_button_click, but the new entries' handlers
        // capture this call's updated data.
        foreach (Transform fish_gameobject in fish_reward_plane_transform.transform)
        {
            Destroy(fish_gameobject.gameObject);
        }

            
        //创建鱼列表
        for (int i = 0; i < 6; i++)
        {
            int fish_count = 0;
            switch (i+1)
            {
                case 1:
                    fish_count = data.lingli;
                    break;
                case 2:
                    fish_count = data.zhushayu;
                    break;
                case 3:
                    fish_count = data.heidaiyu;
                    break;
                case 4:
                    fish_count = data.changyu;
                    break;
                case 5:
                    fish_count = data.mujingyu;
                    break;
                case 6:
                    fish_count = data.landianyu;
                    break;
            }
            if (fish_count != 0)
            {
                var fish_entry= Instantiate(ordinary_button_addimage, fish_reward_plane_transform.transform);
                int other_id = i+1;
                fish_entry.transform.GetChild(0).GetComponent<Image>().sprite = all_fishs[i + 1];
                fish_entry.GetComponent<Button>().onClick.AddListener(delegate
                {
                    get_fish_plane.SetActive(true);
                    get_fish_text.text = "";
                    sale_fish_reward_button.SetActive(true);
                    sale_fish_reward_button.GetComponent<Button>().onClick
                        .RemoveAllListeners();
                    sale_fish_reward_button.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        sale_fish(other_id);
                    });
                    switch (other_id)
                    {
                        case 1:
                            get_fish_text.text += "绫鲤:" + data.lingli.ToString() + "条";
                            break;
                        case 2:
                            get_fish_text.text += "朱砂鱼:" + data.zhushayu.ToString() + "条";
                            break;
                        case 3:
                            get_fish_text.text += "黑带鱼:" + data.heidaiyu.ToString() + "条";
                            break;
                        case 4:
                            get_fish_text.text += "鲳鱼:" + data.changyu.ToString() + "条";
                            break;
                        case 5:
                            get_fish_text.text += "木精鱼:" + data.mujingyu.ToString() + "条";
                            break;
                        case 6:
                            get_fish_text.text += "蓝靛鱼:" + data.landianyu.ToString() + "条";
                            break;
                    }
                    get_fish_image.sprite = all_fishs[other_id];
                });
            }
        }
        // The detail panel closes after a sale, and the data is saved only after the list has been
        // rebuilt.
        get_fish_plane.SetActive(false);
        datatransf_script.global_tips_display("获得了"+fish_combined_prices.ToString()+"灵魂碎片",0.5f,0.5f,0.5f);
        gameobjects.player_data.save_player_data(data);
    }

    /// <summary>
    /// 兑换券点击
    /// </summary>
    private void up_reward_code_button_click()
    {
        // Id 0 is the reward_list entry for the one code checked locally.
        int id = 0;
        bool bool_is_ordinary_code = false;
        gameobjects.player_data data = gameobjects.player_data.load_player_data();
        // Any input that contains the fixed code string qualifies, even with extra characters
        // around it. Every other input is sent to the server.
        if (reward_input.text.Contains("ADKSJDNS"))
        {
            if (reward_input.text.Contains("ADKSJDNS"))
            {
                id = 0;
                // reward_list records redeemed ids, so this reward is granted once per save: 3
                // memory_fragment and 1000 fragment_souls.
                if (data.reward_list.Contains(id))
                {
                    datatransf_script.global_tips_display("兑换失败，你已经兑换过该奖励了", 0, 0, 0);
                }
                else
                {
                    datatransf_script.global_tips_display("兑换成功" + " " + " 故事碎片*3" + " " + "灵魂碎片*1000", 0, 0, 0);
                    data.memory_fragment += 3;
                    data.fragment_souls += 1000;
                    data.reward_list.Add(id);
                    gameobjects.player_data.save_player_data(data);
                    bool_is_ordinary_code = true;
                }
            }

            // Only a first, successful redemption is reported to the server's count endpoint.
            if (bool_is_ordinary_code)
            {
                StartCoroutine(up_ordinary_reward_code_count_ie(id));
            }
        }
        else
        {
            StartCoroutine(up_reward_code_ie());
        }
    }

    /// <summary>
    /// Sends the redeemed id to the ordinarycount endpoint; the response is not read.
    /// </summary>
    IEnumerator up_ordinary_reward_code_count_ie(int id)
    {
        UnityWebRequest u =
            UnityWebRequest.Get(reward_code_server_url + "/ordinarycount?id=" + id);
        yield return u.SendWebRequest();
    }

    /// <summary>
    /// Sends the typed code as the reward_code query value, exactly as typed. A network error is
    /// only logged, and a body that does not parse as JSON shows a failure tip. A parsed reply
    /// grants memory fragments only when its id is 1, adding its num.
    /// </summary>
    IEnumerator up_reward_code_ie()
    {
        UnityWebRequest u =
            UnityWebRequest.Get(reward_code_server_url + "/rewardcode?reward_code=" + reward_input.text);
        yield return u.SendWebRequest();
        bool is_normal = false;
        if (u.result != UnityWebRequest.Result.Success)
        {
            Debug.Log(u.error);
        }
        else
        {
            //获取页面内容
            string str = u.downloadHandler.text;
            //str是json格式的字符串，使用Newtonsoft.Json 解析json格式为类 
            gameobjects.reward_code data = new gameobjects.reward_code();
            try
            {
                data = JsonConvert.DeserializeObject<gameobjects.reward_code>(str);
                is_normal = true;
            }
            catch
            {
                datatransf_script.global_tips_display("兑换失败",1,1,1);
            }

            // A parsed reply with any id other than 1 changes nothing and shows no tip.
            if (is_normal)
            {
                if (data.id == 1)
                {
                    // Player data is reloaded after the request returns rather than captured
                    // before it was sent.
                    gameobjects.player_data data1 = gameobjects.player_data.load_player_data();
                    data1.memory_fragment += data.num;
                    gameobjects.player_data.save_player_data(data1);
                    datatransf_script.global_tips_display("兑换成功" + " " + " 获得" + data.num.ToString() + "故事碎片",
                        0, 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// Toggles the code panel, so the same call both opens and closes it.
    /// </summary>
    public void close_reward_code()
    {
        reward_plane.SetActive(!reward_plane.activeSelf);
    }

    //修复系统逻辑
    public void repair_close()
    {
        repair_plan.SetActive(false);
    }

    public void repairbutton()
    {
        // Opening the repair panel always selects 焚谷 first, setting now_soul_repair to 1.
        repair_plan.SetActive(true);
        soul_button1();
    }

    /// <summary>
    /// Shows figure 1's durability and repair cost. Full durability is 50, and each missing point
    /// costs 10 fragments. Example: durability 32 means 18 missing points and a cost of 180
    /// fragments.
    /// </summary>
    public void soul_button1()
    {
        now_soul_repair = 1;
        gameobjects.player_data playerData = gameobjects.player_data.load_player_data();
        soulname.text = "名称：焚谷";
        souldurability.text = "当前耐久：" + playerData.fengu_durability.ToString();
        desouldurability.text = "修复好需要耐久：" + (50 - playerData.fengu_durability).ToString();
        need_.text = "当前需要灵魂碎片：" + ((50 - playerData.fengu_durability) * 10).ToString();
    }

    /// <summary>
    /// Same readout as soul_button1, for figure 2 and wanhua_durability.
    /// </summary>
    public void soul_button2()
    {
        now_soul_repair = 2;
        gameobjects.player_data playerData = gameobjects.player_data.load_player_data();
        soulname.text = "名称：万华";
        souldurability.text = "当前耐久：" + playerData.wanhua_durability.ToString();
        desouldurability.text = "修复好需要耐久：" + (50 - playerData.wanhua_durability).ToString();
        need_.text = "当前需要灵魂碎片：" + ((50 - playerData.wanhua_durability) * 10).ToString();
    }

    /// <summary>
    /// Same readout, for figure 3 and shenji_durability.
    /// </summary>
    public void soul_button3()
    {
        now_soul_repair = 3;
        gameobjects.player_data playerData = gameobjects.player_data.load_player_data();
        soulname.text = "名称：神机";
        souldurability.text = "当前耐久：" + playerData.shenji_durability.ToString();
        desouldurability.text = "修复好需要耐久：" + (50 - playerData.shenji_durability).ToString();
        need_.text = "当前需要灵魂碎片：" + ((50 - playerData.shenji_durability) * 10).ToString();
    }

    /// <summary>
    /// Same readout, for figure 4 and kui_durability.
    /// </summary>
    public void soul_button4()
    {
        now_soul_repair = 4;
        gameobjects.player_data playerData = gameobjects.player_data.load_player_data();
        soulname.text = "名称：葵";
        souldurability.text = "当前耐久：" + playerData.kui_durability.ToString();
        desouldurability.text = "修复好需要耐久：" + (50 - playerData.kui_durability).ToString();
        need_.text = "当前需要灵魂碎片：" + ((50 - playerData.kui_durability) * 10).ToString();
    }

    /// <summary>
    /// Restores the selected figure to durability 50 if fragment_souls covers (50 - durability) *
    /// 10. Data is saved only when a repair is paid, and a tip reports the outcome in every case.
    /// </summary>
    public void soul_repair()
    {
        gameobjects.player_data playerData = gameobjects.player_data.load_player_data();
        string tips_string = null;
        switch (now_soul_repair)
        {
            case 1:
                if (playerData.fengu_durability == 50)
                {
                    tips_string = "焚谷" + "完整无缺，无需修复";
                    break;
                }

                // Example: durability 45 costs 50 fragments. With only 49, the tip reports the
                // shortage and nothing is saved.
                if (playerData.fragment_souls >= (50 - playerData.fengu_durability) * 10)
                {
                    playerData.fragment_souls = playerData.fragment_souls - (50 - playerData.fengu_durability) * 10;
                    playerData.fengu_durability = 50;
                    tips_string = "修复成功";
                    gameobjects.player_data.save_player_data(playerData);
                }
                else
                {
                    tips_string = "灵魂碎片不足";
                }

                break;
            case 2:
                if (playerData.wanhua_durability == 50)
                {
                    tips_string = "万华" + "完整无缺，无需修复";
                    break;
                }

                if (playerData.fragment_souls >= (50 - playerData.wanhua_durability) * 10)
                {
                    playerData.fragment_souls = playerData.fragment_souls - (50 - playerData.wanhua_durability) * 10;
                    playerData.wanhua_durability = 50;
                    tips_string = "修复成功";
                    gameobjects.player_data.save_player_data(playerData);
                }
                else
                {
                    tips_string = "灵魂碎片不足";
                }

                break;
            // The default branch serves now_soul_repair 3 and every other value that is not 1, 2
            // or 4.
            default:
                if (playerData.shenji_durability == 50)
                {
                    tips_string = "神机" + "完整无缺，无需修复";
                    break;
                }

                if (playerData.fragment_souls >= (50 - playerData.shenji_durability) * 10)
                {
                    playerData.fragment_souls = playerData.fragment_souls - (50 - playerData.shenji_durability) * 10;
                    playerData.shenji_durability = 50;
                    tips_string = "修复成功";
                    gameobjects.player_data.save_player_data(playerData);
                }
                else
                {
                    tips_string = "灵魂碎片不足";
                }

                break;
            case 4:
                if (playerData.kui_durability == 50)
                {
                    tips_string = "葵" + "完整无缺，无需修复";
                    break;
                }

                if (playerData.fragment_souls >= (50 - playerData.kui_durability) * 10)
                {
                    playerData.fragment_souls = playerData.fragment_souls - (50 - playerData.kui_durability) * 10;
                    playerData.kui_durability = 50;
                    tips_string = "修复成功";
                    gameobjects.player_data.save_player_data(playerData);
                }
                else
                {
                    tips_string = "灵魂碎片不足";
                }

                break;
        }

        datatransf_script.global_tips_display(tips_string, 1, 1, 1);
    }

    /// <summary>
    /// Toggles the music panel. On opening, it destroys the old buttons and builds one per clip in
    /// all_music.
    /// </summary>
    void music_button_click()
    {
        music_plane.SetActive(!music_plane.activeSelf);
        if (music_plane.activeSelf)
        {
            foreach (Transform ob_button in music_transform.transform)
            {
                Destroy(ob_button.gameObject);
            }

            // Each button is labeled with the clip's name. Clicking it sets that clip on the
            // shared AudioSource and plays it from the start.
            foreach (AudioClip music_clip in all_music)
            {
                GameObject music_entry = Instantiate(ordinary_button_text, music_transform.transform);
                music_entry.GetComponentInChildren<Text>().text = music_clip.name;
                // foreach variables are fresh on each iteration in current C#, so each handler
                // keeps its own clip.
                music_entry.GetComponent<Button>().onClick.AddListener(delegate
                {
                    datatransf_script.instance.GetComponent<AudioSource>().clip = music_clip;
                    datatransf_script.instance.GetComponent<AudioSource>().Play();
                });
            }
        }
    }

    /// <summary>
    /// Shows the five saved currencies. When the save file is missing, it writes zeros without
    /// calling load_player_data.
    /// </summary>
    public void xiangzibutton()
    {
        xiangzi_plan.SetActive(true);
        // Checks for the file at persistentDataPath plus "/game_data/player_data.bin".
        if (File.Exists(Application.persistentDataPath + "/game_data/player_data.bin"))
        {
            gameobjects.player_data data = gameobjects.player_data.load_player_data();

            xiangzi_text.text = "灵魂碎片为:" + data.fragment_souls.ToString() + "\n";
            xiangzi_text.text += "大妖之力碎片为:" + data.bigspirit_power_fragment.ToString() + "\n";
            xiangzi_text.text += "幻术碎片为:" + data.huanshuyaojing_fragment.ToString() + "\n";
            xiangzi_text.text += "记忆碎片为:" + data.memory_fragment.ToString() + "\n";
            xiangzi_text.text += "天地之证为:" + data.evidence_of_tiandi.ToString() + "\n";
        }
        else
        {
            xiangzi_text.text = "灵魂碎片为:0\n";
            xiangzi_text.text += "大妖之力碎片为:0\n";
            xiangzi_text.text += "幻术碎片为:0\n";
            xiangzi_text.text += "记忆碎片为:0\n";
            xiangzi_text.text += "天地之证为:0\n";
        }
    }

    public void xiangziclose()
    {
        xiangzi_plan.SetActive(false);
    }

    /// <summary>
    /// Shows the pair at index - 1 (speaker) and index (text), then advances by 2. In the opening
    /// script, index 1 shows entries 0 and 1, and the next call shows entries 2 and 3. When the
    /// text contains "end", the box closes and index returns to 1 for the next dialogue.
    /// </summary>
    public void display_talkstring_button()
    {
        string name = get_player_name(talk_text_list[index - 1]);
        change_head_image(talk_text_list[index - 1]);
        // The display name and the line are joined with six spaces.
        talk_string.text = name + "      " + talk_text_list[index];
        // Every space, including those inside the line, becomes U+00A0, so the Text component does
        // not wrap at them.
        talk_string.text = talk_string.text.Replace(" ", "\u00A0");
        if (talk_text_list[index].Contains("end"))
        {
            talk_text_box.SetActive(false);
            // is_zhujue was set by whatever started this dialogue; the zhujue panel opens only
            // once the dialogue ends.
            if (is_zhujue)
            {
                zhujue_plane.SetActive(true);
                is_zhujue = false;
            }

            // Entry index - 2 is the last spoken line. When it is the final line of the opening
            // script, the black cover is removed.
            if (talk_text_list[index-2].Contains("嗯，辛苦你了焚谷"))
            {
                first_plot_black_plane.SetActive(false);
            }

            // Reset so the next dialogue, which refills talk_text_list from position 0, starts at
            // its first pair.
            index = 1;
        }
        else
        {
            index += 2;
        }
    }

    /// <summary>
    /// Turns a speaker code into a colored display name. Anything else, such as the player name,
    /// "???" or an empty string, is returned unchanged. 焚谷's name follows the same plot condition
    /// as its label in small_top_tips_name_start.
    /// </summary>
    string get_player_name(string name)
    {
        if (name == "fengu")
        {
            name = gameobjects.polt_data.load_polt_data().fengu_polt_process[1] >= 1
                ? "<color=#fc5e5e>顾舒</color>"
                : "<color=#fc5e5e>焚谷</color>";
        }
        else if (name == "wanhua")
        {
            return "<color=#b7ee6f>万华</color>";
        }
        else if (name == "shenji")
        {
            return "<color=#5ee6fc>神机</color>";
        }
        else if (name == "kui")
        {
            return "<color=#000000>葵</color>";
        }

        return name;
    }

    /// <summary>
    /// Picks the portrait for the four NPC codes. The player name or "???" gets null_sprite. An
    /// empty speaker or unknown code leaves the previous portrait in place.
    /// </summary>
    void change_head_image(string name)
    {
        switch (name)
        {
            case "fengu":
                talk_head_image.sprite = fengu_head_picture;
                talk_head_image.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
            case "wanhua":
                talk_head_image.sprite = wanhua_head_picture;
                talk_head_image.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
            case "shenji":
                talk_head_image.sprite = shenji_head_picture;
                talk_head_image.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
            case "kui":
                talk_head_image.sprite = kui_head_picture;
                talk_head_image.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
        }

        // Checked after the switch, so it wins even if the player's name equals an NPC code.
        if (this.player_name == name || name == "???")
        {
            talk_head_image.sprite = null_sprite;
            talk_head_image.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Maps a speaker code string to the matching player_types value and starts that dialogue.
    /// Unknown strings do nothing.
    /// </summary>
    public void talk_button(string p)
    {
        switch (p)
        {
            case "fengu":
                player_role_talk_system.use_talk_system(gameobjects.player_types.fengu);
                break;
            case "wanhua":
                player_role_talk_system.use_talk_system(gameobjects.player_types.wanhua);
                break;
            case "shenji":
                player_role_talk_system.use_talk_system(gameobjects.player_types.shenji);
                break;
            case "kui":
                player_role_talk_system.use_talk_system(gameobjects.player_types.kui);
                break;
            case "zhujue":
                player_role_talk_system.use_talk_system(gameobjects.player_types.zhujue);
                break;
        }
    }

    /// <summary>
    /// Runs only while the global save says the opening has not been shown. It covers the room with
    /// a black plane, fills talk_text_list with speaker/text pairs ending in two "end" entries,
    /// shows the first pair, and marks the opening as seen.
    /// </summary>
    void first_plot()
    {
        gameobjects.global_data data = gameobjects.global_data.load_global_data();
        if (!data.is_first_plot)
        {
            first_plot_black_plane.SetActive(true);
            // Cleared so the opening pairs start at position 0, which matches index 1.
            talk_text_list.Clear();
            talk_text_box.SetActive(true);
            talk_text_list.Add("???");
            talk_text_list.Add("元嘉十年，胤朝皇帝听从人偶师的谗言使人偶遍布于胤朝上下，导致魔罗力量大涨肆虐天下。");
            talk_text_list.Add("???");
            talk_text_list.Add("后有胤朝皇族流落民间的皇子" + player_name +
                               "授领天命降伏魔罗并将以焚谷为首的，神机，万华等邪恶人偶一并封印。");
            talk_text_list.Add("???");
            talk_text_list.Add("在紫宸宫中击杀昏君后加冕为胤朝皇帝，史称后胤。");
            talk_text_list.Add("???");
            talk_text_list.Add("然而这就是你的选择吗，你已经忘记我们了么......");
            talk_text_list.Add("???");
            talk_text_list.Add("请想起来，不要忘记我们......");
            // An empty speaker shows no name, and change_head_image keeps the previous portrait.
            talk_text_list.Add("");
            talk_text_list.Add("一缕青烟仿佛飘出你的脑海...");
            talk_text_list.Add(player_name);
            talk_text_list.Add("是谁！刚刚好像是殷离的声音，她说我成为了...");
            talk_text_list.Add(player_name);
            talk_text_list.Add("是成为了什么...忘的好快，已经什么都不记得了，真是一场奇怪的梦。");
            talk_text_list.Add("");
            talk_text_list.Add("咚咚咚(敲门声)");
            talk_text_list.Add("fengu");
            talk_text_list.Add(player_name + "，都日上三竿了还不起来。");
            talk_text_list.Add("fengu");
            talk_text_list.Add("昨夜西方离火闪动是因为有强大的妖物与祸斗发生了争斗导致的，");
            talk_text_list.Add("fengu");
            talk_text_list.Add("我过去的时候那个妖物已经消失了，只降伏了祸斗。");
            talk_text_list.Add("fengu");
            talk_text_list.Add("顺便带了些野猪肉回来，快出来吃吧。");
            talk_text_list.Add(player_name);
            talk_text_list.Add("嗯，辛苦你了焚谷。");
            // The closing pair is two "end" entries, so a speaker slot still exists when index
            // reaches the final text.
            talk_text_list.Add("end");
            talk_text_list.Add("end");
            // Shows the first pair through the player_role instance that FindObjectOfType returns.
            FindObjectOfType<player_role>().display_talkstring_button();
            // Saved as seen right after the first pair, so leaving during the opening does not
            // replay it on the next start.
            data.is_first_plot = true;
            gameobjects.global_data.save_global_data(data);
        }
    }

    public void big_spiritbutton()
    {
        big_spirit_plan.SetActive(true);
    }

    public void big_spiritclose()
    {
        big_spirit_plan.SetActive(false);
    }

    /// <summary>
    /// 前往幻术妖境
    /// </summary>
    public void to_world_of_magic_sprite()
    {
        // Fetched before loading, while the camera still exists.
        GameObject main_camera = GameObject.FindGameObjectWithTag("MainCamera");
        // game_mode is set on the shared datatransf_script instance before loading scene 5, the
        // same index that pass_door loads.
        datatransf_script.instance.game_mode = gameobjects.game_modes.world_of_magic_sprite;
        SceneManager.LoadScene(5);
        // Destroyed after LoadScene is called; the load itself completes on the next frame.
        Destroy(main_camera);
    }

    /// <summary>
    /// Applies the flag with SetActive and then flips it, so consecutive calls alternate between
    /// open and close.
    /// </summary>
    public void selectreward_button()
    {
        select_reward_plan.SetActive(select_reward_active);
        select_reward_active = !select_reward_active;
    }

    /// <summary>
    /// Opening the pass panel also closes the select panel through selectreward_button, and closing
    /// the pass panel reopens it. Closing clears now_get_reward_id, and opening resets the prompt
    /// text. Trace: with the select panel shown, the first call hides it and shows the pass panel,
    /// and the next call does the reverse.
    /// </summary>
    public void getpassreward_button()
    {
        selectreward_button();
        if (!get_pass_reward_active)
        {
            now_get_reward_id = 0;
        }
        else
        {
            reward_info_text.text = "少侠你想兑换什么呢";
        }

        get_pass_reward_plan.SetActive(get_pass_reward_active);
        get_pass_reward_active = !get_pass_reward_active;
    }

    /// <summary>
    /// Remembers the item and shows its name, an owned mark and its cost. Costs in
    /// evidence_of_tiandi are: item 1 needs 2, item 2 needs 1, item 3 needs 3, item 4 needs 4, item
    /// 5 needs 1 and item 7 needs 1. Item 6 costs 4000 fragment_souls. Items 5 and 6 both give one
    /// memory fragment.
    /// </summary>
    public void reward_item_button(int value)
    {
        now_get_reward_id = value;
        gameobjects.player_data data = gameobjects.player_data.load_player_data();
        switch (value)
        {
            case 1:
                reward_info_text.text = "随行宠物：飞猪";
                if (data.fly_pig)
                {
                    reward_info_text.text += "(已拥有)";
                }

                reward_info_text.text += "\n需要两个天地之证兑换";
                break;
            case 2:
                reward_info_text.text = "随行宠物：小蛇";
                if (data.snake)
                {
                    reward_info_text.text += "(已拥有)";
                }

                reward_info_text.text += "\n需要一个天地之证兑换";
                break;
            case 3:
                reward_info_text.text = "随行宠物：幽灵骨";
                if (data.bone_head)
                {
                    reward_info_text.text += "(已拥有)";
                }

                reward_info_text.text += "\n需要三个天地之证兑换";
                break;
            case 4:
                reward_info_text.text = "万华皮肤：仙紫";
                if (data.wanhua_skin1_xianzi)
                {
                    reward_info_text.text += "(已拥有)";
                }

                reward_info_text.text += "\n需要四个天地之证兑换";
                break;
            case 5:
                reward_info_text.text = "记忆碎片";
                reward_info_text.text += "\n需要一个天地之证兑换\n可以解锁记忆卡";
                break;
            case 6:
                reward_info_text.text = "记忆碎片";
                reward_info_text.text += "\n需要四千灵魂碎片兑换\n可以解锁记忆卡";
                break;
            case 7:
                reward_info_text.text = "随行宠物：小爆竹";
                if (data.small_firecracker)
                {
                    reward_info_text.text += "(已拥有)";
                }
                reward_info_text.text += "\n可以在战斗时将它做为炸弹甩出去炸伤妖物(神机提供技术支持)";
                reward_info_text.text += "\n需要一个天地之证兑换";
                break;
        }
    }

    /// <summary>
    /// Charges the chosen item's price and grants it when the balance covers it. The data is
    /// written back in every case, unchanged when the balance is short. Example: item 3 with 5
    /// evidence_of_tiandi leaves 2 and sets bone_head.
    /// </summary>
    public void sure_reward()
    {
        // now_get_reward_id stays 0 until an item is picked, and getpassreward_button resets it to
        // 0 when the panel closes.
        if (now_get_reward_id == 0)
        {
            reward_info_text.text = "请选择要兑换的物品";
            return;
        }

        gameobjects.player_data data = gameobjects.player_data.load_player_data();
        switch (now_get_reward_id)
        {
            case 1:
                if (data.evidence_of_tiandi >= 2)
                {
                    data.fly_pig = true;
                    data.evidence_of_tiandi -= 2;
                    reward_info_text.text = "兑换成功";
                }
                else
                {
                    reward_info_text.text = "天地之证不足";
                }
                break;
            case 2:
                if (data.evidence_of_tiandi >= 1)
                {
                    data.snake = true;
                    data.evidence_of_tiandi -= 1;
                    reward_info_text.text = "兑换成功";
                }
                else
                {
                    reward_info_text.text = "天地之证不足";
                }
                break;
            case 3:
                if (data.evidence_of_tiandi >= 3)
                {
                    data.bone_head = true;
                    data.evidence_of_tiandi -= 3;
                    reward_info_text.text = "兑换成功";
                }
                else
                {
                    reward_info_text.text = "天地之证不足";
                }
                break;
            case 4:
                if (data.evidence_of_tiandi >= 4)
                {
                    data.wanhua_skin1_xianzi = true;
                    data.evidence_of_tiandi -= 4;
                    reward_info_text.text = "兑换成功";
                }
                else
                {
                    reward_info_text.text = "天地之证不足";
                }
                break;
            case 5:
                if (data.evidence_of_tiandi >= 1)
                {
                    data.evidence_of_tiandi -= 1;
                    data.memory_fragment += 1;
                    reward_info_text.text = "兑换成功";
                }
                else
                {
                    reward_info_text.text = "天地之证不足";
                }

                break;
            case 6:
                if (data.fragment_souls >= 4000)
                {
                    data.fragment_souls -= 4000;
                    data.memory_fragment += 1;
                    reward_info_text.text = "兑换成功";
                }
                else
                {
                    reward_info_text.text = "灵魂碎片不足";
                }

                break;
            case 7:
                if (data.evidence_of_tiandi >= 1)
                {
                    data.small_firecracker = true;
                    data.evidence_of_tiandi -= 1;
                    reward_info_text.text = "兑换成功";
                }
                else
                {
                    reward_info_text.text = "天地之证不足";
                }
                break;
        }
        gameobjects.player_data.save_player_data(data);
    }

    /// <summary>
    /// Like getpassreward_button, it toggles the select panel and its own panel. It always switches
    /// to the general tab and refreshes the texts.
    /// </summary>
    public void gethuanshuyaojingreward_button()
    {
        selectreward_button();
        get_huanshuyaojing_reward_plan.SetActive(get_huanshuyaojing_reward_active);
        get_huanshuyaojing_reward_active = !get_huanshuyaojing_reward_active;
        get_huanshuyaojing_reward_currency_small_button();
    }

    /// <summary>
    /// The tab methods switch panels before redrawing, because huanshuyaojing_reward_text_display
    /// chooses its lines by which tab is active.
    /// </summary>
    public void get_huanshuyaojing_reward_currency_small_button()
    {
        get_huanshuyaojing_reward_currency_small_plan.SetActive(true);
        get_huanshuyaojing_reward_character_small_plan.SetActive(false);
        huanshuyaojing_reward_text_display();
    }

    public void get_huanshuyaojing_reward_character_small_button()
    {
        get_huanshuyaojing_reward_currency_small_plan.SetActive(false);
        get_huanshuyaojing_reward_character_small_plan.SetActive(true);
        huanshuyaojing_reward_text_display();
    }

    /// <summary>
    /// Spends huanshuyaojing_fragment for one level of the named upgrade. Costs and caps: hp,
    /// attack, movespeed, attackspeed and ballspeed cost 2 each up to level 10; wanhua_life_power
    /// costs 3 up to 10; launcher_count and launcher_recovery_speed cost 4 up to 5; gang_air costs
    /// 5 up to 2. Example: hp_lv 9 with 3 fragments becomes level 10 with 1 left, and the next
    /// click shows the max-level tip. Unknown tags change nothing.
    /// </summary>
    public void get_huanshuyaojing_reward_add_button(string tag)
    {
        gameobjects.player_data data = gameobjects.player_data.load_player_data();
        switch (tag)
        {
            case "hp":
                if (data.hp_lv < 10)
                {
                    if (data.huanshuyaojing_fragment >= 2)
                    {
                        data.huanshuyaojing_fragment -= 2;
                        data.hp_lv++;
                    }
                    else
                    {
                        datatransf_script.global_tips_display("幻术碎片数量不足", 1, 1, 1);
                    }
                }
                else
                {
                    datatransf_script.global_tips_display("已到满级", 1, 1, 1);
                }

                break;
            case "attack":
                if (data.attack_lv < 10)
                {
                    if (data.huanshuyaojing_fragment >= 2)
                    {
                        data.huanshuyaojing_fragment -= 2;
                        data.attack_lv++;
                    }
                    else
                    {
                        datatransf_script.global_tips_display("幻术碎片数量不足", 1, 1, 1);
                    }
                }
                else
                {
                    datatransf_script.global_tips_display("已到满级", 1, 1, 1);
                }

                break;
            case "movespeed":
                if (data.movespeed_lv < 10)
                {
                    if (data.huanshuyaojing_fragment >= 2)
                    {
                        data.huanshuyaojing_fragment -= 2;
                        data.movespeed_lv++;
                    }
                    else
                    {
                        datatransf_script.global_tips_display("幻术碎片数量不足", 1, 1, 1);
                    }
                }
                else
                {
                    datatransf_script.global_tips_display("已到满级", 1, 1, 1);
                }

                break;
            case "attackspeed":
                if (data.attackspeed_lv < 10)
                {
                    if (data.huanshuyaojing_fragment >= 2)
                    {
                        data.huanshuyaojing_fragment -= 2;
                        data.attackspeed_lv++;
                    }
                    else
                    {
                        datatransf_script.global_tips_display("幻术碎片数量不足", 1, 1, 1);
                    }
                }
                else
                {
                    datatransf_script.global_tips_display("已到满级", 1, 1, 1);
                }

                break;
            case "ballspeed":
                if (data.ballspeed_lv < 10)
                {
                    if (data.huanshuyaojing_fragment >= 2)
                    {
                        data.huanshuyaojing_fragment -= 2;
                        data.ballspeed_lv++;
                    }
                    else
                    {
                        datatransf_script.global_tips_display("幻术碎片数量不足", 1, 1, 1);
                    }
                }
                else
                {
                    datatransf_script.global_tips_display("已到满级", 1, 1, 1);
                }

                break;
            case "wanhua_life_power":
                if (data.wanhua_lifepower_lv < 10)
                {
                    if (data.huanshuyaojing_fragment >= 3)
                    {
                        data.huanshuyaojing_fragment -= 3;
                        data.wanhua_lifepower_lv++;
                    }
                    else
                    {
                        datatransf_script.global_tips_display("幻术碎片数量不足", 1, 1, 1);
                    }
                }
                else
                {
                    datatransf_script.global_tips_display("已到满级", 1, 1, 1);
                }

                break;
            case "launcher_count":
                if (data.launcher_count_lv < 5)
                {
                    if (data.huanshuyaojing_fragment >= 4)
                    {
                        data.huanshuyaojing_fragment -= 4;
                        data.launcher_count_lv++;
                    }
                    else
                    {
                        datatransf_script.global_tips_display("幻术碎片数量不足", 1, 1, 1);
                    }
                }
                else
                {
                    datatransf_script.global_tips_display("已到满级", 1, 1, 1);
                }

                break;
            case "launcher_recovery_speed":
                if (data.launcher_recovery_speed_lv < 5)
                {
                    if (data.huanshuyaojing_fragment >= 4)
                    {
                        data.huanshuyaojing_fragment -= 4;
                        data.launcher_recovery_speed_lv++;
                    }
                    else
                    {
                        datatransf_script.global_tips_display("幻术碎片数量不足", 1, 1, 1);
                    }
                }
                else
                {
                    datatransf_script.global_tips_display("已到满级", 1, 1, 1);
                }

                break;
            case "gang_air":
                if (data.gang_air_remove_attack_lv < 2)
                {
                    if (data.huanshuyaojing_fragment >= 5)
                    {
                        data.huanshuyaojing_fragment -= 5;
                        data.gang_air_remove_attack_lv++;
                    }
                    else
                    {
                        datatransf_script.global_tips_display("幻术碎片数量不足", 1, 1, 1);
                    }
                }
                else
                {
                    datatransf_script.global_tips_display("已到满级", 1, 1, 1);
                }

                break;
        }
        // Saved even when nothing changed; the texts are then redrawn from freshly loaded data.
        gameobjects.player_data.save_player_data(data);
        huanshuyaojing_reward_text_display();
    }

    /// <summary>
    /// Writes level lines into whichever tab is active: five lines for the general tab and four for
    /// the character tab. Text slots beyond those counts are left as they were. The fragment count
    /// is updated on both tabs.
    /// </summary>
    void huanshuyaojing_reward_text_display()
    {
        gameobjects.player_data data = gameobjects.player_data.load_player_data();
        if (get_huanshuyaojing_reward_currency_small_plan.activeSelf)
        {
            for (int i = 0; i < display_huanshuyaojing_currency_reward_texts.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        display_huanshuyaojing_currency_reward_texts[i].text =
                            "人偶生命强化LV" + data.hp_lv.ToString() + "(初始生命增加,需要两个幻术碎片)";
                        break;
                    case 1:
                        display_huanshuyaojing_currency_reward_texts[i].text =
                            "人偶攻击强化LV" + data.attack_lv.ToString() + "(初始攻击增加,需要两个幻术碎片)";
                        break;
                    case 2:
                        display_huanshuyaojing_currency_reward_texts[i].text =
                            "人偶移动速度强化LV" + data.movespeed_lv.ToString() + "(初始移动速度增加,需要两个幻术碎片)";
                        break;
                    case 3:
                        display_huanshuyaojing_currency_reward_texts[i].text =
                            "人偶攻击速度强化LV" + data.attackspeed_lv.ToString() + "(初始攻击速度增加,需要两个幻术碎片)";
                        break;
                    case 4:
                        display_huanshuyaojing_currency_reward_texts[i].text =
                            "人偶弹道速度强化LV" + data.ballspeed_lv.ToString() + "(初始弹道速度增加,需要两个幻术碎片)";
                        break;
                }
            }
        }
        else
        {
            for (int i = 0; i < display_huanshuyaojing_character_reward_texts.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        display_huanshuyaojing_character_reward_texts[i].text =
                            "万华生命能量强化LV" + data.wanhua_lifepower_lv.ToString() + "(初始生命能量增加,需要三个幻术碎片)";
                        break;
                    case 1:
                        display_huanshuyaojing_character_reward_texts[i].text =
                            "神机灵石灵气容量强化LV" + data.launcher_count_lv.ToString() + "(灵气容量增加,需要四个幻术碎片)";
                        break;
                    case 2:
                        display_huanshuyaojing_character_reward_texts[i].text =
                            "神机灵石灵气回复强化LV" + data.launcher_recovery_speed_lv.ToString() + "(灵气回复速度增加,需要四个幻术碎片)";
                        break;
                    case 3:
                        display_huanshuyaojing_character_reward_texts[i].text =
                            "神机罡气强化LV" + data.gang_air_remove_attack_lv.ToString() + "(罡气抵消伤害增加,需要五个幻术碎片)";
                        break;
                }
            }
        }

        now_huanshuyaojing_fargment_num.text = "幻术碎片：" + data.huanshuyaojing_fragment.ToString();
    }

    //设置逻辑
    public void setting_button()
    {
        // The stored volume is copied into the slider only when the panel opens. Setting the
        // slider value fires onValueChanged, which calls change_volume.
        if (setting_planbool)
        {
            volume_slider.value = gameobjects.user_settings_data.load_user_settings_data().music_volume;
        }
        setting_plan.SetActive(setting_planbool);
        setting_planbool = !setting_planbool;
    }

    public void continue_game()
    {
        // Resets the toggle so the next setting_button call opens the panel.
        setting_planbool = true;
        setting_plan.SetActive(false);
    }

    public void close_game()
    {
        Application.Quit();
    }

    //记忆卡系统
    void open_close_memory_card_main_plane()
    {
        // Toggles the main memory card panel. On opening, it clears the selected character and
        // writes the player name vertically. Names longer than two characters get one character
        // per line; two-character names get an empty line between the characters; a single
        // character stands alone; an empty name leaves the text empty. Example: "AB" becomes
        // "A\n\nB".
        memory_card_main_plane.SetActive(!memory_card_main_plane.activeSelf);
        if (memory_card_main_plane.activeSelf)
        {
            now_select_plot_name = "";
            char[] name_char = player_name.ToCharArray();
            zhujue_memory_card_name_text.text = "";
            if (name_char.Length > 2)
            {
                for (int i = 0; i < name_char.Length; i++)
                {
                    zhujue_memory_card_name_text.text += name_char[i].ToString();
                    if (i != name_char.Length - 1)
                    {
                        zhujue_memory_card_name_text.text += "\n";
                    }
                }
            }
            else
            {
                if (name_char.Length == 1)
                {
                    zhujue_memory_card_name_text.text = name_char[0].ToString();
                }

                if (name_char.Length == 2)
                {
                    zhujue_memory_card_name_text.text =
                        name_char[0].ToString() + "\n" + "\n" + name_char[1].ToString();
                }
            }
        }
    }

    /// <summary>
    /// Selects the character by its code and opens the child panel. The code must be one of the
    /// values display_memory_card_plane_polt handles, or no chapter buttons appear.
    /// </summary>
    public void memory_card_plane_polt_button(string name)
    {
        now_select_plot_name = name;
        memory_card_child_plane.SetActive(true);
        display_memory_card_plane_polt();
    }
    
    void close_memory_card_child_plane_button()
    {
        // Clearing the selection keeps a later unlock from acting on a character whose panel is
        // closed.
        now_select_plot_name = "";
        memory_card_child_plane.SetActive(false);
    }

    /// <summary>
    /// 显示记忆卡界面
    /// </summary>
    void display_memory_card_plane_polt()
    {
        // Clears the chapter buttons and the section entries, then builds one button per chapter
        // of the selected character. The chapter count is the length of that character's polt_num
        // array, and each button passes its 0-based chapter to other_polt_button.
        foreach (Transform child in polt_name_buttons_parent)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in polt_info_unlockbutton_parent)
        {
            Destroy(child.gameObject);
        }
        switch (now_select_plot_name)
        {
            case "fengu":
                for (int i = 0; i < gameobjects.polt_class.fengu_polt_num.Length; i++)
                {
                    var b = Instantiate(polt_name_button, polt_name_buttons_parent);
                    b.GetComponentInChildren<Text>().text = "";
                    // Chapters 1 to 9 get numerals; a tenth or later chapter is labeled with the
                    // default "零".
                    switch (i + 1)
                    {
                        case 1:
                            b.GetComponentInChildren<Text>().text += "一、阳云";
                            break;
                        case 2:
                            b.GetComponentInChildren<Text>().text += "二、顾舒";
                            break;
                        case 3:
                            b.GetComponentInChildren<Text>().text += "三、神之印";
                            break;
                        case 4:
                            b.GetComponentInChildren<Text>().text += "四、试探";
                            break;
                        case 5:
                            b.GetComponentInChildren<Text>().text += "五";
                            break;
                        case 6:
                            b.GetComponentInChildren<Text>().text += "六";
                            break;
                        case 7:
                            b.GetComponentInChildren<Text>().text += "七";
                            break;
                        case 8:
                            b.GetComponentInChildren<Text>().text += "八";
                            break;
                        case 9:
                            b.GetComponentInChildren<Text>().text += "九";
                            break;
                        default:
                            b.GetComponentInChildren<Text>().text += "零";
                            break;
                    }

                    int id = i;
                    b.GetComponent<Button>().onClick.AddListener(delegate { other_polt_button(id); });
                }
                break;
            case "wanhua":
                for (int i = 0; i < gameobjects.polt_class.wanhua_polt_num.Length; i++)
                {
                    var b = Instantiate(polt_name_button, polt_name_buttons_parent);
                    b.GetComponentInChildren<Text>().text = "万华·";
                    switch (i + 1)
                    {
                        case 1:
                            b.GetComponentInChildren<Text>().text += "一";
                            break;
                        case 2:
                            b.GetComponentInChildren<Text>().text += "二";
                            break;
                        case 3:
                            b.GetComponentInChildren<Text>().text += "三";
                            break;
                        case 4:
                            b.GetComponentInChildren<Text>().text += "四";
                            break;
                        case 5:
                            b.GetComponentInChildren<Text>().text += "五";
                            break;
                        case 6:
                            b.GetComponentInChildren<Text>().text += "六";
                            break;
                        case 7:
                            b.GetComponentInChildren<Text>().text += "七";
                            break;
                        case 8:
                            b.GetComponentInChildren<Text>().text += "八";
                            break;
                        case 9:
                            b.GetComponentInChildren<Text>().text += "九";
                            break;
                        default:
                            b.GetComponentInChildren<Text>().text += "零";
                            break;
                    }

                    int id = i;
                    b.GetComponent<Button>().onClick.AddListener(delegate { other_polt_button(id); });
                }

                break;
            case "shenji":
                for (int i = 0; i < gameobjects.polt_class.shenji_polt_num.Length; i++)
                {
                    var b = Instantiate(polt_name_button, polt_name_buttons_parent);
                    b.GetComponentInChildren<Text>().text = "神机·";
                    switch (i + 1)
                    {
                        case 1:
                            b.GetComponentInChildren<Text>().text += "一";
                            break;
                        case 2:
                            b.GetComponentInChildren<Text>().text += "二";
                            break;
                        case 3:
                            b.GetComponentInChildren<Text>().text += "三";
                            break;
                        case 4:
                            b.GetComponentInChildren<Text>().text += "四";
                            break;
                        case 5:
                            b.GetComponentInChildren<Text>().text += "五";
                            break;
                        case 6:
                            b.GetComponentInChildren<Text>().text += "六";
                            break;
                        case 7:
                            b.GetComponentInChildren<Text>().text += "七";
                            break;
                        case 8:
                            b.GetComponentInChildren<Text>().text += "八";
                            break;
                        case 9:
                            b.GetComponentInChildren<Text>().text += "九";
                            break;
                        default:
                            b.GetComponentInChildren<Text>().text += "零";
                            break;
                    }

                    int id = i;
                    b.GetComponent<Button>().onClick.AddListener(delegate { other_polt_button(id); });
                }

                break;
            case "kui":
                for (int i = 0; i < gameobjects.polt_class.kui_polt_num.Length; i++)
                {
                    var b = Instantiate(polt_name_button, polt_name_buttons_parent);
                    b.GetComponentInChildren<Text>().text = "葵·";
                    switch (i + 1)
                    {
                        case 1:
                            b.GetComponentInChildren<Text>().text += "一";
                            break;
                        case 2:
                            b.GetComponentInChildren<Text>().text += "二";
                            break;
                        case 3:
                            b.GetComponentInChildren<Text>().text += "三";
                            break;
                        case 4:
                            b.GetComponentInChildren<Text>().text += "四";
                            break;
                        case 5:
                            b.GetComponentInChildren<Text>().text += "五";
                            break;
                        case 6:
                            b.GetComponentInChildren<Text>().text += "六";
                            break;
                        case 7:
                            b.GetComponentInChildren<Text>().text += "七";
                            break;
                        case 8:
                            b.GetComponentInChildren<Text>().text += "八";
                            break;
                        case 9:
                            b.GetComponentInChildren<Text>().text += "九";
                            break;
                        default:
                            b.GetComponentInChildren<Text>().text += "零";
                            break;
                    }

                    int id = i;
                    b.GetComponent<Button>().onClick.AddListener(delegate { other_polt_button(id); });
                }

                break;
            case "zhujue":
                for (int i = 0; i < gameobjects.polt_class.zhujue_polt_num.Length; i++)
                {
                    var b = Instantiate(polt_name_button, polt_name_buttons_parent);
                    b.GetComponentInChildren<Text>().text = player_name + "·";
                    switch (i + 1)
                    {
                        case 1:
                            b.GetComponentInChildren<Text>().text += "一";
                            break;
                        case 2:
                            b.GetComponentInChildren<Text>().text += "二";
                            break;
                        case 3:
                            b.GetComponentInChildren<Text>().text += "三";
                            break;
                        case 4:
                            b.GetComponentInChildren<Text>().text += "四";
                            break;
                        case 5:
                            b.GetComponentInChildren<Text>().text += "五";
                            break;
                        case 6:
                            b.GetComponentInChildren<Text>().text += "六";
                            break;
                        case 7:
                            b.GetComponentInChildren<Text>().text += "七";
                            break;
                        case 8:
                            b.GetComponentInChildren<Text>().text += "八";
                            break;
                        case 9:
                            b.GetComponentInChildren<Text>().text += "九";
                            break;
                        default:
                            b.GetComponentInChildren<Text>().text += "零";
                            break;
                    }

                    int id = i;
                    b.GetComponent<Button>().onClick.AddListener(delegate { other_polt_button(id); });
                }

                break;
            case "canzhang":
                // Side stories start at list index 1, so entry 0 of the name list is skipped. Each
                // button passes its list index, which is also the id stored in
                // canzhang_polt_process.
                for (int i = 1; i < polt_canzhang_name_string_list.Count; i++)
                {
                    var b = Instantiate(polt_name_button, polt_name_buttons_parent);
                    b.GetComponentInChildren<Text>().text = polt_canzhang_name_string_list[i];
                    //展示按钮
                    int id = i;
                    b.GetComponent<Button>().onClick.AddListener((() => { canzhang_polt_button(id); }));
                }

                break;
        }
    }

    /// <summary>
    /// 记忆卡对话解锁按钮
    /// </summary>
    /// <param name="chapter"></param>
    void other_polt_button(int chapter)
    {
        // Shows one chapter: unlocked sections as text, then one unlock button per locked section.
        // A chapter whose polt_num entry is 0 shows a single disabled placeholder instead.
        // Example: polt_num 5 with saved progress 2 shows 2 text entries and 3 unlock buttons.
        foreach (Transform child in polt_info_unlockbutton_parent)
        {
            Destroy(child.gameObject);
        }

        switch (now_select_plot_name)
        {
            case "fengu":
                if (gameobjects.polt_class.fengu_polt_num[chapter] == 0)
                {
                    var unlock_button = Instantiate(polt_info_unlock_button, polt_info_unlockbutton_parent);
                    unlock_button.GetComponentInChildren<Text>().text = "暂未开启，敬请期待";
                    unlock_button.GetComponent<Button>().interactable = false;
                    return;
                }

                break;
            case "wanhua":
                if (gameobjects.polt_class.wanhua_polt_num[chapter] == 0)
                {
                    var unlock_button = Instantiate(polt_info_unlock_button, polt_info_unlockbutton_parent);
                    unlock_button.GetComponentInChildren<Text>().text = "暂未开启，敬请期待";
                    unlock_button.GetComponent<Button>().interactable = false;
                    return;
                }

                break;
            case "shenji":
                if (gameobjects.polt_class.shenji_polt_num[chapter] == 0)
                {
                    var unlock_button = Instantiate(polt_info_unlock_button, polt_info_unlockbutton_parent);
                    unlock_button.GetComponentInChildren<Text>().text = "暂未开启，敬请期待";
                    unlock_button.GetComponent<Button>().interactable = false;
                    return;
                }

                break;
            case "kui":
                if (gameobjects.polt_class.kui_polt_num[chapter] == 0)
                {
                    var unlock_button = Instantiate(polt_info_unlock_button, polt_info_unlockbutton_parent);
                    unlock_button.GetComponentInChildren<Text>().text = "暂未开启，敬请期待";
                    unlock_button.GetComponent<Button>().interactable = false;
                    return;
                }

                break;
            case "zhujue":
                if (gameobjects.polt_class.zhujue_polt_num[chapter] == 0)
                {
                    var unlock_button = Instantiate(polt_info_unlock_button, polt_info_unlockbutton_parent);
                    unlock_button.GetComponentInChildren<Text>().text = "暂未开启，敬请期待";
                    unlock_button.GetComponent<Button>().interactable = false;
                    return;
                }

                break;
        }

        // Replaced by the selected character's assets in the switch below.
        TextAsset[] polt_textassets = new TextAsset[1];

        switch (now_select_plot_name)
        {
            case "fengu":
                polt_textassets = fengu_polt_textassets;
                break;
            case "wanhua":
                polt_textassets = wanhua_polt_textassets;
                break;
            case "shenji":
                polt_textassets = shenji_polt_textassets;
                break;
            case "kui":
                polt_textassets = kui_polt_textassets;
                break;
            case "zhujue":
                polt_textassets = zhujue_polt_textassets;
                break;
        }

        List<string> polt_string_list = new List<string>();
        // polt_textassets[chapter] must exist for every chapter that polt_num marks as open.
        gameobjects.polt_class.dispose_polt_textasset_data(polt_string_list, polt_textassets[chapter]);

        gameobjects.polt_data data = gameobjects.polt_data.load_polt_data();
        int now_lv = 0;
        switch (now_select_plot_name)
        {
            case "fengu":
                now_lv = data.fengu_polt_process[chapter];
                break;
            case "wanhua":
                now_lv = data.wanhua_polt_process[chapter];
                break;
            case "shenji":
                now_lv = data.shenji_polt_process[chapter];
                break;
            case "kui":
                now_lv = data.kui_polt_process[chapter];
                break;
            case "zhujue":
                now_lv = data.zhujue_polt_process[chapter];
                break;
        }

        // Progress counts sections unlocked from the start, so the first now_lv parsed entries are
        // shown, each indented with two ideographic spaces.
        for (int i = 0; i < now_lv; i++)
        {
            var info_text = Instantiate(polt_info_text, polt_info_unlockbutton_parent);
            info_text.GetComponent<Text>().text = "　　" + polt_string_list[i];
        }

        int max_unlock_num = 0;
        switch (now_select_plot_name)
        {
            case "fengu":
                max_unlock_num = gameobjects.polt_class.fengu_polt_num[chapter];
                break;
            case "wanhua":
                max_unlock_num = gameobjects.polt_class.wanhua_polt_num[chapter];
                break;
            case "shenji":
                max_unlock_num = gameobjects.polt_class.shenji_polt_num[chapter];
                break;
            case "kui":
                max_unlock_num = gameobjects.polt_class.kui_polt_num[chapter];
                break;
            case "zhujue":
                max_unlock_num = gameobjects.polt_class.zhujue_polt_num[chapter];
                break;
        }

        // Each button gets its position among the locked sections. unlock_other_polt accepts only
        // position 0, so sections open strictly in order.
        for (int i = 0; i < max_unlock_num - now_lv; i++)
        {
            var unlock_button = Instantiate(polt_info_unlock_button, polt_info_unlockbutton_parent);
            int id = i;
            int output_id = chapter;
            unlock_button.GetComponent<Button>().onClick.AddListener(delegate { unlock_other_polt(id, output_id); });
        }
    }

    /// <summary>
    /// 解锁按钮点击
    /// </summary>
    /// <param name="value"></param>
    /// <param name="polt_value"></param>
    void unlock_other_polt(int value, int polt_value)
    {
        // Unlocks the next section of a chapter for one memory fragment, then redraws the chapter.
        // Only the first locked button is accepted, and any chapter after the first also needs the
        // check below.
        gameobjects.polt_data data = gameobjects.polt_data.load_polt_data();
        if (value != 0)
        {
            datatransf_script.global_tips_display("需要解锁前一小节才能解锁该小节", 0, 0, 0);
            return;
        }

        // Defaults used when the name matches no case. polt_num starts as the fengu counts and is
        // replaced only for the other characters.
        int[] now_lv = new[] { 0 };
        int[] polt_num = gameobjects.polt_class.fengu_polt_num;
        switch (now_select_plot_name)
        {
            case "fengu":
                now_lv = data.fengu_polt_process;
                break;
            case "wanhua":
                now_lv = data.wanhua_polt_process;
                polt_num = gameobjects.polt_class.wanhua_polt_num;
                break;
            case "shenji":
                now_lv = data.shenji_polt_process;
                polt_num = gameobjects.polt_class.shenji_polt_num;
                break;
            case "kui":
                now_lv = data.kui_polt_process;
                polt_num = gameobjects.polt_class.kui_polt_num;
                break;
            case "zhujue":
                now_lv = data.zhujue_polt_process;
                polt_num = gameobjects.polt_class.zhujue_polt_num;
                break;
        }

        if (polt_value != 0)
        {
            // A chapter above 0 unlocks only once the previous chapter's progress equals its
            // section count, both of the character shown.
            if (now_lv[polt_value - 1] != polt_num[polt_value - 1])
            {
                datatransf_script.global_tips_display("需要解锁完前一章才能解锁该章节", 0, 0, 0);
                return;
            }
        }

        gameobjects.player_data data2 = gameobjects.player_data.load_player_data();
        // The fragment is spent and player data saved before the plot progress is raised and
        // saved.
        if (data2.memory_fragment > 0)
        {
            data2.memory_fragment--;
            gameobjects.player_data.save_player_data(data2);
            switch (now_select_plot_name)
            {
                case "fengu":
                    // For 焚谷 only, certain progress values announce newly opened dialogue. Each
                    // tip is keyed on the chapter and the resulting section count.
                    data.fengu_polt_process[polt_value]++;
                    if ((data.fengu_polt_process[0] == 1 || data.fengu_polt_process[0] == 5) && polt_value == 0 )
                    {
                        // The three numeric arguments are hex pairs parsed in base 16 and divided
                        // by 255, the same digits as the rich-text color of that character's name.
                        datatransf_script.global_tips_display("解锁焚谷对话",
                            float.Parse(Convert.ToInt32("fc", 16).ToString()) / 255, float.Parse(Convert.ToInt32("5e", 16).ToString()) / 255, float.Parse(Convert.ToInt32("5e", 16).ToString()) / 255);
                    }

                    if ((data.fengu_polt_process[1] == 3 || data.fengu_polt_process[1] == 7) &&
                        polt_value == 1)
                    {
                        datatransf_script.global_tips_display("解锁焚谷对话",
                            float.Parse(Convert.ToInt32("fc", 16).ToString()) / 255, float.Parse(Convert.ToInt32("5e", 16).ToString()) / 255, float.Parse(Convert.ToInt32("5e", 16).ToString()) / 255);
                    }

                    if ((data.fengu_polt_process[2] == 3 || data.fengu_polt_process[2] == 7 ||
                         data.fengu_polt_process[2] == 8) && polt_value == 2)
                    {
                        datatransf_script.global_tips_display("解锁焚谷对话",
                            float.Parse(Convert.ToInt32("fc", 16).ToString()) / 255, float.Parse(Convert.ToInt32("5e", 16).ToString()) / 255, float.Parse(Convert.ToInt32("5e", 16).ToString()) / 255);
                    }
                    
                    if ((data.fengu_polt_process[3] == 3 ) &&
                        polt_value == 3)
                    {
                        datatransf_script.global_tips_display("解锁焚谷对话",
                            float.Parse(Convert.ToInt32("fc", 16).ToString()) / 255, float.Parse(Convert.ToInt32("5e", 16).ToString()) / 255, float.Parse(Convert.ToInt32("5e", 16).ToString()) / 255);
                    }
                    
                    // In chapter 4 (index 3), reaching section 1 announces 万华 dialogue and
                    // reaching section 4 announces the player's dialogue.
                    if (data.fengu_polt_process[3] == 1 &&
                        polt_value == 3)
                    {
                        datatransf_script.global_tips_display("解锁万华对话",
                            float.Parse(Convert.ToInt32("b7", 16).ToString()) / 255, float.Parse(Convert.ToInt32("ee", 16).ToString()) / 255, float.Parse(Convert.ToInt32("6f", 16).ToString()) / 255);
                    }
                    if (data.fengu_polt_process[3] == 4 &&
                        polt_value == 3)
                    {
                        datatransf_script.global_tips_display("解锁"+this.player_name+"对话",
                            0, 0, 0);
                    }
                    
                    break;
                case "wanhua":
                    data.wanhua_polt_process[polt_value]++;
                    break;
                case "shenji":
                    data.shenji_polt_process[polt_value]++;
                    break;
                case "kui":
                    data.kui_polt_process[polt_value]++;
                    break;
                case "zhujue":
                    data.zhujue_polt_process[polt_value]++;
                    break;
                    
                
            }

            // Saved, then redrawn with the same chapter, so the new section text and one fewer
            // unlock button appear at once.
            gameobjects.polt_data.save_polt_data(data);
            other_polt_button(polt_value);
        }
        else
        {
            datatransf_script.global_tips_display("记忆碎片不足", 1, 1, 1);
            return;
        }
    }
    
    
    /// <summary>
    /// Shows one side story: its text if its id is in canzhang_polt_process, otherwise a single
    /// unlock button. Unlike chapters, side stories have no order requirement.
    /// </summary>
    void canzhang_polt_button(int canzhang_index)
    {
        foreach (Transform child in polt_info_unlockbutton_parent)
        {
            Destroy(child.gameObject);
        }

        if (!gameobjects.polt_data.load_polt_data().canzhang_polt_process.Contains(canzhang_index))
        {
            var unlock_button = Instantiate(polt_info_unlock_button, polt_info_unlockbutton_parent);
            int value = canzhang_index;
            unlock_button.GetComponent<Button>().onClick.AddListener(delegate { unlock_canzhang_polt(value); });
        }
        else
        {
            var info_text = Instantiate(polt_info_text, polt_info_unlockbutton_parent);
            info_text.GetComponent<Text>().text = "　　" + polt_canzhang_info_string_list[canzhang_index];
        }
    }

    /// <summary>
    /// Costs one memory fragment. The id is added to the saved list, and the redraw replaces the
    /// unlock button with the story text.
    /// </summary>
    void unlock_canzhang_polt(int value)
    {
        gameobjects.player_data data = gameobjects.player_data.load_player_data();
        if (data.memory_fragment > 0)
        {
            data.memory_fragment--;
            gameobjects.player_data.save_player_data(data);
            gameobjects.polt_data data1 = gameobjects.polt_data.load_polt_data();
            data1.canzhang_polt_process.Add(value);
            gameobjects.polt_data.save_polt_data(data1);
            canzhang_polt_button(value);
            // Unlocking certain side stories announces newly available NPC dialogue: the ids
            // player_role_talk_system checks (1 kui, 3 fengu, 6 and 8 the hero).
            switch (value)
            {
                case 1:
                    datatransf_script.global_tips_display("解锁葵对话", 0, 0, 0);
                    break;
                case 3:
                    datatransf_script.global_tips_display("解锁焚谷对话",
                        float.Parse(Convert.ToInt32("fc", 16).ToString()) / 255, float.Parse(Convert.ToInt32("5e", 16).ToString()) / 255, float.Parse(Convert.ToInt32("5e", 16).ToString()) / 255);
                    break;
                case 6:
                    datatransf_script.global_tips_display("解锁"+this.player_name+"对话", 1, 1, 1);
                    break;
                case 8:
                    datatransf_script.global_tips_display("解锁"+this.player_name+"对话", 1, 1, 1);
                    break;
            }
        }
        else
        {
            datatransf_script.global_tips_display("记忆碎片不足", 1, 1, 1);
        }
    }

    /// <summary>
    /// Fills both side-story lists from their text assets. Start calls this before the memory card
    /// panel can read them.
    /// </summary>
    void start_dispose_polt()
    {
        gameobjects.polt_class.dispose_polt_textasset_data(polt_canzhang_info_string_list, polt_canzhang_info_textasset);
        gameobjects.polt_class.dispose_polt_textasset_data(polt_canzhang_name_string_list,polt_canzhang_name_textasset);
    }

    /// <summary>
    /// One handler both opens and closes the panel by flipping activeSelf.
    /// </summary>
    void zhujue_plane_open_close()
    {
        zhujue_plane.SetActive(!zhujue_plane.activeSelf);
    }

    /// <summary>
    /// 成就系统
    /// </summary>
    public void achievement_start(List<string> name_list ,List<string> info_list, List<string> reward_list)
    {
        // Each asset is split on '\n', and every piece, including a trailing empty one, becomes an
        // entry. List index therefore equals line position starting at 0, which matches
        // achievement ids.
        string[] strings = achievement_name_textasset.text.Split('\n');
        name_list.Clear();
        for (int i = 0; i < strings.Length; i++)
        {
            name_list.Add(strings[i]);
        }
        strings = achievement_info_textasset.text.Split('\n');
        info_list.Clear();
        for (int i = 0; i < strings.Length; i++)
        {
            info_list.Add(strings[i]);
        }
        strings = achievement_reward_textasset.text.Split('\n');
        reward_list.Clear();
        for (int i = 0; i < strings.Length; i++)
        {
            reward_list.Add(strings[i]);
        }
        achievements_list.Clear();
        // The saved list replaces the field, so the Clear above affects only the old list object.
        achievements_list = gameobjects.achievement_data.load_achievement();
        // Entries 0 to achievement_num are needed, hence the +1. Example: with achievement_num 12
        // and 10 saved entries, 3 entries with ids 10, 11 and 12 are added, giving 13.
        if (achievements_list.Count < gameobjects.achievements.achievement_num+1)
        {
            int add_num = gameobjects.achievements.achievement_num - achievements_list.Count + 1;
            for (int i = 0; i < add_num; i++)
            {
                achievements_list.Add(new gameobjects.achievements());
                // Each new entry's id is its index, keeping index and id equal.
                achievements_list[achievements_list.Count - 1].id = achievements_list.Count - 1;
            }
            // Max progress is set and the list saved only when entries were added.
            gameobjects.achievements.max_process_dual(achievements_list);
            gameobjects.achievement_data.save_achievement(achievements_list);
        }
    }

    void open_close_achievement_plane()
    { 
        // Toggles the panel. Opening builds buttons for ids 1 to achievement_num, and closing
        // destroys them, so each opening starts with a single fresh set.
        achievement_plane.SetActive(!achievement_plane.activeSelf);
        if (achievement_plane.activeSelf)
        {
            for (int i = 1; i < gameobjects.achievements.achievement_num + 1; i++)
            {
                var achievement_entry = Instantiate(achievement_button_perfab, achievement_button_transform.transform);
                // Copies the loop variable so each button keeps its own id.
                int id = i;
                achievement_entry.GetComponent<Button>().onClick.AddListener(delegate
                {
                    click_achievement(id);
                });
                achievement_entry.transform.GetChild(0).GetComponent<Text>().text = achievement_name_list[i];
            }
        }
        else
        {
            foreach (Transform each in achievement_button_transform.transform)
            {
                Destroy(each.gameObject);
            }
        }

        // Reset on both opening and closing; complete_button keeps whatever state
        // click_achievement last gave it.
        now_click_achievement_id = 0;
    }

    /// <summary>
    /// Fills the detail view from the text lists and the saved progress. Completion is offered only
    /// when progress equals max and the reward has not been claimed. Example: 3/5 disables the
    /// button, and 5/5 not yet complete enables it.
    /// </summary>
    void click_achievement(int id)
    {
        now_click_achievement_id = id;
        achievement_name_text.text = achievement_name_list[id];
        achievement_info_text.text = achievement_info_list[id];
        // Achievement 12's reward text is prefixed with the player name.
        if (id == 12)
        {
            achievement_reward_text.text = this.player_name + achievement_reward_list[id];
        }
        else
        {
            achievement_reward_text.text = achievement_reward_list[id];
        }
        achievement_process_text.text = "进度" + achievements_list[id].now_progress.ToString() + "/" + achievements_list[id].max_progress.ToString();
        if (!achievements_list[id].is_complete && achievements_list[id].now_progress ==
            achievements_list[id].max_progress)
        {
            complete_button.interactable = true;
        }
        else
        {
            complete_button.interactable = false;
        }
        
    }

    /// <summary>
    /// Marks the selected achievement claimed, grants one memory fragment for ids 4 to 10, disables
    /// the button and saves the achievement list. It relies on click_achievement having enabled the
    /// button; with nothing selected, it marks entry 0.
    /// </summary>
    void complete_achievement()
    {
        achievements_list[now_click_achievement_id].is_complete = true;
        int id = now_click_achievement_id;
        switch (id)
        {
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
                // Player data is saved on its own before the achievement list. Other ids grant
                // nothing here.
                gameobjects.player_data data = gameobjects.player_data.load_player_data();
                data.memory_fragment += 1;
                gameobjects.player_data.save_player_data(data);
                break;
        }
        complete_button.interactable = false;
        gameobjects.achievement_data.save_achievement(achievements_list);
    }
}
