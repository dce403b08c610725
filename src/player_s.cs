/*
 * Drives the player for a whole run as a scene-persistent singleton. Awake claims `instance`, then
 * builds the character from the chosen id, resets per-run item state and wires the settings, shop,
 * blacksmith and bag UI to their handlers. Each physics step runs regeneration, buff expiry,
 * pickup display, the death check, the popup queue and movement. Each rendered frame redraws
 * hearts, buff icons, money and off-screen enemy arrows. The inventory state (active prop,
 * no-point prop, passive props, material and accessory counts) lives in the item tables held here.
 * The shop, chest drops, blacksmith recipes and the settlement on clearing or dying all read and
 * change that state, and the settlements write to saved player data. The component shares state
 * with the arm, skill, select_map and datatransf_script singletons, so their instances must exist
 * before Awake runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using gameobjects;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

/// <summary>
/// Several timers here (recovery_time, gang_air_time, tanchuang_time, play_timer,
/// wanhua_deskill_timer, tip_time) count FixedUpdate calls rather than seconds. display_play_timer
/// divides by 50, which turns the count into seconds at the default 0.02 s fixed step.
/// </summary>
public class player_s : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake only when this is the single object tagged Player_s. Other scripts reach
    /// the player through it, and it stays valid across scene loads because player_start marks the
    /// object DontDestroyOnLoad.
    /// </summary>
    public static player_s instance { get; set; }
    /// <summary>
    /// 移动嵌套方法
    /// </summary>
    /// <param name="handle"></param>
    public static void handle_wait_run(Joystick handle)
    {
        // Gives visual feedback on Android only, and FixedUpdate calls it for both sticks each
        // step. While the stick is deflected, the stick's first child and that child's own child
        // get alpha 0.8 and the inner one scales to 1.2. At rest they return to alpha 0.5 and
        // scale 1. On other platforms the method changes nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            // A sum of absolute values is zero only when both axes are exactly zero, so any small
            // deflection counts as active.
            if (Mathf.Abs(handle.Horizontal) + Mathf.Abs(handle.Vertical) != 0)
            {
                handle.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.8f);
                handle.transform.GetChild(0).GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.8f);
                handle.transform.GetChild(0).GetChild(0).transform.localScale = new Vector3(1.2f, 1.2f, 1);
            }
            else
            {
                handle.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                handle.transform.GetChild(0).GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                handle.transform.GetChild(0).GetChild(0).transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }

    #region 基础变量声明

    [Header("基础变量")]
    public int id;
    /// <summary>
    /// The player's runtime stats (hp, maxhp, recovery, movespeed, gang air, buff list, shields).
    /// player_start fills it through dataset from the id and the matching entry of
    /// player_gameobjects.
    /// </summary>
    public playerclass this_player = new playerclass();
    /// <summary>
    /// Indexed by the player id in player_start, so the array must be longer than the largest id
    /// used (the switches here handle ids 1 to 7).
    /// </summary>
    public GameObject[] player_gameobjects = new GameObject[1];
    /// <summary>
    /// Current stage number; update_shop_item uses it to price the next shop refresh.
    /// </summary>
    public int now_guanqia = 1;//判断要加敌人的波数
    private GameObject MainCamera;
    public Rigidbody2D this_rigidbody;
    public GameObject enemy_perfab;
    private string[] realmap_array = new string[9];
    /// <summary>
    /// Player-side bonuses. movespeed and maxhp are fractions added to 1 and multiplied by the base
    /// value, while maxhp_value is a flat amount added after that.
    /// </summary>
    public playerzengyi this_zengyi = new playerzengyi();
    public extra_attack this_extra_attack = new extra_attack();

    [Header("提示和buffUI")]
    List<string> tips = new List<string>();
    /// <summary>
    /// Starts at 1000 so the first UI_tip call (1000 + 2 &gt;= 1000) shows a tip at once instead of
    /// after a full cycle.
    /// </summary>
    float tip_time = 1000;
    /// <summary>
    /// UI_buff reads and sets indexes 1 to 7, one per buff icon type, so that each icon is spawned
    /// only once. player_start resets every flag to false.
    /// </summary>
    public bool[] buffs_bool = new bool[8];

    [Header("击中效果音")]
    public AudioClip deattack_clip;

    [HideInInspector]
    public summonzengyi player_summonzengyi = new summonzengyi();

    [Header("受伤红闪UI")]
    public GameObject pain_red_image;

    [Header("背包体系")]
    public bag real_bag;
    public bag de_prop_bag;//被动道具背包
    public GameObject[] setting_small_plan = new GameObject[0];
    /// <summary>
    /// bag_button deactivates this collider while the bag is open and bagclose activates it again.
    /// </summary>
    public GameObject bag_collider;//不会被删除的背包敌人碰撞体
    /// <summary>
    /// The prefab arrays are indexed by item id. Pickup swaps drop props_perfab[now_prop.id] or
    /// no_point_props_perfab[id], and chest_fall picks from them by id.
    /// </summary>
    public GameObject[] props_perfab = new GameObject[1];
    public GameObject[] accessorys_perfab = new GameObject[1];
    public GameObject[] makings_perfab = new GameObject[1];
    public GameObject[] de_props_perfab = new GameObject[1];
    public GameObject[] no_point_props_perfab = new GameObject[1];
    /// <summary>
    /// Item tables indexed by id. For accessorys and makings, index 0 means "none": recipes and
    /// lists start at 1, and the arm's accessory slots use 0 for empty. no_point_props[0] is the
    /// default no-point prop that a player holds when nothing else is held.
    /// </summary>
    public prop[] props;
    public accessory[] accessorys;
    public making[] makings;
    public de_prop[] de_props;
    public no_point_prop[] no_point_props;

    [HideInInspector]
    public List<GameObject> can_pick_item_list = new List<GameObject>();

    [Header("拾取体系")]
    public GameObject pick_sys_UI;
    public GameObject pick_sys_last_button;
    public GameObject pick_sys_next_button;
    public Text pick_sys_UI_info_text;
    /// <summary>
    /// Position in can_pick_item_list. The arrow buttons move it by one, and pick_sys clamps it
    /// into 0 .. Count-1 on the next step.
    /// </summary>
    private int index_pick_list;

    [Header("铁匠体系")]
    public GameObject blacksmith_collider;

    public GameObject dead_text;

    [Header("商店体系")]
    public Sprite[] numbers;

    public Sprite[] blod_numbers;
    /// <summary>
    /// Price of the next shop refresh. It starts at 0, so the first refresh costs nothing, and
    /// update_shop_item recomputes it after each paid refresh.
    /// </summary>
    public int update_goods_num = 0;
    public Text good_info;
    public Button buy_item_button;

    /// <summary>
    /// Shop stock. Slots 0-1 hold active props, slots 2-3 hold no-point props, and slots 4-5 hold
    /// an accessory, material or passive prop. A null slot is sold out or was never filled.
    /// </summary>
    private item[] goods_item = new item[6];

    /// <summary>
    /// Children of the scene object named 奸商, in child order. display_goods and
    /// display_update_goods_num_ui use index 6 as the refresh button, so at least seven children
    /// are required.
    /// </summary>
    private GameObject[] goods_gameobjects;

    public GameObject ui__map;
    /// <summary>
    /// Grid coordinate of the current room, reset to (0,0) in player_start. UI_map centres the
    /// minimap on it and deskill_ compares it with the boss room.
    /// </summary>
    public Vector2Int now_position;

    [Header("小地图系统")]
    public GameObject small_map;
    public GameObject small_map_block;
    public Sprite[] default_map_sprites;
    public Sprite[] boss_map_sprites;
    public Sprite[] event_map_sprites;
    public Sprite[] chest_map_sprites;
    public Sprite[] small_map_way_sprite;

    /// <summary>
    /// Room for 25 minimap blocks; UI_map creates and destroys only the first 9.
    /// </summary>
    private GameObject[] small_map_blocks = new GameObject[25];
    private bool is_use_small_map = true;
    public Button fold_small_map_button;

    [Header("心型血条UI体系")]
    public Sprite[] hert_images;
    public Sprite[] kui_hert_images;
    public Sprite[] wanhua_hert_images;
    public Sprite[] fengu_hert_images;

    /// <summary>
    /// One image per heart of 20 hp each. UI_life always loops over 20 entries, so exactly 20 or
    /// more must be assigned.
    /// </summary>
    public Image[] hp_UI_heart;
    public Sprite full_heart;
    public Sprite half_heart;
    public Sprite null_heart;
    public Sprite one_fourth_heart;
    public Sprite three_fourth_heart;
    public Text hp_text;
    public Image hp_UI_head_image;

    [Header("罡气系统")]
    public Slider gang_air_slider;

    public Text gang_air_text;
    public GameObject gang_air_perfab;
    /// <summary>
    /// Created only for player ids 3 and 5 in player_start. UI_gang_air touches it only for those
    /// ids.
    /// </summary>
    private GameObject gang_air_object;

    [Header("属性显示UI")]
    public Text player_num_text;

    public Text tip_text;
    public Sprite[] buff_sprite;
    public GameObject a_buff;

    [Header("动画系统")]
    public Animator this_animator;

    public Animator bag_animator;
    /// <summary>
    /// Physics steps the popup has been active; tanchuang_display uses 0 as "ready" and 50 as
    /// "start hiding".
    /// </summary>
    private int tanchuang_time = 0;
    public Animator tanchuang_animator;
    public Text tanchuang_text;
    /// <summary>
    /// Queue of popup messages; tanchuang_display shows the head after the open delay and removes
    /// it, one message per popup cycle.
    /// </summary>
    public List<string> tanchuang_string_list = new List<string>();

    [Header("结算系统")]
    public GameObject reward_UI_gameobject;

    public Text reward_text;

    #endregion

    #region 道具系统

    [Header("道具系统")]
    public Image now_prop_image;//显示现在道具
    /// <summary>
    /// The equipped active prop, or null when none is held; use_prop does nothing while it is null.
    /// </summary>
    public prop now_prop;//现在道具

    //火斗妖魂石
    private void huodou_yaohunshi_run()
    {
        // Summons through summon.summon_creat(3) once the counter passes 20, then spends 20 of it.
        // Example: a counter at 23 summons and keeps 3. A counter of exactly 20 does not trigger.
        // While a huodou summon already exists the method returns early and the counter keeps its
        // value.
        if (huodou_yaohunshi_bool && huodou_yaohunshi_num > 20)
        {
            if (huodou_summon.summon_num > 0)
            {
                return;
            }
            summon.summon_creat(3);
            huodou_yaohunshi_num -= 20;
        }
    }

    private void xuegu_run()
    {
        // Every physics step while passive prop 20 is in the passive bag, both max hp bonuses are
        // forced back to 0. Any max hp bonus gained elsewhere is therefore cancelled on the next
        // step.
        if (de_prop_bag.bag_item.Contains(de_props[20]))
        {
            this_zengyi.maxhp = 0;
            this_zengyi.maxhp_value = 0;
        }
    }

    /// <summary>
    /// Passive props that can still appear in the shop or drop from chests; de_prop_pool_start
    /// builds it per character, and chest drops remove what they give.
    /// </summary>
    public List<de_prop> de_prop_pool;

    public Image now_no_point_prop_image; //显示现在无点数道具
    public no_point_prop now_no_point_prop; //现在无点数道具
    /// <summary>
    /// True while the no-point prop is held in place of the weapon; use_no_point_porp flips it and
    /// the object visibility with it.
    /// </summary>
    public bool is_use_no_point_prop; //是否使用无点数道具
    /// <summary>
    /// Instance parented under the arm object. Each swap destroys it and creates the new prop's
    /// object, copying the old z rotation so the aim direction is kept.
    /// </summary>
    public GameObject now_no_point_prop_object; //现在实体化的无点数道具

    public Image now_no_point_porp_ge; //无点数道具个位
    public Image now_no_point_porp_shi; //无点数道具百位
    public Image now_no_point_porp_bai; //无点数道具千位
    /// <summary>
    /// No-point props offered by the shop and chest drops; built by no_point_prop_pool_start.
    /// </summary>
    public List<no_point_prop> no_point_prop_pool;
    public Image no_point_prop_cd_image;

    public GameObject tips_arm; //武器事件提示
    [Header("武器事件提示")]
    private bool tips_arm_bool = true;
    public Image tips_arm_image;
    public Sprite[] tips_arm_images;
    public Text tips_armtext_text;
    #endregion

    #region 过场画面

    [Header("过场画面")]
    public Animator comeover_animator;
    #endregion

    #region 设置体系

    [Header("设置体系")]
    public GameObject setting_plan;
    /// <summary>
    /// Whether the settings panel is open; setting_button and continue_game flip it.
    /// </summary>
    bool setting_planbool = false;
    public Slider volume_slider;
    public Slider red_slider;
    public Slider green_slider;
    public Slider blue_slider;
    public Slider helpline_width_slider;
    public Slider helpline_length_slider;

    public Toggle helpline_toggle;
    public Toggle helpheart_toggle;
    public Slider helpheart_length_slider;
    public Toggle auto_aim_toggle;

    public Toggle FPS_toggle;
    public Toggle reverse_bow_toggle;
    public my_slider slider_change_pick_system_color_a;
    public Button kill_self_button;
    public Button enemy_reset_position_button;
    public Button player_reset_position_button;
    public my_slider slider_change_left_handle;
    public my_slider slider_change_right_handle;

    #endregion

    #region 计时器效果

    [Header("计时器效果")]
    private int play_timer;
    public bool displayer_play_time_bool;
    public Text displayer_play_time_text;
    public Button open_play_time_button;
    #endregion

    #region 特效

    [Header("特效")]
    public GameObject recovery_effects;
    public GameObject use_prop_effects;

    #endregion

    #region 背包面板

    [Header("背包面板")]
    public GameObject salt_button;
    public GameObject item_price;
    public GameObject bag_item_perfab;
    public GameObject porp_bag_item;
    public GameObject no_point_porp_bag_item;
    #endregion

    #region 被动背包面板
    [Header("被动背包面板")]
    public GameObject de_prop_bag_plan;

    public Image de_prop_bag_image;
    /// <summary>
    /// True means the next de_prop_bag_button press opens the passive bag panel.
    /// </summary>
    private bool de_prop_bag_bool = true;

    #endregion

    #region 铁匠面板
    [Header("铁匠面板")]
    public GameObject blacksmith_plane;
    [Header("铁匠配件合成")]
    public int click_accessory;
    public Transform blacksmith_able_plane;//可选择的合成材料
    public Image material1_image;//配方的材料1
    public Text material1_num_text;
    public Image material2_image;//配方的材料2
    public Text material2_num_text;
    public Button red_material_button;//红材料按钮
    public GameObject black_smith_item;
    public my_text black_smith_info;//描述
    public my_text black_smith_name;//名称
    public Button sure_compose_button;
    /// <summary>
    /// How many accessories the next successful compose gives. It is normally 1, and 2 after a 25%
    /// roll with deskill 27. Every compose attempt sets it back to 1.
    /// </summary>
    private int creat_acceaaory_num = 1;

    [Header("武器派生合成")]
    public Image arm_small_button;//武器派生按钮
    Image arm_image;
    Image arm_accessory1;
    Image arm_accessory2;
    /// <summary>
    /// Target weapon id for arm_compose; 0 means no weapon was chosen and the compose is refused.
    /// </summary>
    public int click_arm;
    [Header("红材料选择")]
    public int now_red_material_id;
    public GameObject red_material_plane;
    public GameObject red_material_able_button;
    public Sprite add_op_image;
    [HideInInspector]
    public bool xinghongjici_bool;
    [HideInInspector]
    public int xinghongjici_kill_num;
    public GameObject xinghongjici_launcher;
    public bool yezhu_can_attack = true;
    /// <summary>
    /// Ids of every red material spent on weapon upgrades this run, in order of use.
    /// </summary>
    public List<int> add_red_material_list = new List<int>();

    #endregion

    #region 旋刃升级变量
    [Header("旋刃升级变量")]
    public Text kill_power_text;
    public GameObject kill_power_UI;
    public Text kill_power_text_in_update;
    public Sprite[] can_update_boomerang_blade_sprites;
    /// <summary>
    /// Boomerang blade upgrades done so far. The 1st, 2nd and 3rd cost 20, 80 and 140 kill power,
    /// and after 3 no further upgrade is affordable.
    /// </summary>
    public int update_times = 0;
    public GameObject sure_update_boomerang_blade_button;

    /// <summary>
    /// Weapon id chosen in the boomerang blade panel; 0 blocks sure_update_boomerang_blade.
    /// </summary>
    public int now_select_boomerang_blade_id;

    /// <summary>
    /// Spendable kill power for blade upgrades, shown only for player id 6.
    /// </summary>
    [HideInInspector] public int kill_power;
    /// <summary>
    /// Raw gain that kill_power_UI_display converts into kill_power, 10 raw into 4 spendable.
    /// </summary>
    public int get_kill_power;

    public GameObject now_boomerang_blade_button;
    public GameObject update_boomerang_blade_button;
    public GameObject update_boomerang_blade_plan;
    public GameObject[] can_update_boomerang_blades;
    public Text display_boomer_blade_info_text;
   
    #endregion

    #region 成就进度
    /// <summary>
    /// This run's achievement progress, one slot per id from 0 to achievements.achievement_num. On
    /// death it is added to the saved progress.
    /// </summary>
    public int[] achievement_now_process;
    #endregion

    #region 记录击杀

    [Header("记录击杀")]
    public int kill_elite_num;//击杀精英数量
    public int kill_boss_num;//击杀Boss数量
    public int kill_ordinary_num;//击杀普通数量
    #endregion

    #region 层次记录
    [Header("层次记录")]
    public LayerMask player_layer;

    #endregion

    #region 记录金钱
    [Header("记录金钱")]
    public int money = 0;
    public Text money_num;
    public Text shop_money_num;
    #endregion

    #region 人偶皮肤

    [Header("人偶皮肤")]
    public RuntimeAnimatorController[] wanhua_skinanimator_controllers;
    #endregion

    #region 初始自动瞄准提示

    [Header("初始自动瞄准提示")]
    public GameObject first_aim_tips;
    public Button use_aim_button;
    public Button no_use_aim_button;
    #endregion

    #region 事件和宝箱系统

    [Header("事件和宝箱系统")]
    public GameObject investigation_button;
    public bool event_bool;
    public GameObject money_gameobject;
    /// <summary>
    /// Set false when a chest is opened through investigation, so further presses do not drop
    /// again.
    /// </summary>
    public bool can_get_chest_fall = true;

    #endregion

    #region 玩家头像

    [Header("玩家头像")]
    public Sprite[] fengu_head_picture;
    public Sprite[] wanhua_head_picture;
    public Sprite[] shenji_head_picture;
    public Sprite[] kui_head_picture;

    #endregion

    #region 敌人头像
    [Header("敌人头像")]
    public Sprite jingjishizhe_head_picture;
    #endregion

    #region 石戈流动机制
    public bool jingjidimian_slow;
    #endregion

    #region 最近的敌人
    /// <summary>
    /// Nearest enemy, refreshed every frame in Update; gang_air_get regenerates only while it is
    /// not null.
    /// </summary>
    public GameObject near_enemy;
    #endregion

    #region 得道变量
    public bool is_zhouyuanbuliao = false;
    #endregion

    #region 额外伤害位置
    [Header("额外伤害位置")]
    public GameObject[] extra_pain_UI_position;
    #endregion

    #region 摇杆系统
    [Header("摇杆系统")]
    public Joystick left_handle;
    public Joystick right_handle;
    public attack_button attack_button;

	#endregion

	#region 显示敌人位置
	[Header("显示敌人位置")]
    public List<GameObject> now_UI_display_enemy;
    /// <summary>
    /// Arrows from the previous frame; draw_UI_enemy_position destroys and recreates them every
    /// frame.
    /// </summary>
    public List<GameObject> enemy_UI_position_arrow;
    public GameObject UI_arrow_perfab;
	#endregion

	#region 幻术妖境相关
	[Header("幻术妖境相关")]
    public Image huanshuyaojing_add_image;
    public Text huanshuyaojing_add_text;
    public GameObject huanshuyaojing_add_object;
	public GameObject huanshuyaojing_button;

    public Slider bow_slider;
    #endregion

    #region 风古技能用
    /// <summary>
    /// Counts consecutive physics steps with zero velocity; any movement resets it.
    /// </summary>
    private int wanhua_deskill_timer = 0;
    /// <summary>
    /// True while the standing-still bonus is applied, so it is added and removed only once each.
    /// </summary>
    private bool wanhua_deskill_bool = false;
    /// <summary>
    /// The recovery amount that doubling added, kept so moving subtracts exactly that much.
    /// </summary>
    private float add_blood_recovery = 0;
    #endregion

    #region 装备被动效果变量
    [Header("装备被动效果变量")]
	public bool tianshu_book_bool = false;
	public bool huodou_yaohunshi_bool = false;
	/// <summary>
	/// Charge for the huodou summon; huodou_yaohunshi_run spends it 20 at a time.
	/// </summary>
	public int huodou_yaohunshi_num = 0;
	#endregion

	#region 背包头像显示
    [Header("背包头像显示")]
    public Image bag_head_image;
	#endregion

    /// <summary>
    /// Finds the manager by object name each call. It starts its waves, then hides the start
    /// button, so the waves cannot be started again from it.
    /// </summary>
    public void start_huashuyaojing_wave()
    {
		GameObject.Find("huanshuyaojing_map_manager").GetComponent<huanshuyaojing_map_manager>().start_waves();
		huanshuyaojing_button.SetActive(false);
    }

	/// <summary>
	/// Each frame, while hp is above 0, every old arrow is destroyed and one new arrow is made per
	/// tracked enemy. Each arrow sits where the ray from the screen centre to the enemy meets a
	/// rectangle 40 px inside the screen edge. Example on 1920×1080: an enemy at screen (2460, 840)
	/// has offset (1500, 300) and slope 0.2. The diagonal slope is 0.5625, so the arrow goes to the
	/// right side, at x = 920 and y = 184, drawn at (1880, 724) and rotated -90.
	/// </summary>
	private void draw_UI_enemy_position()
	{
        if (this_player.hp > 0)
        {
            foreach (GameObject arrow in enemy_UI_position_arrow)
            {
                Destroy(arrow);
            }
            enemy_UI_position_arrow.Clear();
            for (int i = 0; i < now_UI_display_enemy.Count; i++)
            {
                Vector2 enemy_position = default(Vector2);
                try
                {
                    // Reading the transform of a destroyed enemy throws; that entry is removed
                    // from the list and skipped.
                    enemy_position = now_UI_display_enemy[i].transform.position;
                }
                catch
                {
                    now_UI_display_enemy.RemoveAt(i);
                    continue;
                }
                Vector2 screen_position = Camera.main.WorldToScreenPoint(enemy_position);
                // Works in coordinates relative to the screen centre; Screen.width / 2 is integer
                // division.
                Vector2 offset = screen_position - new Vector2(Screen.width / 2, Screen.height / 2);
                float slope = offset.y / offset.x;
                // Slope of the line from the centre to a screen corner. A steeper ray leaves
                // through the top or bottom edge, and a flatter one through the left or right
                // edge.
                float screen_slope = (float)(Screen.height / 2) / (float)(Screen.width / 2);
                int side = 0;
                float arrow_x = 0;
                float arrow_y = 0;
                // A steep ray picks top (2) or bottom (4) from which half of the screen the enemy
                // lies in.
                if (slope > screen_slope || slope < -screen_slope)
                {
                    if (screen_position.y > Screen.height / 2)
                    {
                        side = 2;
                    }
                    else
                    {
                        side = 4;
                    }
                }
                else if (slope < screen_slope && slope > -screen_slope)
                {
                    if (screen_position.x > Screen.width / 2)
                    {
                        side = 1;
                    }
                    else
                    {
                        side = 3;
                    }
                }
                float arrow_angle = 0;
                // Sides 1 and 3 fix x at ±(half width - 40) and get y = x * slope. Sides 2 and 4
                // fix y at ±(half height - 40) and get x = y / slope. Each side has its own z
                // rotation.
                switch (side)
                {
                    case 1:
                        arrow_x = Screen.width / 2 - 40;
                        arrow_y = arrow_x * slope;
                        arrow_angle = -90;
                        break;
                    case 2:
                        arrow_y = Screen.height / 2 - 40;
                        arrow_x = arrow_y / slope;
                        arrow_angle = 0;
                        break;
                    case 3:
                        arrow_x = -Screen.width / 2 + 40;
                        arrow_y = arrow_x * slope;
                        arrow_angle = 90;
                        break;
                    case 4:
                        arrow_y = -Screen.height / 2 + 40;
                        arrow_x = arrow_y / slope;
                        arrow_angle = 180;
                        break;
                }
                GameObject arrow_object = Instantiate(UI_arrow_perfab, GameObject.Find("Canvas").transform);
                // Adds the centre back to turn the edge point into screen coordinates for the
                // RectTransform.
                arrow_object.GetComponent<RectTransform>().position = new Vector2(arrow_x + Screen.width / 2, arrow_y + Screen.height / 2);
                arrow_object.transform.eulerAngles = new Vector3(0, 0, arrow_angle);
                enemy_UI_position_arrow.Add(arrow_object);
            }
        }
    }

	private void Awake()
    {
        // A player carried over from an earlier scene stays the instance; this one, the scene's
        // own, is destroyed before it sets up anything.
        if (GameObject.FindGameObjectsWithTag("Player_s").Length > 1)
        {
            Destroy(this.gameObject);
            return;
        }
		// instance is set before the calls below, which run player_start and the other setup
		// through this object and hand it to datatransf_script.
		instance = this;
        my_create_function.all_instance_set();
        datatransf_script.instance.this_player = instance;
        datatransf_script.instance.this_arm = arm.instance;
        now_UI_display_enemy.Clear();
        tanchuang_string_list.Clear();
        player_start();
        pick_sys_start();
        achievement_start();
		// Must follow player_start: it reads now_no_point_prop and now_no_point_prop_object, which
		// no_point_prop_start creates there.
		achievement_start_buff_add();
       
        // The arm is re-parented under the creature that player_start instantiated, so it follows
        // the character; this must come after player_start.
        GameObject.Find("arm").transform.parent = this_player.creature_gameobject.transform;
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        more_platform_start();
        if (datatransf_script.instance.game_mode == game_modes.first_player)
        {
            // The tutorial coroutine replaces the map with its fixed room list before
            // get_now_event reads the map.
            StartCoroutine(first_player_animation());
        }
        select_map.instance.get_now_event();
        first_tip_aim();
	}

    private void FixedUpdate()
    {
        // Order matters. dead() runs before movement and UI in the same step, and when the player
        // dies Destroy takes effect only after the current frame's updates, so the remaining calls
        // in this step still run.
        de_prop_run();
        display_play_timer();
        pick_sys();
        recovery();
        gang_air_get();
        dead();
        xianhongjici_attack();
        tanchuang_display();
        wanhua_deskill();
        display_now_no_point_porp_num();
        handle_wait_run(left_handle);
        handle_wait_run(right_handle);
        // Expired buffs are removed during the loop; i steps back so the element that shifts into
        // slot i is still updated in this step.
        for (int i = 0; i < this_player.buff_list.Count; i++)
        {
            this_player.buff_list[i].buff_during(this_player);
            if (this_player.buff_list[i].now_time >= this_player.buff_list[i].during_time)
            {
                this_player.buff_list.RemoveAt(i);
                i--;
            }
        }
        // Paralysis or shackles freeze every axis so no velocity applies; otherwise only rotation
        // is frozen.
        if (this_player.bool_palsy || this_player.bool_shackles)
        {
            this_rigidbody.constraints = RigidbodyConstraints2D.FreezeAll;
        }
        else
        {
            this_rigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
            // Input movement is read only while a combo can be added. Combo stage 3 instead pushes
            // forward at 0.5 times the creature's x scale, whose sign sets the direction. Any
            // other combo stage stops the body.
            if (arm.instance.can_add_combo)
            {
                more_platform_input_change();
            }
            else if (arm.instance.combo == 3)
            {
                this_rigidbody.velocity = new Vector2(this_player.creature_gameobject.transform.localScale.x * 0.5f, 0);
            }
            else
            {
                this_rigidbody.velocity = new Vector2(0, 0);
            }
        }
        if (arm.instance.can_add_combo)
        {
            // Aim rotation of body and weapon from both sticks, only while no combo is locking the
            // attack.
            playerclass.all_rotate(left_handle, right_handle, this_player.creature_gameobject.transform, arm.instance.gameObject.transform);
        }
        deskill_();
        UI_tip();
        no_hurttime();
        this_player.blink_run(true);
    }

    private void Update()
    {
        // near_enemy is refreshed before the UI calls and before the next FixedUpdate reads it in
        // gang_air_get.
        near_enemy = my_create_function.get_near_enemy();
        UI_buff();
        UI_life();
        UI_gang_air();
        kill_power_UI_display();
        UI_money();
		draw_UI_enemy_position();
    }
    /// <summary>
    /// 玩家创建
    /// </summary>
    public void player_start()
    {
        
        // Builds the character and connects the UI. Item state is reset first, so a loaded save
        // (load_game mode) is applied after the reset and is not wiped by it. The creature prefab
        // is then instantiated under this object, the object is kept across scene loads, and the
        // controls are chosen by type and auto-aim. The settings, shop, pools, hearts and skin are
        // initialised last.
        user_settings_data settings_data = user_settings_data.load_user_settings_data();
        bag_item_start();
        no_point_prop_start();
        if (datatransf_script.instance.game_mode == game_modes.load_game)
        {
            last_game_data.load_data_to_player(last_game_data.load_last_game_data());
        }
        animator_start();
        fall_gameobject_info.clear_fall_gameobject_infos();
        // A player object carried over between scenes keeps only the first instance. Awake already
        // destroys the new one before it calls this method, so here only one is found.
        if (GameObject.FindGameObjectsWithTag("Player_s").Length > 1)
        {
            Destroy(this.gameObject);
        }
        if (id == 0)
        {
            // An id of 0 means none was assigned in the inspector, so the character chosen before
            // the scene is read from data_transf.
            id = GameObject.Find("data_transf").GetComponent<datatransf_script>().id;
        }
        this_player.dataset(id, player_gameobjects[id]);
        // The prefab reference in this_player is replaced by the spawned instance, so
        // creature_gameobject refers to the live creature from here on.
        this_player.creature_gameobject = Instantiate(this_player.creature_gameobject, transform.position, Quaternion.identity, transform);
        this_rigidbody = GetComponent<Rigidbody2D>();
        this_animator = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        now_position = new Vector2Int(0, 0);

        // Keeps the player alive across room scene loads; Awake destroys any second copy.
        DontDestroyOnLoad(this.gameObject);
        for (int i = 0; i < buffs_bool.Length; i++)
        {
            buffs_bool[i] = false;
        }

        // Ids 3 and 5 use gang air: the slider and text are shown and a gang air object is spawned
        // on the creature.
        if (this_player.id == 3 || this_player.id == 5)
        {
            gang_air_slider.gameObject.SetActive(true);
            gang_air_text.gameObject.SetActive(true);
            gang_air_object = Instantiate(gang_air_perfab, this_player.creature_gameobject.transform.position, Quaternion.identity, this_player.creature_gameobject.transform);
        }
        else
        {
            gang_air_slider.gameObject.SetActive(false);
            gang_air_text.gameObject.SetActive(false);
        }
        // The kui type uses the attack button and its dodge button instead of the right stick, and
        // has no no-point prop slot.
        if (this_player.player_type == player_types.kui)
        {
            skill.instance.kui_miss_button.SetActive(true);
            attack_button.gameObject.SetActive(true);
            right_handle.gameObject.SetActive(false);
            skill.instance.no_point_prop_background.SetActive(false);
        }
        else
        {
            skill.instance.kui_miss_button.SetActive(false);
            attack_button.gameObject.SetActive(false);
            skill.instance.no_point_prop_background.SetActive(true);
        }
        // For other types the saved auto-aim choice picks between the attack button and the right
        // stick.
        if (this_player.player_type != player_types.kui)
        {
            if (datatransf_script.instance.is_auto_aim)
            {
                attack_button.gameObject.SetActive(true);
                right_handle.gameObject.SetActive(false);
            }
            else
            {
                attack_button.gameObject.SetActive(false);
                right_handle.gameObject.SetActive(true);
            }
        }
        tip_set();

		UI_map();
        // Listeners are attached once here, since player_start runs once for the single surviving
        // player object.
        volume_slider.onValueChanged.AddListener(GameObject.FindGameObjectWithTag("data_transf").GetComponent<player_music>().change_volume);
        kill_self_button.onClick.AddListener(kill_self);
        enemy_reset_position_button.onClick.AddListener(enemy_reset_position);
        player_reset_position_button.onClick.AddListener(player_reset_position);
        open_play_time_button.onClick.AddListener(open_play_time_display);
        slider_change_left_handle.value = settings_data.left_handle_size;
        slider_change_right_handle.value = settings_data.right_handle_size;
        slider_change_pick_system_color_a.value = settings_data.pick_sys_color_a;
        slider_change_left_handle.onValueChanged.AddListener(change_left_handle_size);
        slider_change_right_handle.onValueChanged.AddListener(change_right_handle_size);
        red_material_button.onClick.AddListener(red_material_button_click);
        slider_change_pick_system_color_a.onValueChanged.AddListener(change_pick_system_color_a);
        slider_change_pick_system_color_a.GetComponent<my_slider>().slide_type = 1;
        fold_small_map_button.onClick.AddListener(change_is_use_small_map);
        use_aim_button.onClick.AddListener(use_aim_button_click);
        no_use_aim_button.onClick.AddListener(no_use_aim_button_click);

        // The kill power counter is shown only for player id 6, the boomerang blade user.
        if (this_player.id != 6)
        {
            kill_power_UI.SetActive(false);
        }
        helpline_FPS_start();
        set_handle_position();
        de_prop_pool_start();
        no_point_prop_pool_start();
        bag_head_image_display();
        create_goods_item();
        change_heart_image_start();
        player_skin_start();
        huanshuyaojing_reward_add();
    }

    /// <summary>
    /// 更多平台输入转换
    /// </summary>
    private void more_platform_input_change()
    {
        // Keyboard controls used alongside move(). B toggles the bag according to the animator's
        // bag_active flag, Q uses the active prop, and E toggles the no-point prop. It runs only
        // when FixedUpdate allows input movement.
        move(this_player.movespeed, this_rigidbody, this_zengyi.movespeed);
        if (Input.GetKeyDown(KeyCode.B))
        {
            if (bag_animator.GetBool("bag_active"))
            {
                bagclose();
            }
            else
            {
                bag_button();
            }
        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
            use_prop();
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            use_no_point_porp();
        }
    }

    /// <summary>
    /// 拓展出来的多平台开始符文
    /// </summary>
    private void more_platform_start()
    {
        // On Windows player or editor the touch sticks are hidden; move() then reads the keyboard
        // axes instead.
        if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            left_handle.gameObject.SetActive(false);
            right_handle.gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// 人物皮肤开始
    /// </summary>
    private void player_skin_start()
    {
        // Swaps the animator controller only for the wanhua type with a non-zero skin id; the id
        // indexes wanhua_skinanimator_controllers directly.
        int skin_id = datatransf_script.instance.skin_id;
        if (skin_id != 0 && this_player.player_type == player_types.wanhua)
        {
            this_player.creature_gameobject.GetComponent<Animator>().runtimeAnimatorController = wanhua_skinanimator_controllers[skin_id];
        }
    }

    /// <summary>
    /// 帮助线和FPS开始
    /// </summary>
    private void helpline_FPS_start()
    {
        // The colour and length sliders are wired to help_line before their saved values are
        // assigned. A Slider fires onValueChanged when its value changes, so restoring those
        // values also calls help_line's setters.
        red_slider.onValueChanged.AddListener(GameObject.FindGameObjectWithTag("helpline").GetComponent<help_line>().color_red_set);
        green_slider.onValueChanged.AddListener(GameObject.FindGameObjectWithTag("helpline").GetComponent<help_line>().color_green_set);
        blue_slider.onValueChanged.AddListener(GameObject.FindGameObjectWithTag("helpline").GetComponent<help_line>().color_blue_set);
        helpline_length_slider.onValueChanged.AddListener(GameObject.FindGameObjectWithTag("helpline").GetComponent<help_line>().help_length_set);
        helpline_width_slider.onValueChanged.AddListener(GameObject.FindGameObjectWithTag("helpline").GetComponent<help_line>().help_width_set);
        helpheart_length_slider.onValueChanged.AddListener(GameObject.FindGameObjectWithTag("helpline").GetComponent<help_line>().helpheart_length_set);
        GameObject.FindGameObjectWithTag("helpline").GetComponent<help_line>().color_set();
        FPS_toggle.onValueChanged.AddListener(change_FPS_bool);
        user_settings_data settings_data = user_settings_data.load_user_settings_data();
        // Both aim helpers cannot be on together; the line is turned off and the change is saved,
        // so only the heart stays.
        if (settings_data.open_helpheart && settings_data.open_helpline)
        {
            settings_data.open_helpline = false;
            user_settings_data.save_user_settings_data(settings_data);
        }

        FPS_toggle.isOn = settings_data.FPS_bool;
        auto_aim_toggle.isOn = settings_data.is_auto_aim;
        reverse_bow_toggle.isOn = settings_data.reverse_bow;
        red_slider.value = settings_data.red_helpline;
        green_slider.value = settings_data.green_helpline;
        blue_slider.value = settings_data.blue_helpline;
        helpline_toggle.isOn = settings_data.open_helpline;
        helpheart_toggle.isOn = settings_data.open_helpheart;
        helpline_length_slider.value = settings_data.length_helpline;
        helpline_width_slider.value = settings_data.width_helpline;
        helpheart_length_slider.value = settings_data.length_helpheart;
        datatransf_script.instance.FPS_text.gameObject.SetActive(settings_data.FPS_bool);
        // Width and length are applied directly because assigning a slider a value equal to its
        // current one fires no change event.
        GameObject.FindGameObjectWithTag("helpline").GetComponent<help_line>().help_width_set(settings_data.width_helpline);
        GameObject.FindGameObjectWithTag("helpline").GetComponent<help_line>().help_length_set(settings_data.length_helpline);
        // These toggle listeners are attached after isOn is restored, so restoring the saved state
        // does not call them.
        reverse_bow_toggle.onValueChanged.AddListener(change_reverse_bow);
        helpline_toggle.onValueChanged.AddListener(GameObject.FindGameObjectWithTag("helpline").GetComponent<help_line>().help_line_open);
        helpheart_toggle.onValueChanged.AddListener(GameObject.FindGameObjectWithTag("helpline").GetComponent<help_line>().help_heart_open);
        auto_aim_toggle.onValueChanged.AddListener(auto_aim_toggle_change);
    }

    /// <summary>
    /// 动画开始
    /// </summary>
    private void animator_start()
    {
        // Both animators start frozen at speed 0. bag_button and first_player_animation later set
        // speed 1 before they play.
        comeover_animator.speed = 0;
        bag_animator.speed = 0;
    }

    private IEnumerator first_player_animation()
    {
        // Replaces the room list with six tutorial rooms along the x axis from (0,0) to (5,0);
        // UI_map reads this list.
        select_map.instance.map_rooms.Clear();
        select_map.instance.map_rooms.Add(new rooms(new Vector2Int(0, 0), "first_player_caoyuan"));
        select_map.instance.map_rooms.Add(new rooms(new Vector2Int(1, 0), "first_player_attack1_caoyuan"));
        select_map.instance.map_rooms.Add(new rooms(new Vector2Int(2, 0), "first_player_deskill_select_caoyuan"));
        select_map.instance.map_rooms.Add(new rooms(new Vector2Int(3, 0), "first_player_iron_caoyuan"));
        select_map.instance.map_rooms.Add(new rooms(new Vector2Int(4, 0), "first_player_shop_caoyuan"));
        select_map.instance.map_rooms.Add(new rooms(new Vector2Int(5, 0), "first_player_boss_caoyuan"));
        instance.comeover_animator.speed = 0;
        instance.comeover_animator.Play("pass1-0");
        datatransf_script.global_tips_display("昨夜西边离火闪动，绝非寻常之事，还是叫焚谷去调查一下吧", 1, 1, 1);
        // WaitForSeconds uses scaled time, so a paused game (timeScale 0) also delays the start of
        // the transition.
        yield return new WaitForSeconds(0.5f);
        instance.comeover_animator.speed = 1;
    }


    /// <summary>
    /// 幻术妖境奖励增加
    /// </summary>
    private void huanshuyaojing_reward_add()
    {
        // Applies permanent upgrade levels from saved data. Each level adds 0.005 to the
        // fractional bonuses, so movespeed_lv 10 gives +0.05. hp_lv adds flat max hp, and launcher
        // count and launcher recovery add 2 and 0.2 per level. Life power applies only to id 2 and
        // gang air only to ids 3 and 5.
        player_data data = player_data.load_player_data();
        this_zengyi.maxhp_value += data.hp_lv;
        this_zengyi.movespeed += data.movespeed_lv * 0.005f;
        arm.instance.this_zengyi.attack += data.attack_lv * 0.005f;
        arm.instance.this_zengyi.attackspeed += data.attackspeed_lv * 0.005f;
        arm.instance.this_zengyi.ballspeed += data.ballspeed_lv * 0.005f;
        if (id == 2)
        {
            skill.instance.wanhua_maxlifepower += data.wanhua_lifepower_lv * 2;
        }
        arm.instance.this_zengyi.launcher_count += data.launcher_count_lv * 2;
        arm.instance.this_zengyi.launcher_recovery_speed += data.launcher_recovery_speed_lv * 0.2f;
        if (id == 3 || id == 5)
        {
            this_zengyi.gang_air_remove_attack += data.gang_air_remove_attack_lv * 0.25f;
        }
    }

    /// <summary>
    /// 万花在站立不动时获得力量
    /// </summary>
    private void wanhua_deskill()
    {
        // For 万华 only, standing still for 150 physics steps (3 s at the default 50 Hz) grants
        // +15% attack, lower shield multipliers and doubled recovery. Moving removes exactly what
        // was added.
        if (this_rigidbody.velocity == Vector2.zero)
        {
            // The timer counts for every type and keeps rising past 150. The == 150 check together
            // with the flag applies the bonus only once per stillness.
            wanhua_deskill_timer += 1;
            if (wanhua_deskill_timer == 150 && !wanhua_deskill_bool && this_player.player_type == player_types.wanhua)
            {
                wanhua_deskill_bool = true;
                arm.instance.this_zengyi.attack += 0.15f;
                shield.change_shield(this_player.shield_list, -0.1f, elements.physical);
                shield.change_shield(this_player.shield_list, -0.1f, elements.wood);
                shield.change_shield(this_player.shield_list, -0.1f, elements.fire);
                shield.change_shield(this_player.shield_list, -0.1f, elements.ice);
                shield.change_shield(this_player.shield_list, -0.1f, elements.water);
                shield.change_shield(this_player.shield_list, -0.1f, elements.thunder);
                // Stores the pre-doubling recovery, which equals the amount doubling adds.
                // Example: recovery 2 becomes 4 and 2 is stored, so moving subtracts 2 and returns
                // it to 2.
                add_blood_recovery = this_player.recovery;
                this_player.recovery *= 2;
            }
        }
        else
        {
            // Any non-zero velocity resets the timer. The bonus is undone only if it was applied,
            // which the flag records.
            wanhua_deskill_timer = 0;
            if (wanhua_deskill_timer == 0 && wanhua_deskill_bool)
            {
                wanhua_deskill_bool = false;
                arm.instance.this_zengyi.attack -= 0.15f;
                shield.change_shield(this_player.shield_list, 0.1f, elements.physical);
                shield.change_shield(this_player.shield_list, 0.1f, elements.wood);
                shield.change_shield(this_player.shield_list, 0.1f, elements.fire);
                shield.change_shield(this_player.shield_list, 0.1f, elements.ice);
                shield.change_shield(this_player.shield_list, 0.1f, elements.water);
                shield.change_shield(this_player.shield_list, 0.1f, elements.thunder);
                this_player.recovery -= add_blood_recovery;
            }
        }
    }

    /// <summary>
    /// Chooses the head sprite shown in the bag and next to the hearts. Ids 1, 4 and 6 share one
    /// set, 3 and 5 share another, 2 and 7 each have their own, and any other id leaves both
    /// sprites unchanged.
    /// </summary>
    private void bag_head_image_display()
    {
        switch (this_player.id)
        {
            case 1:
            case 4:
            case 6:
                bag_head_image.sprite = fengu_head_picture[0];
                hp_UI_head_image.sprite = fengu_head_picture[0];
                break;
            case 2:
                bag_head_image.sprite = wanhua_head_picture[0];
                hp_UI_head_image.sprite = wanhua_head_picture[0];
                break;
            case 3:
            case 5:
                bag_head_image.sprite = shenji_head_picture[0];
                hp_UI_head_image.sprite = shenji_head_picture[0];
                break;
            case 7:
                bag_head_image.sprite = kui_head_picture[0];
                hp_UI_head_image.sprite = kui_head_picture[0];
                break;
        }
    }

    private void first_tip_aim()
    {
        // The auto-aim prompt is shown only once ever. The flag is saved to global data at once,
        // so the prompt does not return even if no button is pressed.
        global_data data = global_data.load_global_data();
        if (!data.is_tips_aim)
        {
            data.is_tips_aim = true;
            first_aim_tips.SetActive(true);
        }
        global_data.save_global_data(data);
    }

    /// <summary>
    /// Both prompt buttons go through auto_aim_toggle_change, so the choice is saved and the
    /// controls switch immediately.
    /// </summary>
    private void use_aim_button_click()
    {
        auto_aim_toggle_change(true);
        first_aim_tips.SetActive(false);
    }

    private void no_use_aim_button_click()
    {
        auto_aim_toggle_change(false);
        first_aim_tips.SetActive(false);
    }

    private void auto_aim_toggle_change(bool value)
    {
        // The choice is stored in the transfer object and the saved settings. The attack button
        // and the aim helpers then follow it, and id 7 always gets the attack button.
        datatransf_script.instance.is_auto_aim = value;
        user_settings_data settings_data = user_settings_data.load_user_settings_data();
        settings_data.is_auto_aim = value;
        user_settings_data.save_user_settings_data(settings_data);
        if (datatransf_script.instance.is_auto_aim || this_player.id == 7)
        {
            attack_button.gameObject.SetActive(true);
            right_handle.gameObject.SetActive(false);
            // Changing isOn fires the toggles' listeners, so the help_line objects are switched
            // off as well, not only the checkboxes.
            helpheart_toggle.isOn = false;
            helpline_toggle.isOn = false;
        }
        else
        {
            attack_button.gameObject.SetActive(false);
            right_handle.gameObject.SetActive(true);
            // Manual aiming with both helpers off turns the help line back on.
            if (this_player.id != 7 && !helpheart_toggle.isOn && !helpline_toggle.isOn)
            {
                helpline_toggle.isOn = true;
            }
        }
    }
    #region 设置体系

    public void setting_button()
    {
        // While the panel is open and about to close, the volume slider is reset to the saved
        // volume, and its listener applies that volume again.
        if (setting_planbool)
        {
            volume_slider.value = user_settings_data.load_user_settings_data().music_volume;
        }
        setting_planbool = !setting_planbool;
        if (setting_planbool)
        {
            // Opening the panel pauses the game. Closing it unpauses, unless the boss intro
            // dialogue is showing, which keeps its own pause.
            Time.timeScale = 0;
        }
        else
        {
            if (select_map.instance.talk_text.GetComponent<text_talk>().this_talkmode == gameobjects.talk_mode.boss_start_talk
                && select_map.instance.talk_text.activeSelf)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }
        small_setting_plan_display(0);
        setting_plan.SetActive(setting_planbool);
    }

    /// <summary>
    /// 设置小界面展示
    /// </summary>
    /// <param name="value"></param>
    public void small_setting_plan_display(int value)
    {
        // Shows only the tab at index value among the first five children of setting_small_plan; a
        // value outside 0..4 hides all five.
        for (int i = 0; i < 5; i++)
        {
            if (i == value)
            {
                setting_small_plan[i].SetActive(true);
            }
            else
            {
                setting_small_plan[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 关闭游戏
    /// </summary>
    public void close_game()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    /// <summary>
    /// 返回菜单
    /// </summary>
    public void back_menu()
    {
        // Leaves the run by destroying the persistent objects (player, camera, pooled phantoms,
        // then data_transf). It resets timeScale, which the settings panel may have set to 0, and
        // then loads scene 0. The pool entries are destroyed one by one before the data_transf
        // object that holds the pool.
        Destroy(GameObject.Find("player"));
        Destroy(GameObject.FindGameObjectWithTag("MainCamera"));
        while (GameObject.Find("data_transf").GetComponent<object_pool>().phantom_object_pool.Count != 0)
        {
            Destroy(GameObject.Find("data_transf").GetComponent<object_pool>().phantom_object_pool[0]);
            GameObject.Find("data_transf").GetComponent<object_pool>().phantom_object_pool.RemoveAt(0);
        }
        Destroy(GameObject.Find("data_transf"));
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Always unpauses, without the boss-dialogue check that setting_button makes.
    /// </summary>
    public void continue_game()
    {
        Time.timeScale = 1;
        setting_planbool = !setting_planbool;
        setting_plan.SetActive(setting_planbool);
    }

    /// <summary>
    /// 方法是为了调整拾取体系透明度
    /// </summary>
    /// <param name="value">透明度</param>
    private void change_pick_system_color_a(float value)
    {
        // Sets the alpha of the pickup panel's first four child images, with the fourth in grey,
        // and saves it. It then makes the settings panel and its first child's six images
        // transparent and shows the pickup panel so the new alpha can be seen through the
        // settings. While paused FixedUpdate does not run, so pick_sys does not hide the panel
        // again until play resumes.
        for (int i = 0; i < 4; i++)
        {
            if (i == 3)
            {
                pick_sys_UI.transform.GetChild(i).GetComponent<Image>().color = new Color(0.321f, 0.321f, 0.321f, value);
            }
            else
            {
                pick_sys_UI.transform.GetChild(i).GetComponent<Image>().color = new Color(1f, 1f, 1f, value);
            }
        }

        user_settings_data settings_data = user_settings_data.load_user_settings_data();
        settings_data.pick_sys_color_a = value;
        user_settings_data.save_user_settings_data(settings_data);
        setting_plan.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        setting_plan.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        pick_sys_UI.SetActive(true);
        for (int i = 0; i < 6; i++)
        {
            setting_plan.transform.GetChild(0).GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
    }

    /// <summary>
    /// 自杀方法
    /// </summary>
    private void kill_self()
    {
        // An hp of -1 lets the next dead() check run the death flow, and the closing
        // setting_button call unpauses so that check can run. The +5 durability saved here offsets
        // the -5 that dead_reward applies, so a death through this button leaves durability
        // unchanged.
        this_player.hp = -1;
        player_data data = player_data.load_player_data();
        switch (this_player.player_type)
        {
            case player_types.fengu:
                data.fengu_durability += 5;
                break;
            case player_types.wanhua:
                data.wanhua_durability += 5;
                break;
            case player_types.shenji:
                data.shenji_durability += 5;
                break;
            case player_types.kui:
                data.kui_durability += 5;
                break;
        }
		player_data.save_player_data(data);
        setting_button();
    }

    /// <summary>
    /// 重置敌人位置
    /// </summary>
    private void enemy_reset_position()
    {
        // Moves every object tagged enemy back to the start_position stored on its enemy
        // component.
        foreach (GameObject enemy_object in GameObject.FindGameObjectsWithTag("enemy"))
        {
            enemy_object.transform.position = enemy_object.GetComponent<enemy>().start_position;
        }
    }

    /// <summary>
    /// 重置人物位置
    /// </summary>
    private void player_reset_position()
    {
        // Moves the player object to the world origin of the current scene.
        instance.transform.position = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 变换摇杆大小
    /// </summary>
    private void set_handle_position()
    {
        // Applies the saved stick sizes to the whole stick objects at start; the size sliders
        // later scale only each stick's first child.
        user_settings_data settings_data = user_settings_data.load_user_settings_data();
        left_handle.gameObject.transform.localScale = new Vector3(settings_data.left_handle_size, settings_data.left_handle_size, 1);
        right_handle.gameObject.transform.localScale = new Vector3(settings_data.right_handle_size, settings_data.right_handle_size, 1);
    }

    /// <summary>
    /// 变更FPS开关
    /// </summary>
    /// <param name="value"></param>
    private void change_FPS_bool(bool value)
    {
        // Shows or hides the FPS text, tells the transfer object, and saves the choice.
        user_settings_data settings_data = user_settings_data.load_user_settings_data();
        datatransf_script.instance.FPS_text.gameObject.SetActive(value);
        settings_data.FPS_bool = value;
        datatransf_script.instance.is_fps_display = value;
        user_settings_data.save_user_settings_data(settings_data);
    }
    /// <summary>
    /// 改变弓箭开关
    /// </summary>
    /// <param name="value"></param>
    private void change_reverse_bow(bool value)
    {
        // Only saves the choice; other code reads reverse_bow from the saved settings.
        user_settings_data settings_data = user_settings_data.load_user_settings_data();
        settings_data.reverse_bow = value;
        user_settings_data.save_user_settings_data(settings_data);
    }
    /// <summary>
    /// 变更左边摇杆大小
    /// </summary>
    /// <param name="value"></param>
    private void change_left_handle_size(float value)
    {
        // Scales the stick's first child, saves the size, and makes the settings panel transparent
        // so the stick can be seen behind it.
        left_handle.transform.GetChild(0).localScale = new Vector3(value, value, 1);
        user_settings_data settings_data = user_settings_data.load_user_settings_data();
        settings_data.left_handle_size = value;
        user_settings_data.save_user_settings_data(settings_data);
        setting_plan.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        setting_plan.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        for (int i = 0; i < 6; i++)
        {
            setting_plan.transform.GetChild(0).GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
    }
    /// <summary>
    /// 变更右边摇杆大小
    /// </summary>
    /// <param name="value"></param>
    private void change_right_handle_size(float value)
    {
        // Same as the left stick: scales the first child, saves, and makes the settings panel
        // transparent.
        right_handle.transform.GetChild(0).localScale = new Vector3(value, value, 1);
        user_settings_data settings_data = user_settings_data.load_user_settings_data();
        settings_data.right_handle_size = value;
        user_settings_data.save_user_settings_data(settings_data);
        setting_plan.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        setting_plan.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        for (int i = 0; i < 6; i++)
        {
            setting_plan.transform.GetChild(0).GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
    }
    #endregion

    #region 拾取体系

    private void pick_sys_start()
    {
        // Empties the reach list so items from before this object's setup are not offered.
        can_pick_item_list.Clear();
    }

    /// <summary>
    /// 拾取体系UI显示
    /// </summary>
    private void pick_sys()
    {
        // Runs every physics step. Example with 3 items and an index of 5: the index is clamped to
        // 2 and the next button is hidden, while the previous button stays. An empty list hides
        // the panel and resets the index to 0.
        if (can_pick_item_list.Count > 0)
        {
            pick_sys_UI.SetActive(true);
            if (index_pick_list < 0)
            {
                index_pick_list = 0;
            }

            if (index_pick_list == 0)
            {
                pick_sys_last_button.SetActive(false);
            }
            else
            {
                pick_sys_last_button.SetActive(true);
            }

            if (index_pick_list > can_pick_item_list.Count - 1)
            {
                index_pick_list = can_pick_item_list.Count - 1;
            }

            if (index_pick_list == can_pick_item_list.Count - 1)
            {
                pick_sys_next_button.SetActive(false);
            }
            else
            {
                pick_sys_next_button.SetActive(true);
            }

            // Builds rich text: the item name and its type string in the rank colour at size 18,
            // then the description on a new line.
            pick_sys_UI_info_text.text = "<size=18><color=" + rank_color.get_rank_color_string_hexadecimal(can_pick_item_list[index_pick_list].GetComponent<this_item>().thisitem.item_rank) + ">" + can_pick_item_list[index_pick_list].GetComponent<this_item>().thisitem.name;

            pick_sys_UI_info_text.text += item.get_item_type_str(can_pick_item_list[index_pick_list].GetComponent<this_item>().thisitem);

            pick_sys_UI_info_text.text += "</color></size>\n" + can_pick_item_list[index_pick_list].GetComponent<this_item>().thisitem.infomation;
        }
        else
        {
            pick_sys_UI.SetActive(false);
            index_pick_list = 0;
        }
    }

    public void last_item_in_pick_system()
    {
        index_pick_list -= 1;
    }

    public void next_item_in_pick_system()
    {
        index_pick_list += 1;
    }

    /// <summary>
    /// 拾起按钮
    /// </summary>
    public void pick_sys_item_pickbutton()
    {
        // Reads the item at the current index, which exists while the panel is visible. Props and
        // no-point props replace the one held and drop the old one as a world prefab. Accessories
        // go into the item's own bag. Passive props apply at once and go into the passive bag. Any
        // other item type leaves is_can_add false, so nothing happens.
        bool is_can_add = false;
        item p_item = can_pick_item_list[index_pick_list].GetComponent<this_item>().thisitem;
        if (p_item.itemtype == item_type.prop)
        {
            if (now_prop != null)
            {
                // The replaced prop is dropped at the player's feet and taken out of the bag, so
                // only one active prop is held.
                Instantiate(props_perfab[now_prop.id], transform.position, Quaternion.identity);
                real_bag.bag_item.Remove(props[now_prop.id]);
            }

            now_prop = (prop)p_item;
            now_prop_image.sprite = p_item.item_image;
            now_prop_image.color = new Color(1, 1, 1, 1);
            is_can_add = true;
        }
        else if (p_item.itemtype == item_type.accessory)
        {
            is_can_add = true;
        }
        else if (p_item.itemtype == item_type.no_point_prop)
        {
            is_can_add = true;
            // A different, non-default no-point prop is dropped and its stack removed. Picking the
            // same id adds to the stack instead, so holding id 2 with 10 and picking id 2 with
            // get_count 5 gives 15.
            if (now_no_point_prop != null && now_no_point_prop.id != 0 && p_item.id != now_no_point_prop.id)
            {
                Instantiate(no_point_props_perfab[now_no_point_prop.id], transform.position, Quaternion.identity);
                now_no_point_prop.now_count -= now_no_point_prop.get_count;
                real_bag.bag_item.Remove(no_point_props[now_no_point_prop.id]);
            }

            if (p_item.id != now_no_point_prop.id)
            {
                // The held object is rebuilt only when the id changes; the old z rotation is
                // copied so the aim does not jump.
                float arm_angle = now_no_point_prop_object.transform.eulerAngles.z;
                Destroy(now_no_point_prop_object);
                now_no_point_prop_object = Instantiate(no_point_props[p_item.id].no_point_prop_gameobject,
                    GameObject.Find("arm").transform.position, Quaternion.identity, GameObject.Find("arm").transform);
                now_no_point_prop_object.transform.eulerAngles = new Vector3(0, 0, arm_angle);
                if (!is_use_no_point_prop)
                {
                    now_no_point_prop_object.SetActive(false);
                }
            }

            now_no_point_prop = no_point_props[p_item.id];
            now_no_point_prop.now_count += now_no_point_prop.get_count;
            if (!is_use_no_point_prop)
            {
                now_no_point_prop_image.sprite = now_no_point_prop.item_image;
            }
        }
        else if (p_item.itemtype == item_type.de_prop)
        {
            // Passive props take effect at once through get_de_prop and return early, so they
            // never go into the ordinary bag.
            de_prop.get_de_prop(p_item.id);
            bag.add_item_to_bag(de_prop_bag.bag_item, 1, p_item);
            tanchuang_string_list.Add("获得一个" + p_item.name);
            Destroy(can_pick_item_list[index_pick_list]);
            return;
        }

        if (is_can_add)
        {
            // Added to the bag that the picked object refers to, then the world object is
            // destroyed.
            bag.add_item_to_bag(can_pick_item_list[index_pick_list].GetComponent<this_item>().thisbag.bag_item, 1, p_item);
            tanchuang_string_list.Add("获得一个" + p_item.name);
            Destroy(can_pick_item_list[index_pick_list]);
            return;
        }
    }

    #endregion

    #region 个人物品UI

    private void get_goods_gameobjects()
    {
        // Finds the shop by object name, so the method works only in a scene that has an object
        // named 奸商.
        GameObject goods_perfabs = GameObject.Find("奸商");
        goods_gameobjects = new GameObject[goods_perfabs.transform.childCount];
        for (int i = 0; i < goods_perfabs.transform.childCount; i++)
        {
            goods_gameobjects[i] = goods_perfabs.transform.GetChild(i).gameObject;
        }
    }

    public void display_update_goods_num_ui()
    {
        // update_goods_num is split into tens and units. Example: 27 shows 2 then 7. Values of
        // 100 or more would index past a 10-sprite table.
        int shi_num = update_goods_num / 10;
        // With update_goods_num in 0..99 the tens digit stays in 0..9 for the 10-sprite numbers
        // table.
        int ge_num = update_goods_num % 10;
        goods_gameobjects[6].GetComponent<shop_item>().shi_num.sprite = numbers[shi_num];
        goods_gameobjects[6].GetComponent<shop_item>().ge_num.sprite = numbers[ge_num];
    }

    /// <summary>
    /// 展示商品
    /// </summary>
    public void display_goods()
    {
        // Copies the six stock slots onto the shop's first six child objects. Null slots are
        // skipped and keep what they showed before. Prop slots 0 and 1 show the sprite for full
        // charge. Child 6 is tagged as the refresh button.
        get_goods_gameobjects();
        for (int i = 0; i < 6; i++)
        {
            GameObject item = goods_gameobjects[i];
            if (goods_item[i] != null)
            {
                item.GetComponent<shop_item>().this_item = goods_item[i];
                item.GetComponent<shop_item>().item_image.sprite = goods_item[i].item_image;
                item.GetComponent<shop_item>().index = i;
                if (i <= 1)
                {
                    item.GetComponent<shop_item>().item_image.sprite = props[goods_item[i].id].prop_image[props[goods_item[i].id].max_charge_point];
                }
            }
        }

        goods_gameobjects[6].GetComponent<shop_item>().shop_tag = 1;
    }

    /// <summary>
    /// 创建商品物品
    /// </summary>
    public void create_goods_item()
    {
        // Refills the six slots. The candidates are every prop except id 3 and every no-point prop
        // in the pool. A candidate is removed once picked, so slots 0-1, and slots 2-3 for ids
        // other than 7, never repeat. These draws need at least two props and two no-point props.
        List<prop> props_list = new List<prop>();
        List<no_point_prop> no_point_prop_list = new List<no_point_prop>();
        props_list.Clear();
        no_point_prop_list.Clear();
        foreach (prop item in props)
        {
            if (item != null && item.id != 3)
            {
                props_list.Add(item);
            }
        }

        foreach (no_point_prop item in no_point_prop_pool)
        {
            no_point_prop_list.Add(item);
        }

        for (int i = 0; i < 6; i++)
        {
            if(i < 2)
            {
                int random_prop_index = UnityEngine.Random.Range(0, props_list.Count);
                goods_item[i] = props_list[random_prop_index];
                props_list.RemoveAt(random_prop_index);
                continue;
            }
            if (i < 4)
            {
                // For id 7 the no-point slots are not assigned and keep their previous value,
                // which is null on the first fill.
                if (this_player.id != 7)
                {
                    int random_no_point_prop_index = UnityEngine.Random.Range(0, no_point_prop_list.Count);
                    goods_item[i] = no_point_prop_list[random_no_point_prop_index];
                    no_point_prop_list.RemoveAt(random_no_point_prop_index);
                }

                continue;
            }

            {
                // Each of slots 4 and 5 rolls once. Below 0.1 it gets an accessory 1..7, below 0.2
                // a material 1..4, and otherwise a passive prop from the pool. Integer
                // Random.Range excludes its upper bound.
                float chance_of_kind = UnityEngine.Random.Range(0.0f, 1.0f);
                if (chance_of_kind < 0.1f)
                {
                    goods_item[i] = accessorys[UnityEngine.Random.Range(1, 8)];
                    continue;
                }
                else if (chance_of_kind < 0.2f)
                {
                    goods_item[i] = makings[UnityEngine.Random.Range(1, 5)];
                    continue;
                }

                // With fewer than two passive props left the slot stays empty, which keeps the
                // reroll loop below from running without end.
                if (de_prop_pool.Count < 2)
                {
                    goods_item[i] = null;
                    continue;
                }

                do
                {
                    // Slot 5 rerolls while its passive prop has the same id and type as slot 4.
                    // This compares slot 4 even when slot 4 holds an accessory or material.
                    goods_item[i] = de_prop_pool[UnityEngine.Random.Range(0, de_prop_pool.Count)];
                } while (i == 5 && goods_item[i].id == goods_item[i - 1].id && goods_item[i].itemtype == goods_item[i - 1].itemtype);
            }
        }
    }

    /// <summary>
    /// 物品购买后物品置为null
    /// </summary>
    /// <param name="index"></param>
    public void set_goods_item_null(int index)
    {
        // Called after a purchase so display_goods skips that slot.
        goods_item[index] = null;
    }

    /// <summary>
    /// 刷新商店物品
    /// </summary>
    public void update_shop_item()
    {
        // Charges the current refresh price, refills and redraws the stock, then sets the next
        // price. The price is now_guanqia * 5 plus a random 0..5 times (now_guanqia - 1). Example:
        // stage 3 with a roll of 4 gives 15 + 8 = 23, and stage 1 always costs 5.
        if (money >= update_goods_num)
        {
            create_goods_item();
            display_goods();
            money -= update_goods_num;

            update_goods_num = now_guanqia * 5 + UnityEngine.Random.Range(0, 6) * (now_guanqia - 1);
            display_update_goods_num_ui();
        }
        else
        {
            datatransf_script.global_tips_display("灵魂不足", 1, 1, 1);
        }
    }

	#endregion

	#region 角色基本运行函数

	private void recovery()
    {
        // Adds recovery to hp once every 50 physics steps. UI_life later caps hp at the maximum,
        // so regeneration cannot overfill.
        recovery_time++;
        if (recovery_time == 50)
        {
            this_player.hp += this_player.recovery;
            recovery_time = 0;
        }
    }

    private void gang_air_get()
    {
        // Gang air is clamped at 0 here because damage elsewhere can push it below zero.
        if (this_player.gang_air <= 0)
        {
            this_player.gang_air = 0;
        }
        if (this_player.id == 3 || this_player.id == 5)
        {
            // For ids 3 and 5, regeneration happens every 50 steps, but only while an enemy is
            // near. Without one the counter pauses at its value instead of resetting. The result
            // is capped at max_gang_air.
            if (near_enemy != null)
            {
                gang_air_time++;
                if (gang_air_time == 50)
                {
                    this_player.gang_air += this_player.gang_air_recovery;
                    gang_air_time = 0;
                    if (this_player.gang_air > this_player.max_gang_air)
                    {
                        this_player.gang_air = this_player.max_gang_air;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Step counters for recovery and gang air regeneration; each resets to 0 when it reaches 50.
    /// </summary>
    private int recovery_time = 0;
    private int gang_air_time = 0;

    #endregion

    #region 背包方法

    /// <summary>
    /// 背包物品开始
    /// </summary>
    private void bag_item_start()
    {
        // Resets the shared item tables for a new run: material, accessory and passive counts go
        // to 0, props return to full charge with the matching sprite, and no-point stacks are
        // emptied. It then clears both bags. It runs at start and again on death. Every
        // no_point_props entry must be set, because that loop has no null check.
        foreach (making item in makings)
        {
            if (item != null)
            {
                item.num = 0;
            }
        }

        foreach (accessory item in accessorys)
        {
            if (item != null)
            {
                item.num = 0;
            }
        }

        foreach (prop item in props)
        {
            if (item != null)
            {
                item.charge_point = item.max_charge_point;
                item.item_image = item.prop_image[item.charge_point];
            }
        }

        foreach (de_prop item in de_props)
        {
            if (item != null)
                item.num = 0;
        }

        foreach (no_point_prop item in no_point_props)
        {
            item.num = 0;
            item.now_count = 0;
        }

        real_bag.bag_item.Clear();
        de_prop_bag.bag_item.Clear();
    }

    #endregion

    #region 角色移动方法

    /// <summary>
    /// 调整角色移动方法
    /// </summary>
    /// <param name="movespeed">角色本身移动速度</param>
    /// <param name="this_rigidbody">刚体</param>
    /// <param name="zengyi">速度需要加的百分比</param>
    public void move(float movespeed, Rigidbody2D this_rigidbody, float zengyi)
    {
        // Speed is this_player.movespeed times (1 + this_zengyi.movespeed), with a bonus at or
        // below -1 treated as -0.9 so speed stays positive. Example: base 40 with bonus 0.2 gives
        // 48, and velocity 48 * 0.1625 = 7.8. The input is normalized so diagonals are not faster.
        // Platforms other than Android and Windows get no movement here.
        if (this_player.can_move)
        {
            float nowspeed = this_player.movespeed * (1 + (this_zengyi.movespeed <= -1 ? -0.90f : this_zengyi.movespeed));
            if (Application.platform == RuntimePlatform.Android)
            {
                float xAxisSpeed = left_handle.Horizontal;
                float yAxisSpeed = left_handle.Vertical;
                this_rigidbody.velocity = new Vector2(left_handle.Horizontal, left_handle.Vertical).normalized * nowspeed * 0.1625f; //计算一阶速度
                // The running parameter is |x| + |y| of the input, so 0 means idle for the
                // animator.
                this_animator.SetFloat("running", Mathf.Abs(xAxisSpeed) + Mathf.Abs(yAxisSpeed));
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                float yAxisSpeed = Input.GetAxisRaw("Vertical");
                float xAxisSpeed = Input.GetAxisRaw("Horizontal");

                this_animator.SetFloat("running", Mathf.Abs(xAxisSpeed) + Mathf.Abs(yAxisSpeed));
                this_rigidbody.velocity = new Vector2(xAxisSpeed, yAxisSpeed).normalized * nowspeed * 0.1625f;//计算一阶速度
            }
        }
    }

    #endregion

    #region 界面

    private void UI_money()
    {
        money_num.text = money.ToString("F0");
    }

    /// <summary>
    /// Runs every frame. For each buff type, the first time it is present one icon is spawned under
    /// the object named buff, and the matching buffs_bool flag blocks duplicates. Paralysis and
    /// shackles come from flags on the player instead of the buff list.
    /// </summary>
    public void UI_buff()
    {
        if (buff.exist_buff(this_player.buff_list, buff_type.poison) && !buffs_bool[1])
        {
            buffs_bool[1] = true;
            GameObject buff = Instantiate(a_buff, GameObject.Find("buff").transform);
            buff.GetComponent<this_buff>().bufftype = buff_type.poison;
            buff.GetComponent<Image>().sprite = buff_sprite[1];
        }
        if (buff.exist_buff(this_player.buff_list, buff_type.burn) && !buffs_bool[2])
        {
            buffs_bool[2] = true;
            GameObject buff = Instantiate(a_buff, GameObject.Find("buff").transform);
            buff.GetComponent<this_buff>().bufftype = buff_type.burn;
            buff.GetComponent<Image>().sprite = buff_sprite[2];
        }
        if (buff.exist_buff(this_player.buff_list, buff_type.slow) && !buffs_bool[3])
        {
            buffs_bool[3] = true;
            GameObject buff = Instantiate(a_buff, GameObject.Find("buff").transform);
            buff.GetComponent<this_buff>().bufftype = buff_type.slow;
            buff.GetComponent<Image>().sprite = buff_sprite[3];
        }
        if (buff.exist_buff(this_player.buff_list, buff_type.unstrong) && !buffs_bool[4])
        {
            buffs_bool[4] = true;
            GameObject buff = Instantiate(a_buff, GameObject.Find("buff").transform);
            buff.GetComponent<this_buff>().bufftype = buff_type.unstrong;
            buff.GetComponent<Image>().sprite = buff_sprite[4];
        }
        if (this_player.bool_palsy && !buffs_bool[5])
        {
            buffs_bool[5] = true;
            GameObject buff = Instantiate(a_buff, GameObject.Find("buff").transform);
            buff.GetComponent<this_buff>().bufftype = buff_type.palsy;
            buff.GetComponent<Image>().sprite = buff_sprite[5];
        }
        if (this_player.bool_shackles && !buffs_bool[6])
        {
            buffs_bool[6] = true;
            GameObject buff = Instantiate(a_buff, GameObject.Find("buff").transform);
            buff.GetComponent<this_buff>().bufftype = buff_type.shackles;
            buff.GetComponent<Image>().sprite = buff_sprite[6];
        }
        if (buff.exist_buff(this_player.buff_list, buff_type.parasitic) && !buffs_bool[7])
        {
            buffs_bool[7] = true;
            GameObject buff = Instantiate(a_buff, GameObject.Find("buff").transform);
            buff.GetComponent<this_buff>().bufftype = buff_type.parasitic;
            buff.GetComponent<Image>().sprite = buff_sprite[7];
        }
    }

    /// <summary>
    /// Flips the minimap, shows "-" when it is open and "+" when folded, and redraws it.
    /// </summary>
    private void change_is_use_small_map()
    {
        is_use_small_map = !is_use_small_map;
        if (is_use_small_map)
        {
            fold_small_map_button.transform.GetChild(0).GetComponent<Text>().text = "-";
        }
        else
        {
            fold_small_map_button.transform.GetChild(0).GetComponent<Text>().text = "+";
        }
        UI_map();
    }

    /// <summary>
    /// Rebuilds the minimap from scratch. It is hidden in service rooms, the test scene, the clear
    /// room, the tutorial and the magic-sprite mode. Otherwise nine blocks form a 3×3 grid read top
    /// row first, with the corners transparent, giving a plus shape of the current room and its
    /// four neighbours.
    /// </summary>
    public void UI_map()
    {
        for (int i = 0; i < 25; i++)
        {
            Destroy(small_map_blocks[i]);
        }

        if (!is_use_small_map)
        {
            return;
        }
        if (SceneManager.GetActiveScene().name == "iron_room" || SceneManager.GetActiveScene().name == "wait_room" || SceneManager.GetActiveScene().name == "测试场"
            || datatransf_script.instance.game_mode == game_modes.first_player
            || datatransf_script.instance.game_mode == game_modes.world_of_magic_sprite || SceneManager.GetActiveScene().name == "通关房")
        {
            ui__map.SetActive(false);
            return;
        }
        ui__map.SetActive(true);
        for (int i = 0; i < 9; i++)
        {
            small_map_blocks[i] = Instantiate(small_map_block, small_map.transform.position, Quaternion.identity, small_map.transform);
        }

        List<rooms> house_maps = select_map.instance.map_rooms;
        int index = 0;
        for (int i = 1; i > -2; i--)
        {
            for (int j = -1; j < 2; j++)
            {
                if ((i == 1 && j != 0) || (i == -1 && j != 0))
                {
                    small_map_blocks[index].GetComponent<Image>().color = new Color(1, 1, 1, 0);
                }
                else
                {
                    // Blocks map to now_position + (j, i). Example at (2,0): block 1 shows (2,1),
                    // blocks 3, 4 and 5 show (1,0), (2,0) and (3,0), and block 7 shows (2,-1).
                    small_map_blocks[index].GetComponent<Image>().sprite = rooms.get_room_sprite(house_maps, new Vector2Int(now_position.x + j, now_position.y + i), small_map_blocks[index]);
                }

                index++;
            }
        }
    }

    private void dead()
    {
        if (this_player.hp <= 0)
        {
            // 销毁敌人箭头
            foreach (GameObject arrow in enemy_UI_position_arrow)
            {
                Destroy(arrow);
            }

            // The first death with deskill 89 revives at 10% of base max hp;
            // wanhua_player_right4_time then stops a second revive.
            if (wanhua_player_right4_time == 0 && skill.instance.select_deskills.Contains(89))
            {
                this_player.hp = this_player.maxhp * 0.1f;
                wanhua_player_right4_time += 1;
            }
            else
            {
                player_data.load_player_data();
                last_game_data.delete_last_game_data();
                // The achievement checks and the settlement read the passive bag and the bag, so
                // they run before bag_item_start clears them.
                dead_achievement_dual();
                dead_achievement_add();
                GameObject.FindGameObjectWithTag("data_transf").GetComponent<AudioSource>().clip =
                    GameObject.FindGameObjectWithTag("data_transf").GetComponent<player_music>().dead_music;
                GameObject.FindGameObjectWithTag("data_transf").GetComponent<AudioSource>().Play();
                GameObject.Find("data_transf").GetComponent<player_music>().boss_music_deplayer();
                // The death text is spawned before dead_reward, which writes into an object found
                // by the name dead_reward_text.
                Instantiate(dead_text);
                dead_reward();
                bag_item_start();
                Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// 提示的内容
    /// </summary>
    private void tip_set()
    {
        // Adds the shared tips, then extra tips for ids 1, 2, 3, 5 and 7. Tips accumulate in the
        // list, so each call adds another copy.
        tips.Add("要是有足够的材料的话，别忘了在铁匠房间合成配件，来增强自己的武器。");
        tips.Add("你知道吗，武器在凑够足够的配件是可以炼化成更好的武器。");
        tips.Add("天赋树可以在每次打完Boss后进入铁匠房间选择，每次每个天赋树都只能在一层中选择一个。");
        tips.Add("祸斗同时向周围发射火球，离它越近受到伤害就会越高。");
        tips.Add("武器和物品都有稀有度之分，最高的是红色,最低级的是白色。");
        tips.Add("若是在视野之外也可以根据弹幕的圆心来判断祸斗的位置哦。");
        tips.Add("可以根据妖物死亡时的效果颜色来知道该妖物的属性。");
        tips.Add("武器稀有度由高到低是：红(神器),金(惊世),粉(史诗),蓝(精良),绿(优良),白(平凡)");
        tips.Add("就算是相同的人偶用不同的材质做出来也有不同的特性");
        tips.Add("如果不知道敌人的攻击属性的话不妨可以看看产生的伤害数字，可以从颜色中判断攻击的属性。");
        tips.Add("如果不知道天气对人偶的影响的话不妨去看看伏魔录，那里有关于天气影响的记录。");
        switch (this_player.id)
        {
            case 1:
                tips.Add("乾坤弓可以穿透障碍物进行攻击，只是弹道速度会很慢。");
                tips.Add("飞雷针拥有所有弓类武器最快的弹道速度，快如雷电。");
                tips.Add("有的武器炼化不止要消耗配件，还会降低人物的属性，如：破天。");
                break;
            case 2:
                tips.Add("初生之花可以炼化成所有基础属性类型的花系武器，还有具有吸血和毒效果的曼殊沙华。");
                tips.Add("五种花系武器属性分别是，蔷薇(冰)，鸢尾(火)，蓝雪花(水)，凌霄花(电)，玫瑰(木)");
                tips.Add("万华可以通过天赋强化来获得自然生命恢复，甚至可以在水地形中获得更强的生命恢复");
                tips.Add("有的武器炼化不止要消耗配件，还会降低人物的属性，如：曼丽藤萝。");
                break;
            case 3:
                tips.Add("神机的罡气可以保护自己免受物理伤害");
                tips.Add("神机的技能有时在怪物密集时有奇效");
                tips.Add("罡气只有在一段时间没有受到伤害后才会恢复");
                break;
            case 5:
                tips.Add("灵石武器可以更容易地获得类似祸斗的妖魂石这样的道具。");
                tips.Add("灵石武器虽然伤害很低但是攻速很快依旧可以打出不低的伤害。");
                break;
            case 7:
                tips.Add("武刃这种武器有专注于持续攻击的太刀分支和专注于第一击伤害的打刀分支。");
                break;
            case 4:
            case 6:
                break;
        }
    }

    /// <summary>
    /// UI显示提示的部分
    /// </summary>
    private void UI_tip()
    {
        // Adds 2 per physics step, so a new random tip appears every 500 steps. The same tip can
        // be picked twice in a row.
        tip_time += 2;
        if (tip_time >= 1000)
        {
            int tip_index = UnityEngine.Random.Range(0, tips.Count);
            tip_text.text = tips[tip_index];
            tip_time = 0;
        }
    }

    private void change_heart_image_start()
    {
        // Each heart set is read as index 0 empty, 1 quarter, 2 half, 3 three-quarter and 4 full.
        // Types without their own set use hert_images.
        if (this_player.player_type == player_types.kui)
        {
            full_heart = kui_hert_images[4];
            half_heart = kui_hert_images[2];
            null_heart = kui_hert_images[0];
            one_fourth_heart = kui_hert_images[1];
            three_fourth_heart = kui_hert_images[3];
        }
        else if (this_player.player_type == player_types.wanhua)
        {
            full_heart = wanhua_hert_images[4];
            half_heart = wanhua_hert_images[2];
            null_heart = wanhua_hert_images[0];
            one_fourth_heart = wanhua_hert_images[1];
            three_fourth_heart = wanhua_hert_images[3];
        }
        else if (this_player.player_type == player_types.fengu)
        {
            full_heart = fengu_hert_images[4];
            half_heart = fengu_hert_images[2];
            null_heart = fengu_hert_images[0];
            one_fourth_heart = fengu_hert_images[1];
            three_fourth_heart = fengu_hert_images[3];
        }
        else
        {
            full_heart = hert_images[4];
            half_heart = hert_images[2];
            null_heart = hert_images[0];
            one_fourth_heart = hert_images[1];
            three_fourth_heart = hert_images[3];
        }
    }

    /// <summary>
    /// 生命UI
    /// </summary>
    private void UI_life()
    {
        // Max hp is maxhp * (1 + bonus) + flat, and hp above it is capped. Each heart stands for
        // 20 hp, and both heart counts round up. Example: max 110 and hp 47 give 6 slots. 47 / 20
        // = 2.35 rounds up to 3 filled hearts, the third one a quarter since 0.35 >= 0.25, and
        // hearts 4 to 6 are empty.
        if (this_player.hp > this_player.maxhp + this_zengyi.maxhp * this_player.maxhp + this_zengyi.maxhp_value)
        {
            this_player.hp = this_player.maxhp + this_zengyi.maxhp * this_player.maxhp + this_zengyi.maxhp_value;
        }
        float full_heart_num = this_player.hp / 20;
        float max_heart_num = (this_player.maxhp + this_zengyi.maxhp * this_player.maxhp + this_zengyi.maxhp_value) / 20;
        int full_int = Mathf.FloorToInt(max_heart_num);
        int one_int = Mathf.FloorToInt(full_heart_num);
        float yushu = max_heart_num - full_int;
        float yushu2 = full_heart_num - one_int;
        int heart_slot_num = 0;
        int filled_heart_num = 0;
        if (yushu > 0f)
        {
            heart_slot_num = full_int + 1;
        }
        else
        {
            heart_slot_num = full_int;
        }
        if (yushu2 > 0f)
        {
            filled_heart_num = one_int + 1;
        }
        else
        {
            filled_heart_num = one_int;
        }
        // Slots beyond the heart count are made invisible; at most 20 hearts, or 400 hp, can be
        // shown.
        for (int i = 0; i < 20; i++)
        {
            if (i < heart_slot_num)
            {
                hp_UI_heart[i].color = new Color(1, 1, 1, 1);
            }
            else
            {
                hp_UI_heart[i].color = new Color(1, 1, 1, 0);
            }
        }
        for (int i = 0; i < heart_slot_num; i++)
        {
            if (i < filled_heart_num)
            {
                hp_UI_heart[i].color = new Color(1, 1, 1, 1);
                hp_UI_heart[i].sprite = full_heart;
                // Only the last filled heart shows a part. A remainder of exactly 0 keeps it full,
                // and a remainder under 0.25 shows an empty heart.
                if (i == filled_heart_num - 1)
                {
                    if (yushu2 >= 0.75f)
                    {
                        hp_UI_heart[i].sprite = three_fourth_heart;
                    }
                    else if (yushu2 >= 0.5f)
                    {
                        hp_UI_heart[i].sprite = half_heart;
                    }
                    else if (yushu2 >= 0.25f)
                    {
                        hp_UI_heart[i].sprite = one_fourth_heart;
                    }
                    else if (yushu2 > 0f)
                    {
                        hp_UI_heart[i].sprite = null_heart;
                    }
                }
            }
            else
            {
                hp_UI_heart[i].sprite = null_heart;
            }
        }
        hp_text.text = this_player.hp.ToString("F0");
    }

    /// <summary>
    /// 罡气UI
    /// </summary>
    private void UI_gang_air()
    {
        // Only ids 3 and 5 have gang air; the aura object is shown only while gang air is above 0.
        if (this_player.id == 3 || this_player.id == 5)
        {
            gang_air_slider.maxValue = this_player.max_gang_air;
            gang_air_slider.value = this_player.gang_air;
            gang_air_text.text = this_player.gang_air.ToString("F0");
            if (this_player.gang_air > 0)
            {
                gang_air_object.SetActive(true);
            }
            else
            {
                gang_air_object.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 弹窗展示
    /// </summary>
    private void tanchuang_display()
    {
        // A small state machine. At 0 with a queued message, the popup opens and the text arrives
        // 0.33 s later. The counter then rises each step while the popup is active. At 50 it
        // starts to close and resets to 0 once the object is hidden. The counter passes 50 during
        // the close, so neither branch fires again meanwhile.
        if (tanchuang_animator.gameObject.activeSelf)
        {
            tanchuang_time++;
        }

        if (tanchuang_time == 50)
        {
            tanchuang_animator.SetBool("tanchuang_able", false);
            tanchuang_text.text = "";
            StartCoroutine(tanchuang_text_display_destory(0));
        }
        else if (tanchuang_string_list.Count > 0 && tanchuang_time == 0)
        {
            tanchuang_animator.gameObject.SetActive(true);
            tanchuang_animator.SetBool("tanchuang_able", true);
            StartCoroutine(tanchuang_text_display_destory(1));
        }
    }
    /// <summary>
    /// 弹窗动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator tanchuang_text_display_destory(int num)
    {
        // num 1 fills the popup with the queue head after the open delay and removes that head.
        // Any other value hides the popup after the close delay and frees the queue for the next
        // message.
        if (num == 1)
        {
            yield return new WaitForSeconds(0.33f);
            tanchuang_text.text = tanchuang_string_list[0];
            tanchuang_string_list.RemoveAt(0);
        }
        else
        {
            yield return new WaitForSeconds(0.33f);
            tanchuang_animator.gameObject.SetActive(false);
            tanchuang_time = 0;
        }
    }

    public void reward_boolbutton()
    {
        reward_UI_gameobject.SetActive(false);
    }

    /// <summary>
    /// End-of-run settlement. In the magic-sprite mode the bag is discarded and boss kills become
    /// fragments. Otherwise each bag item is sold for num * price into money, and money then
    /// becomes soul fragments plus one evidence. Example: 3 items priced 10 plus 50 money give 80.
    /// The kill counts are added to the saved total in both modes.
    /// </summary>
    public void get_reward()
    {
        player_data data = player_data.load_player_data();
        if (datatransf_script.instance.game_mode == game_modes.world_of_magic_sprite)
        {
            real_bag.bag_item.Clear();
            reward_UI_gameobject.SetActive(true);
            reward_text.text = "幻术碎片为:" + kill_boss_num.ToString() + "\n";
            data.kill_monster_num += kill_boss_num + kill_elite_num + kill_ordinary_num;
            data.huanshuyaojing_fragment += kill_boss_num;
        }
        else
        {
            foreach (item item in real_bag.bag_item)
            {
                money += item.num * item.price;
            }

            real_bag.bag_item.Clear();
            reward_UI_gameobject.SetActive(true);
            reward_text.text = "灵魂碎片为:" + money.ToString() + "\n";
            reward_text.text += "获得一个天地之证!";
            data.fragment_souls += money;
            data.evidence_of_tiandi++;
            data.kill_monster_num += kill_boss_num + kill_elite_num + kill_ordinary_num;
        }
		player_data.save_player_data(data);
    }


    /// <summary>
    /// 当玩家死亡时的结算
    /// </summary>
    public void dead_reward()
    {
        // The same settlement as get_reward without the evidence, writing to the death screen
        // text. Each type also loses 5 durability.
        player_data data = player_data.load_player_data();
        if (datatransf_script.instance.game_mode == game_modes.world_of_magic_sprite)
        {
            real_bag.bag_item.Clear();
            GameObject.Find("dead_reward_text").GetComponent<Text>().text = "幻术碎片为:" + kill_boss_num.ToString() + "\n";
            data.kill_monster_num += kill_boss_num + kill_elite_num + kill_ordinary_num;
            data.huanshuyaojing_fragment += kill_boss_num;
        }
        else
        {
            foreach (item item in real_bag.bag_item)
            {
                money += item.num * item.price;
            }

            real_bag.bag_item.Clear();
            GameObject.Find("dead_reward_text").GetComponent<Text>().text = "灵魂碎片为:" + money.ToString() + "\n";
            data.fragment_souls += money;
            data.kill_monster_num += kill_boss_num + kill_elite_num + kill_ordinary_num;
        }

        switch (this_player.player_type)
        {
            case player_types.fengu:
                data.fengu_durability -= 5;
                break;
            case player_types.wanhua:
                data.wanhua_durability -= 5;
                break;
            case player_types.shenji:
                data.shenji_durability -= 5;
                break;
            case player_types.kui:
                data.kui_durability -= 5;
                break;
        }
		player_data.save_player_data(data);
    }

	#endregion 界面

	#region 无点数道具

	/// <summary>
	/// 现在的无点数道具数量(播放UI动画)
	/// </summary>
	private void display_now_no_point_porp_num()
    {
        // Shows the held no-point prop's count as three digits only while it is in use. Example:
        // 127 gives hundreds 1, tens (127 - 100) / 10 = 2, and units 7. The default prop (id 0)
        // always shows 000. A count of 1000 or more would index past a 10-sprite numbers table.
        if (is_use_no_point_prop)
        {
            no_point_prop_cd_image.color = new Color(0, 0, 0, 0.41960785f);
            now_no_point_porp_ge.color = new Color(1, 1, 1, 1);
            now_no_point_porp_shi.color = new Color(1, 1, 1, 1);
            now_no_point_porp_bai.color = new Color(1, 1, 1, 1);
            int prop_count = now_no_point_prop.now_count;
            int hun_num = prop_count / 100;
            int shi_num = (prop_count - 100 * hun_num) / 10;
            int ge_num = prop_count % 10;
            if (now_no_point_prop.id == 0)
            {
                ge_num = 0;
                shi_num = 0;
                hun_num = 0;
            }

            now_no_point_porp_ge.sprite = numbers[ge_num];
            now_no_point_porp_shi.sprite = numbers[shi_num];
            now_no_point_porp_bai.sprite = numbers[hun_num];
        }
        else
        {
            no_point_prop_cd_image.color = new Color(0, 0, 0, 0);
            now_no_point_porp_ge.color = new Color(1, 1, 1, 0);
            now_no_point_porp_shi.color = new Color(1, 1, 1, 0);
            now_no_point_porp_bai.color = new Color(1, 1, 1, 0);
        }
    }

    /// <summary>
    /// 使用无点数道具
    /// </summary>
    public void use_no_point_porp()
    {
        // Switches between the weapon and the no-point prop: one object is shown and the other
        // hidden. The slot icon shows whichever one the next press would switch to.
        is_use_no_point_prop = !is_use_no_point_prop;
        now_no_point_prop_object.SetActive(is_use_no_point_prop);
        arm.instance.this_arm_create_object.SetActive(!is_use_no_point_prop);
        if (is_use_no_point_prop)
        {
            now_no_point_prop_image.sprite = arm.instance.this_armobject.image;
        }
        else
        {
            now_no_point_prop_image.sprite = now_no_point_prop.item_image;
        }
    }

    /// <summary>
    /// 无点数开始
    /// </summary>
    private void no_point_prop_start()
    {
        // Starts with the default no-point prop (index 0), its object created under the arm and
        // hidden until use_no_point_porp shows it.
        now_no_point_prop = no_point_props[0];
        now_no_point_prop_object = Instantiate(no_point_props[0].no_point_prop_gameobject,
            GameObject.Find("arm").transform.position, Quaternion.identity, GameObject.Find("arm").transform);
        now_no_point_prop_object.SetActive(false);
    }

    #endregion

    #region 主动道具

    /// <summary>
    /// 在战斗场景使用道具(编辑器UI按钮接口)
    /// </summary>
    public void use_prop()
    {
        // Uses the held prop only if it has charge. Ids 1 and 2 also spawn their effect on the
        // player, and id 3 has none. The icon is refreshed afterwards from item_image. A prop
        // without charge shows a tip, and no prop does nothing.
        if (now_prop != null)
        {
            if (now_prop.charge_point > 0)
            {
                switch (now_prop.id)
                {
                    case 1:
                        now_prop.use_prop_1();
                        Instantiate(recovery_effects, transform.position, Quaternion.identity, transform);
                        break;
                    case 2:
                        now_prop.use_prop_2();
                        Instantiate(use_prop_effects, transform.position, Quaternion.identity, transform);
                        break;
                    case 3:
                        now_prop.use_prop_3();
                        break;
                }

                now_prop_image.sprite = now_prop.item_image;
            }
            else
            {
                datatransf_script.instance.tips_plan.SetActive(true);
                datatransf_script.instance.tips_ui.text = "当前道具没有充能了";
            }
        }
    }

    #endregion

    #region 被动道具

    /// <summary>
    /// 被动道具池开始
    /// </summary>
    private void de_prop_pool_start()
    {
        // Rebuilt per character. Ids 1 to 4 add their own entries, then every id gets the same
        // twelve shared entries. The chosen indexes do not overlap, so no passive prop is listed
        // twice.
        de_prop_pool.Clear();
        switch (this_player.id)
        {
            case 1:
                de_prop_pool.Add(de_props[1]);
                de_prop_pool.Add(de_props[4]);
                de_prop_pool.Add(de_props[12]);
                de_prop_pool.Add(de_props[18]);
                de_prop_pool.Add(de_props[19]);
                break;
            case 2:
                de_prop_pool.Add(de_props[6]);
                break;
            case 3:
                de_prop_pool.Add(de_props[2]);
                de_prop_pool.Add(de_props[4]);
                break;
            case 4:
                de_prop_pool.Add(de_props[12]);
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
        }

        de_prop_pool.Add(de_props[5]);
        de_prop_pool.Add(de_props[3]);
        de_prop_pool.Add(de_props[7]);
        de_prop_pool.Add(de_props[8]);
        de_prop_pool.Add(de_props[9]);
        de_prop_pool.Add(de_props[10]);
        de_prop_pool.Add(de_props[11]);
        de_prop_pool.Add(de_props[13]);
        de_prop_pool.Add(de_props[14]);
        de_prop_pool.Add(de_props[15]);
        de_prop_pool.Add(de_props[16]);
        de_prop_pool.Add(de_props[20]);
    }

    /// <summary>
    /// 无点数道具池开始
    /// </summary>
    private void no_point_prop_pool_start()
    {
        no_point_prop_pool.Clear();
        switch (this_player.id)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
        }
        // Ids 1 to 6 get no-point props 1 to 3, while other ids, including 7, get none.
        // create_goods_item skips no-point slots for id 7, and chest drops skip them for the kui
        // type.
        if (this_player.id >= 1 && 6 >= this_player.id)
        {
            no_point_prop_pool.Add(no_point_props[1]);
            no_point_prop_pool.Add(no_point_props[2]);
            no_point_prop_pool.Add(no_point_props[3]);
        }
    }

    /// <summary>
    /// 提示武器的时候的按钮功能
    /// </summary>
    public void tips_arm_button()
    {
        // Flips the arrow icon and the panel with tips_arm_bool, then rebuilds the text on every
        // press so it shows the current weapon and event.
        if (tips_arm_bool)
        {
            tips_arm_image.sprite = tips_arm_images[0];
        }
        else
        {
            tips_arm_image.sprite = tips_arm_images[1];
        }
        tips_arm.SetActive(tips_arm_bool);
        tips_arm_bool = !tips_arm_bool;
        tips_armtext();
    }

    /// <summary>
    /// 武器提示文本
    /// </summary>
    private void tips_armtext()
    {
        // Lists the current weapon and its derivations, then the text for the current event stage.
        // Only event_spider and power_broke_out at progress 0 to 6 add a line. Other events leave
        // only the header.
        tips_armtext_text.text = "当前武器：" + arm.instance.this_armobject.arm_name + "\n";
        tips_armtext_text.text += tips_arm_text_next_arm_accessory(arm.instance.this_armobject.id) + "\n";
        tips_armtext_text.text += "当前事件：\n";
        if (select_map.instance.now_event == "event_spider" && select_map.instance.event_progress == 0)
        {
            tips_armtext_text.text += "周围的地面上有许多白色的丝状物(事件进度 0/6)";
        }
        else if (select_map.instance.now_event == "event_spider" && select_map.instance.event_progress == 1)
        {
            tips_armtext_text.text += "看来这周围不只有普通妖怪出现，还有某种昆虫类妖怪出没(事件进度 1/6)";
        }
        else if (select_map.instance.now_event == "event_spider" && select_map.instance.event_progress == 2)
        {
            tips_armtext_text.text += "看来作乱的妖怪是蜘蛛精了，往后可能还会出现更多，到底要不要管呢(事件进度 2/6)";
        }
        else if (select_map.instance.now_event == "event_spider" && select_map.instance.event_progress == 3)
        {
            tips_armtext_text.text += "刚刚那个小蜘蛛精好像说过首领什么的，看来它们是有一个群体呢(事件进度 3/6)";
        }
        else if (select_map.instance.now_event == "event_spider" && select_map.instance.event_progress == 4)
        {
            tips_armtext_text.text += "从情况上来看他们在附近应该有一个巢穴(事件进度 4/6)";
        }
        else if (select_map.instance.now_event == "event_spider" && select_map.instance.event_progress == 5)
        {
            tips_armtext_text.text += "已经确定了它们的巢穴就在下一个区域(事件进度 5/6)";
        }
        else if (select_map.instance.now_event == "event_spider" && select_map.instance.event_progress == 6)
        {
            tips_armtext_text.text += "蜘蛛精首领死了，巢穴也被我一把火烧掉了，这下这片区域应该不会有蜘蛛精为祸作乱了吧(事件进度 6/6)";
        }
        else if (select_map.instance.now_event == "power_broke_out" && select_map.instance.event_progress == 0)
        {
            tips_armtext_text.text += "这附近弥漫着浓浓的妖力，不像是寻常妖怪的力量，不妨调查下看看吧(事件进度 0/6)";
        }
        else if (select_map.instance.now_event == "power_broke_out" && select_map.instance.event_progress == 1)
        {
            tips_armtext_text.text += "这一片区域都散发着相同的妖力，看来类似的水晶不止一个(事件进度 1/6)";
        }
        else if (select_map.instance.now_event == "power_broke_out" && select_map.instance.event_progress == 2)
        {
            tips_armtext_text.text += "大妖经过战斗产生过剩的妖力影响了这一片的妖物呢，事情有点棘手了(事件进度 2/6)";
        }
        else if (select_map.instance.now_event == "power_broke_out" && select_map.instance.event_progress == 3)
        {
            tips_armtext_text.text += "接下来还有几个水晶要处理(事件进度 3/6)";
        }
        else if (select_map.instance.now_event == "power_broke_out" && select_map.instance.event_progress == 4)
        {
            tips_armtext_text.text += "水晶越来越纯净了，看来前面可能就是大妖的战场(事件进度 4/6)";
        }
        else if (select_map.instance.now_event == "power_broke_out" && select_map.instance.event_progress == 5)
        {
            tips_armtext_text.text += "这里看来不是大妖的战场，看来判断有误呢(事件进度 5/6)";
        }
        else if (select_map.instance.now_event == "power_broke_out" && select_map.instance.event_progress == 6)
        {
            tips_armtext_text.text += "这里的水晶终于处理完了，拿着收集到的大妖水晶回去问问" + global_data.load_global_data().player_name + "怎么处理吧(事件进度 6/6)";
        }
    }

    /// <summary>
    /// Numbers up to six derivations, 一 to 六, each with its two required accessories. A weapon with
    /// more than six derivations shows only the first six.
    /// </summary>
    private string tips_arm_text_next_arm_accessory(int id)
    {
        string sb = "";
        for (int i = 0; i < arm.instance.armobjects[id].next_arms.Length; i++)
        {
            switch (i)
            {
                case 0:
                    sb += "一：" + arm.instance.armobjects[id].next_arms[0].arm_name + "   " +
                                      return_accessory_next_arm(arm.instance.armobjects[id].next_arms[i].id)
                                      + "\n";
                    break;
                case 1:
                    sb += "二：" + arm.instance.armobjects[id].next_arms[1].arm_name + "   " +
                                      return_accessory_next_arm(arm.instance.armobjects[id].next_arms[i].id)
                                      + "\n";
                    break;
                case 2:
                    sb += "三：" + arm.instance.armobjects[id].next_arms[2].arm_name + "   " +
                                      return_accessory_next_arm(arm.instance.armobjects[id].next_arms[i].id)
                                      + "\n";
                    break;
                case 3:
                    sb += "四：" + arm.instance.armobjects[id].next_arms[3].arm_name + "   " +
                                      return_accessory_next_arm(arm.instance.armobjects[id].next_arms[i].id)
                                      + "\n";
                    break;
                case 4:
                    sb += "五：" + arm.instance.armobjects[id].next_arms[4].arm_name + "   " +
                                      return_accessory_next_arm(arm.instance.armobjects[id].next_arms[i].id)
                                      + "\n";
                    break;
                case 5:
                    sb += "六：" + arm.instance.armobjects[id].next_arms[5].arm_name + "   " +
                                      return_accessory_next_arm(arm.instance.armobjects[id].next_arms[i].id)
                                      + "\n";
                    break;
            }
        }
        return sb;
    }

    /// <summary>
    /// Maps a target weapon id to the two accessory ids its upgrade needs. Example: id 15 gives 4
    /// and 3, "聚魔环*1   玄重机*1". An id not listed leaves both at 0, and append_meta_name adds no name
    /// for 0, giving "*1   *1".
    /// </summary>
    string return_accessory_next_arm(int id)
    {
        StringBuilder new_sb = new StringBuilder();
        int meta1 = 0;
        int meta2 = 0;
        switch (id)
        {
            case 2:
            case 3:
            case 4:
            case 5:
                meta1 = 3;
                meta2 = 3;
                break;
            case 6:
            case 7:
            case 8:
                meta1 = 1;
                meta2 = 1;
                break;
            case 9:
            case 10:
                meta1 = 2;
                meta2 = 2;
                break;
            case 11:
                meta1 = 1;
                meta2 = 1;
                break;
            case 13:
            case 14:
                meta1 = 3;
                meta2 = 3;
                break;
            case 15:
                meta1 = 4;
                meta2 = 3;
                break;
            case 16:
                meta1 = 5;
                meta2 = 3;
                break;
            case 17:
                meta1 = 2;
                meta2 = 2;
                break;
            case 18:
                meta1 = 5;
                meta2 = 2;
                break;
            case 19:
            case 21:
            case 23:
            case 25:
            case 27:
                meta1 = 3;
                meta2 = 1;
                break;
            case 20:
            case 22:
            case 24:
            case 26:
            case 28:
            case 30:
                meta1 = 4;
                meta2 = 4;
                break;
            case 31:
            case 32:
            case 34:
            case 37:
                meta1 = 3;
                meta2 = 3;
                break;
            case 33:
            case 35:
                meta1 = 3;
                meta2 = 5;
                break;
            case 38:
                meta1 = 3;
                meta2 = 7;
                break;
            case 39:
                meta1 = 7;
                meta2 = 7;
                break;
            case 40:
            case 42:
                meta1 = 4;
                meta2 = 4;
                break;
            case 41:
                meta1 = 4;
                meta2 = 2;
                break;
            case 43:
                meta1 = 3;
                meta2 = 3;
                break;
            case 44:
                meta1 = 3;
                meta2 = 4;
                break;
            case 45:
            case 46:
                meta1 = 5;
                meta2 = 5;
                break;
            case 47:
                meta1 = 3;
                meta2 = 5;
                break;
            case 48:
                meta1 = 3;
                meta2 = 3;
                break;
            case 49:
                meta1 = 2;
                meta2 = 2;
                break;
            case 66:
                meta1 = 3;
                meta2 = 3;
                break;
            case 67:
                meta1 = 4;
                meta2 = 4;
                break;
            case 68:
                meta1 = 3;
                meta2 = 4;
                break;
            case 69:
                meta1 = 7;
                meta2 = 4;
                break;
            case 70:
            case 73:
            case 74:
                meta1 = 4;
                meta2 = 4;
                break;
            case 71:
                meta1 = 4;
                meta2 = 5;
                break;
            case 72:
                meta1 = 1;
                meta2 = 2;
                break;
            case 75:
            case 76:
            case 78:
            case 81:
            case 83:
                meta1 = 3;
                meta2 = 3;
                break;
            case 77:
            case 79:
            case 94:
                meta1 = 6;
                meta2 = 6;
                break;
            case 82:
            case 84:
                meta1 = 2;
                meta2 = 2;
                break;
            case 85:
                meta1 = 5;
                meta2 = 5;
                break;
            case 86:
            case 87:
            case 88:
            case 89:
                meta1 = 5;
                meta2 = 3;
                break;
            case 90:
            case 91:
            case 92:
            case 93:
                meta1 = 3;
                meta2 = 3;
                break;
            case 95:
            case 98:
                meta1 = 4;
                meta2 = 4;
                break;
            case 96:
            case 97:
            case 99:
                meta1 = 3;
                meta2 = 3;
                break;
        }
        append_meta_name(ref new_sb, meta1);
        new_sb.Append("*1   ");
        append_meta_name(ref new_sb, meta2);
        new_sb.Append("*1");
        return new_sb.ToString();

        // Appends the accessory name for ids 1 to 7 and nothing for any other id. It uses the same
        // numbering as the accessorys table.
        void append_meta_name(ref StringBuilder sb, int meta)
        {
            switch (meta)
            {
                case 1:
                    sb.Append("千机阀");
                    break;
                case 2:
                    sb.Append("毒箱");
                    break;
                case 3:
                    sb.Append("玄重机");
                    break;
                case 4:
                    sb.Append("聚魔环");
                    break;
                case 5:
                    sb.Append("百用转轮");
                    break;
                case 6:
                    sb.Append("破法刺");
                    break;
                case 7:
                    sb.Append("嗜血妖魂");
                    break;
            }
        }
    }
	#endregion

	#region 计时器
	private void display_play_timer()
    {
        play_timer++;
        if (displayer_play_time_bool)
        {
            // Steps divided by 50 give seconds, and F0 rounds to whole seconds.
            displayer_play_time_text.text = (play_timer / 50f).ToString("F0");
        }
    }

    private void open_play_time_display()
    {
        // One-way: nothing here turns the timer display off again.
        displayer_play_time_bool = true;
        displayer_play_time_text.gameObject.SetActive(true);
    }
    #endregion

    #region 背包出售按钮
    /// <summary>
    /// 出售物品
    /// </summary>
    public void salt_item()
    {
        // A no-point prop can be sold only when its stack holds at least one pickup's worth
        // (get_count). Any other type needs a count above 0.
        if (bag_item.now_click_item.itemtype == item_type.no_point_prop && ((no_point_prop)bag_item.now_click_item).now_count >= ((no_point_prop)bag_item.now_click_item).get_count || (bag_item.now_click_item.itemtype != item_type.no_point_prop && bag_item.now_click_item.num > 0))
        {
            bool is_can_destory = false;
            if (bag_item.now_click_item.itemtype == item_type.prop)
            {
                // Selling the active prop clears the slot and its icons; no count is changed for
                // it.
                now_prop = null;
                now_prop_image.sprite = null;
                now_prop_image.color = new Color(1, 1, 1, 0);
                porp_bag_item.GetComponent<bag_item>().item_image.color = new Color(1, 1, 1, 0);
                is_can_destory = true;
            }

            // Materials lose one per sale and leave the bag at 0.
            if (bag_item.now_click_item.itemtype == item_type.making)
            {
                bag_item.now_click_item.num -= 1;
                if (bag_item.now_click_item.num == 0)
                {
                    real_bag.bag_item.Remove(bag_item.now_click_item);
                }

                is_can_destory = true;
            }

            if (bag_item.now_click_item.itemtype == item_type.accessory)
            {
                // Accessories are refused with a tip; is_can_destory stays false, so no money is
                // paid.
                datatransf_script.global_tips_display("我对这些配件并不感兴趣", 1, 1, 1);
            }

            if (bag_item.now_click_item.itemtype == item_type.no_point_prop)
            {
                ((no_point_prop)bag_item.now_click_item).now_count -= ((no_point_prop)bag_item.now_click_item).get_count;
                // An emptied no-point stack falls back to the default prop (index 0). The held
                // object is rebuilt with the same rotation, the bag entry is removed, and the bag
                // slot is pointed at the default.
                if (((no_point_prop)bag_item.now_click_item).now_count == 0)
                {
                    float arm_rota = now_no_point_prop_object.transform.eulerAngles.z;
                    Destroy(now_no_point_prop_object);
                    now_no_point_prop_object = Instantiate(no_point_props[0].no_point_prop_gameobject,
                        GameObject.Find("arm").transform.position, Quaternion.identity,
                        GameObject.Find("arm").transform);
                    now_no_point_prop_object.transform.eulerAngles = new Vector3(0, 0, arm_rota);
                    if (!is_use_no_point_prop)
                    {
                        now_no_point_prop_object.SetActive(false);
                    }

                    now_no_point_prop = no_point_props[0];
                    now_no_point_prop.now_count = 0;
                    if (!is_use_no_point_prop)
                    {
                        now_no_point_prop_image.sprite = now_no_point_prop.item_image;
                    }

                    real_bag.bag_item.Remove(bag_item.now_click_item);

                    no_point_porp_bag_item.GetComponent<bag_item>().this_item = now_no_point_prop;
                    no_point_porp_bag_item.GetComponent<bag_item>().item_image.sprite = now_no_point_prop.item_image;
                    no_point_porp_bag_item.GetComponent<bag_item>().item_image.color = new Color(1, 1, 1, 1);
                }

                is_can_destory = true;
            }

            if (bag_item.now_click_item != null & is_can_destory)
            {
                // Pays half the price with integer division, so a price of 15 pays 7. When the
                // item's count reaches 0 the sell button, price and description are hidden.
                money += bag_item.now_click_item.price / 2;

                if (bag_item.now_click_item.num <= 0)
                {
                    salt_button.SetActive(false);
                    item_price.SetActive(false);
                    GameObject.Find("介绍").GetComponent<Text>().text = "";
                    GameObject.Find("介绍名称").GetComponent<Text>().text = "";
                }
            }
        }
        else
        {
            datatransf_script.global_tips_display("数量不足，无法出售", 1, 1, 1);
        }
    }
    #endregion

    #region 背包面板
    /// <summary>
    /// 设置属性
    /// </summary>
    private void set_attribute()
    {
        // Builds the stats text. Attack is base * (1 + bonus). Attack speed is base * (1 - bonus),
        // an interval that shrinks as the bonus grows. Max hp is followed by current hp in
        // parentheses. Each reduction is (1 - stored value) * 100, so a stored 0.9 reads 10%.
        string p_string = "";
        p_string += "攻击伤害：" + (arm.instance.this_armobject.attack + arm.instance.this_zengyi.attack * arm.instance.this_armobject.attack).ToString("F1") + "(" + arm.instance.this_armobject.attack.ToString("F1") + ")\n";
        p_string += "攻击速度：" + (arm.instance.this_armobject.attackspeed - arm.instance.this_zengyi.attackspeed * arm.instance.this_armobject.attackspeed).ToString("F2") + "(" + arm.instance.this_armobject.attackspeed.ToString("F2") + ")\n";
        p_string += "移动速度：" + (this_player.movespeed + this_zengyi.movespeed * this_player.movespeed).ToString("F0") + "(" + this_player.movespeed.ToString("F0") + ")\n";
        p_string += "最大生命：" + (this_player.maxhp + this_zengyi.maxhp * this_player.maxhp + this_zengyi.maxhp_value).ToString("F0") + "(" + this_player.hp.ToString("F0") + ")\n";
        p_string += "物理伤害减免：" + ((1 - shield.shield_find_element_num(this_player.shield_list, elements.physical)) * 100).ToString() + "%\n";
        p_string += "木属性伤害减免：" + ((1 - shield.shield_find_element_num(this_player.shield_list, elements.wood)) * 100).ToString() + "%\n";
        p_string += "火属性伤害减免：" + ((1 - shield.shield_find_element_num(this_player.shield_list, elements.fire)) * 100).ToString() + "%\n";
        p_string += "水属性伤害减免：" + ((1 - shield.shield_find_element_num(this_player.shield_list, elements.water)) * 100).ToString() + "%\n";
        p_string += "冰属性伤害减免：" + ((1 - shield.shield_find_element_num(this_player.shield_list, elements.ice)) * 100).ToString() + "%\n";
        p_string += "雷属性伤害减免：" + ((1 - shield.shield_find_element_num(this_player.shield_list, elements.thunder)) * 100).ToString() + "%\n";
        player_num_text.text = p_string;
    }

    /// <summary>
    /// 背包退出按钮
    /// </summary>
    public void bagclose()
    {
        // Starts the close animation, turns the enemy collider back on, and clears the generated
        // slots a second later.
        bag_animator.SetBool("bag_active", false);
        bag_collider.SetActive(true);
        StartCoroutine(UI_bag_destory());
    }

    /// <summary>
    /// 背包开启按钮
    /// </summary>
    public void bag_button()
    {
        // The bag animator is unfrozen here the first time, since animator_start left it at speed
        // 0. The stats, items and weapon slots are filled while it opens.
        bag_animator.speed = 1;
        bag_animator.SetBool("bag_active", true);
        set_attribute();
        display_bag_();
        display_bag_arm_accessory();
        bag_collider.SetActive(false);
    }

    /// <summary>
    /// Waits 1 s, letting the close animation finish, then destroys the generated slots. Destroy
    /// takes effect after the frame, so childCount does not shrink during the loop and every child
    /// is removed.
    /// </summary>
    private IEnumerator UI_bag_destory()
    {
        yield return new WaitForSeconds(1);
        for (int i = 0; i < GameObject.Find("装备栏").transform.GetChild(0).GetChild(0).childCount; i++)
        {
            Destroy(GameObject.Find("装备栏").transform.GetChild(0).GetChild(0).GetChild(i).gameObject);
        }

        for (int i = 0; i < GameObject.Find("背包当前武器配件").transform.childCount; i++)
        {
            Destroy(GameObject.Find("背包当前武器配件").transform.GetChild(i).gameObject);
        }

        GameObject.Find("介绍").GetComponent<Text>().text = "";
        GameObject.Find("介绍名称").GetComponent<Text>().text = "";
    }

    /// <summary>
    /// 给背包面板生成物品
    /// </summary>
    private void display_bag_()
    {
        // Clears the selection and sell UI, then creates a slot for each bag entry other than
        // props and no-point props. Entries whose count has reached 0 are removed instead, and i
        // steps back so the next entry is not skipped. The prop and no-point prop use their own
        // fixed slots.
        bag_item.now_click_item = null;
        salt_button.SetActive(false);
        item_price.SetActive(false);
        GameObject item_parent =
            GameObject.Find("装备栏").transform.GetChild(0).GetChild(0).gameObject;//要在哪个父物体生成的预制体
        for (int i = 0; i < real_bag.bag_item.Count; i++)
        {
            if (real_bag.bag_item[i].itemtype != item_type.prop &&
                real_bag.bag_item[i].itemtype != item_type.no_point_prop)
            {
                if (real_bag.bag_item[i].num > 0)
                {
                    GameObject real_item = Instantiate(bag_item_perfab, item_parent.transform);
                    real_item.GetComponent<bag_item>().this_item = real_bag.bag_item[i];
                    real_item.GetComponent<bag_item>().item_image.sprite = real_bag.bag_item[i].item_image;
                    real_item.GetComponent<bag_item>().item_image.color = new Color(1, 1, 1, 1);
                }
                else
                {
                    real_bag.bag_item.RemoveAt(i);
                    i--;
                }
            }
        }

        porp_bag_item.GetComponent<bag_item>().this_item = now_prop;
        if (now_prop != null)
        {
            porp_bag_item.GetComponent<bag_item>().item_image.sprite = now_prop.item_image;
            porp_bag_item.GetComponent<bag_item>().item_image.color = new Color(1, 1, 1, 1);
        }
        no_point_porp_bag_item.GetComponent<bag_item>().this_item = now_no_point_prop;
        no_point_porp_bag_item.GetComponent<bag_item>().item_image.sprite = now_no_point_prop.item_image;
        no_point_porp_bag_item.GetComponent<bag_item>().item_image.color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// 背包面板展示武器配件
    /// </summary>
    private void display_bag_arm_accessory()
    {
        // Creates three slots: the current weapon, then accessory slots 1 and 2. bag_tag 1 marks
        // the accessory slots. An empty slot (id 0) is transparent, and the count digits are
        // hidden in all three.
        GameObject arm_and_accessory = GameObject.Find("背包当前武器配件");
        for (int i = 0; i < 3; i++)
        {
            GameObject real_item = Instantiate(bag_item_perfab, arm_and_accessory.transform);
            real_item.GetComponent<bag_item>().item_image.color = new Color(1, 1, 1, 1);
            real_item.GetComponent<bag_item>().accessory_index = i;
            if (i == 0)
            {
                real_item.GetComponent<bag_item>().this_armobject = arm.instance.this_armobject;
                real_item.GetComponent<bag_item>().item_image.sprite = arm.instance.this_armobject.image;
            }
            else
            {
                real_item.GetComponent<bag_item>().bag_tag = 1;
                if (i == 1)
                {
                    if (arm.instance.accessory1 != 0)
                    {
                        real_item.GetComponent<bag_item>().this_item = accessorys[arm.instance.accessory1];
                        real_item.GetComponent<bag_item>().item_image.sprite = accessorys[arm.instance.accessory1].item_image;
                    }
                    else
                    {
                        real_item.GetComponent<bag_item>().item_image.color = new Color(1, 1, 1, 0);
                    }
                }

                if (i == 2)
                {
                    if (arm.instance.accessory2 != 0)
                    {
                        real_item.GetComponent<bag_item>().this_item = accessorys[arm.instance.accessory2];
                        real_item.GetComponent<bag_item>().item_image.sprite = accessorys[arm.instance.accessory2].item_image;
                    }
                    else
                    {
                        real_item.GetComponent<bag_item>().item_image.color = new Color(1, 1, 1, 0);
                    }
                }
            }
            real_item.GetComponent<bag_item>().shi_num.color = new Color(1, 1, 1, 0);
            real_item.GetComponent<bag_item>().ge_num.color = new Color(1, 1, 1, 0);
        }
    }
    #endregion

    #region 被动道具背包
    /// <summary>
    /// 被动道具背包按钮
    /// </summary>
    public void de_prop_bag_button()
    {
        // Flips between showing and destroying the passive item slots. It reuses the arrow sprites
        // of the weapon tips button.
        if (de_prop_bag_bool)
        {
            de_prop_bag_image.sprite = tips_arm_images[0];
            de_prop_bag_item_display();
        }
        else
        {
            de_prop_bag_image.sprite = tips_arm_images[1];
            de_prop_bag_item_destroy();
        }
        de_prop_bag_plan.SetActive(de_prop_bag_bool);
        de_prop_bag_bool = !de_prop_bag_bool;
    }

    private void de_prop_bag_item_display()
    {
        GameObject item_parent =
            de_prop_bag_plan.transform.GetChild(0).GetChild(0).gameObject;//要在哪个父物体生成的预制体
        for (int i = 0; i < de_prop_bag.bag_item.Count; i++)
        {
            GameObject real_item = Instantiate(bag_item_perfab, item_parent.transform);
            real_item.GetComponent<bag_item>().this_item = de_prop_bag.bag_item[i];
            real_item.GetComponent<bag_item>().item_image.sprite = de_prop_bag.bag_item[i].item_image;
            real_item.GetComponent<bag_item>().item_image.color = new Color(1, 1, 1, 1);
        }
    }

    private void de_prop_bag_item_destroy()
    {
        GameObject item_parent =
            de_prop_bag_plan.transform.GetChild(0).GetChild(0).gameObject;//要在哪个父物体生成的预制体
        for (int i = 0; i < item_parent.transform.childCount; i++)
        {
            Destroy(item_parent.transform.GetChild(i).gameObject);
        }
    }
    #endregion

    #region 铁匠小界面
    /// <summary>
    /// 铁匠界面
    /// </summary>
    public void blacksmith_button()
    {
        // Toggles the blacksmith panel and resets any recipe or red material choice. On opening it
        // plays the sound and starts on the weapon upgrade tab.
        blacksmith_plane.SetActive(!blacksmith_plane.activeSelf);
        click_accessory = 0;
        now_red_material_id = 0;
        red_material_button.transform.GetChild(0).GetComponent<Image>().sprite = add_op_image;
        if (blacksmith_plane.activeSelf)
        {
            GameObject.Find("铁匠").GetComponent<AudioSource>().Play();
            arm_small_button_click();
        }
    }

    /// <summary>
    /// 配件合成按钮
    /// </summary>
    public void accessory_small_button_click()
    {
        // Switches the confirm button to accessory crafting: the old listener is removed so only
        // compose_button runs. It hides and clears the red material UI and lists accessories 1 to
        // 7 with tag 4.
        sure_compose_button.onClick.RemoveAllListeners();
        sure_compose_button.onClick.AddListener(compose_button);
        red_material_button.gameObject.SetActive(false);
        red_material_plane.gameObject.SetActive(false);
        foreach (Transform item in red_material_plane.transform)
        {
            Destroy(item.gameObject);
        }

        click_accessory = 0;
        now_red_material_id = 0;
        red_material_button.transform.GetChild(0).GetComponent<Image>().sprite = add_op_image;
        click_arm = 0;
        clear_ableaccessory();
        Transform parent = blacksmith_able_plane;
        for (int i = 1; i < 8; i++)
        {
            GameObject able_item = Instantiate(black_smith_item, parent);
            able_item.GetComponent<blacksmith_item>().blacksmith_tag = 4;
            able_item.GetComponent<blacksmith_item>().this_accessory = accessorys[i];
            able_item.GetComponent<blacksmith_item>().item_image.sprite = accessorys[i].item_image;
            able_item.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
        }
        clear_accessory_metrial();
    }

    /// <summary>
    /// 确认合成按钮
    /// </summary>
    public void compose_button()
    {
        // The deskill 27 roll happens before the materials are checked; a failed compose resets
        // the count to 1 anyway.
        GameObject.Find("铁匠").GetComponent<AudioSource>().Play();
        if (skill.instance.select_deskills.Contains(27))
        {
            if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.25f)
            {
                creat_acceaaory_num = 2;
            }
        }

        int meta1 = makings[1].num;
        int meta2 = makings[2].num;
        int meta3 = makings[3].num;
        int meta4 = makings[4].num;
        switch (click_accessory)
        {
            case 1:
                // Recipes use materials 1 to 4, and "> 1" means at least two. 1: two of m1 and two
                // of m2. 2: two m1 and one m3. 3: two m1 and one m4. 4: two m2 and one m3. 5: two
                // m1, or if short, two m2. 6: two m2 and one m4. 7: one m4 and one m3.
                if (meta1 > 1 && meta2 > 1)
                {
                    makings[1].num -= 2;
                    makings[2].num -= 2;
                    bag.add_item_to_bag(real_bag.bag_item, creat_acceaaory_num, accessorys[1]);
                }
                else
                {
                    datatransf_script.global_tips_display("材料不足", 1, 1, 1);
                    creat_acceaaory_num = 1;
                    return;
                }

                break;
            case 2:
                if (meta1 > 1 && meta3 > 0)
                {
                    makings[1].num -= 2;
                    makings[3].num -= 1;
                    bag.add_item_to_bag(real_bag.bag_item, creat_acceaaory_num, accessorys[2]);
                }
                else
                {
                    datatransf_script.global_tips_display("材料不足", 1, 1, 1);
                    creat_acceaaory_num = 1;
                    return;
                }

                break;
            case 3:
                if (meta1 > 1 && meta4 > 0)
                {
                    makings[1].num -= 2;
                    makings[4].num -= 1;
                    bag.add_item_to_bag(real_bag.bag_item, creat_acceaaory_num, accessorys[3]);
                }
                else
                {
                    datatransf_script.global_tips_display("材料不足", 1, 1, 1);
                    creat_acceaaory_num = 1;
                    return;
                }

                break;
            case 4:
                if (meta2 > 1 && meta3 > 0)
                {
                    makings[2].num -= 2;
                    makings[3].num -= 1;
                    bag.add_item_to_bag(real_bag.bag_item, creat_acceaaory_num, accessorys[4]);
                }
                else
                {
                    datatransf_script.global_tips_display("材料不足", 1, 1, 1);
                    creat_acceaaory_num = 1;
                    return;
                }

                break;
            case 5:
                if (meta2 > 1 || meta1 > 1)
                {
                    // Recipe 5 takes from material 1 first. Example: m1 = 3 and m2 = 1 leave m1 =
                    // 1 and give one accessory 5.
                    if (meta1 > 1)
                    {
                        makings[1].num -= 2;
                    }
                    else
                    {
                        makings[2].num -= 2;
                    }

                    bag.add_item_to_bag(real_bag.bag_item, creat_acceaaory_num, accessorys[5]);
                }
                else
                {
                    datatransf_script.global_tips_display("材料不足", 1, 1, 1);
                    creat_acceaaory_num = 1;
                    return;
                }

                break;
            case 6:
                if (meta2 > 1 && meta4 > 0)
                {
                    makings[2].num -= 2;
                    makings[4].num -= 1;
                    bag.add_item_to_bag(real_bag.bag_item, creat_acceaaory_num, accessorys[6]);
                }
                else
                {
                    datatransf_script.global_tips_display("材料不足", 1, 1, 1);
                    creat_acceaaory_num = 1;
                    return;
                }

                break;
            case 7:
                if (meta4 > 0 && meta3 > 0)
                {
                    makings[4].num -= 1;
                    makings[3].num -= 1;
                    bag.add_item_to_bag(real_bag.bag_item, creat_acceaaory_num, accessorys[7]);
                }
                else
                {
                    datatransf_script.global_tips_display("材料不足", 1, 1, 1);
                    creat_acceaaory_num = 1;
                    return;
                }

                break;
            case 0:
            default:
                break;
        }

        // Only a completed compose, or case 0, reaches this reset. The list is rebuilt, which also
        // sets click_accessory back to 0.
        creat_acceaaory_num = 1;
        clear_accessory_metrial();
        clear_ableaccessory();
        accessory_small_button_click();
    }

    /// <summary>
    /// 清除材料功能
    /// </summary>
    public void clear_accessory_metrial()
    {
        // Empties both recipe slots on screen and clears their item and accessory references.
        material1_image.color = new Color(1, 1, 1, 0);
        material1_image.GetComponentInParent<blacksmith_item>().this_item = null;
        material1_image.GetComponentInParent<blacksmith_item>().this_accessory = null;
        material2_image.color = new Color(1, 1, 1, 0);
        material2_image.GetComponentInParent<blacksmith_item>().this_item = null;
        material2_image.GetComponentInParent<blacksmith_item>().this_accessory = null;
    }

    /// <summary>
    /// 清除可选择物品
    /// </summary>
    public void clear_ableaccessory()
    {
        // Removes the listed choices and the material counts; Destroy is deferred, so looping by
        // childCount reaches every child.
        Transform parent = blacksmith_able_plane;
        for (int i = 0; i < parent.childCount; i++)
        {
            Destroy(parent.GetChild(i).gameObject);
        }

        material1_num_text.text = null;
        material2_num_text.text = null;
    }

    /// <summary>
    /// 武器派生合成按钮功能
    /// </summary>
    public void arm_small_button_click()
    {
        // Switches the confirm button to weapon upgrades. It shows the red material button, resets
        // all choices, and lists the current weapon's derivations with tag 3.
        sure_compose_button.onClick.RemoveAllListeners();
        sure_compose_button.onClick.AddListener(arm_compose);
        red_material_button.gameObject.SetActive(true);
        click_arm = 0;
        click_accessory = 0;
        now_red_material_id = 0;
        red_material_button.transform.GetChild(0).GetComponent<Image>().sprite = add_op_image;
        clear_ablearm();
        Transform parent = blacksmith_able_plane;
        for (int i = 0; i < arm.instance.this_armobject.next_arms.Length; i++)
        {
            GameObject able_item = Instantiate(black_smith_item, parent);
            able_item.GetComponent<blacksmith_item>().blacksmith_tag = 3;
            able_item.GetComponent<blacksmith_item>().this_armobject = arm.instance.this_armobject.next_arms[i];
            able_item.GetComponent<blacksmith_item>().item_image.sprite =
                arm.instance.this_armobject.next_arms[i].image;
            able_item.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
        }
        clear_arm_metrial();
    }


    /// <summary>
    /// 在摧毁武器后抽象生成新武器的一个方法
    /// </summary>
    /// <param name="newarm_id">新武器的id</param>
    public void arm_destory_instrita(int newarm_id)
    {
        // Replaces the weapon object under arm with the prefab for newarm_id. The scale of the
        // first child tagged arm_ob or player_near_arm and the rotation of arm's first child are
        // copied across. The new prefab's first child becomes the launch point for both arm and
        // help_line, and its sprite takes the creature's material. If no tagged child is found,
        // the scale stays Vector3.zero.
        Vector3 armgameobjectrotation =
            GameObject.Find("arm").GetComponent<Transform>().GetChild(0).gameObject.transform.eulerAngles;
        Vector3 arm_scale = default(Vector3);
        GameObject new_arm_gameobject;
        for (int i = 0; i < GameObject.Find("arm").transform.childCount; i++)
        {
            if (GameObject.Find("arm").transform.GetChild(i).gameObject.CompareTag("arm_ob") || GameObject.Find("arm").transform.GetChild(i).gameObject.CompareTag("player_near_arm"))
            {
                Destroy(GameObject.Find("arm").transform.GetChild(i).gameObject);
                // Reading the scale after Destroy still works, because the object is removed only
                // after the frame.
                arm_scale =
                    GameObject.Find("arm").transform.GetChild(i).gameObject.transform.localScale;

                break;

            }
        }
        arm.instance.this_armobject = arm.instance.armobjects[newarm_id];
        new_arm_gameobject = Instantiate(arm.instance.armobjects[newarm_id].arm_gameobject,
            GameObject.Find("arm").GetComponent<Transform>().position, Quaternion.identity,
            GameObject.Find("arm").transform);
        new_arm_gameobject.transform.localScale = arm_scale;
        if (new_arm_gameobject.GetComponent<Animator>())
        {
            arm.instance.arm_animator = new_arm_gameobject.GetComponent<Animator>();
        }

        GameObject.FindGameObjectWithTag("helpline").GetComponent<help_line>().launcher_create_transform =
            new_arm_gameobject.transform.GetChild(0);
        arm.instance.launcher_create_point = new_arm_gameobject.transform.GetChild(0).gameObject;
        new_arm_gameobject.transform.eulerAngles = armgameobjectrotation;
        new_arm_gameobject.GetComponent<SpriteRenderer>().material = this_player.creature_gameobject
            .GetComponent<SpriteRenderer>().material;
        arm.instance.this_arm_create_object = new_arm_gameobject;
    }


    /// <summary>
    /// 升级武器最终确认按钮
    /// </summary>
    public void arm_compose()
    {
        // Needs a target weapon, a red material, and the accessories judge_enough_meatrial counts.
        // The weapon is swapped first, then its extra effects and the accessory and red material
        // costs are applied. The weapon list is rebuilt at the end whether or not the upgrade ran.
        if (click_arm == 0)
        {
            datatransf_script.global_tips_display("请选择要升级的武器", 1, 1, 1);
            return;
        }

        if (now_red_material_id == 0)
        {
            datatransf_script.global_tips_display("请选择红色材料", 1, 1, 1);
            return;
        }

        if (judge_enough_meatrial(click_arm))
        {
            arm_destory_instrita(click_arm);
            arm_extra_add(click_arm);
            int metrial1 = 0;
            int metrial2 = 0;
            switch (click_arm)
            {
                case 2:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 3:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 4:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 5:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 6:
                    metrial1 = 1;
                    metrial2 = 1;
                    break;
                case 7:
                    metrial1 = 1;
                    metrial2 = 1;
                    break;
                case 8:
                    metrial1 = 1;
                    metrial2 = 1;
                    break;
                case 9:
                    metrial1 = 2;
                    metrial2 = 2;
                    break;
                case 10:
                    metrial1 = 2;
                    metrial2 = 2;
                    break;
                case 11:
                    metrial1 = 1;
                    metrial2 = 1;
                    break;
                case 13:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 14:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 15:
                    metrial1 = 4;
                    metrial2 = 3;
                    break;
                case 16:
                    metrial1 = 5;
                    metrial2 = 3;
                    break;
                case 17:
                    metrial1 = 2;
                    metrial2 = 2;
                    break;
                case 18:
                    metrial1 = 5;
                    metrial2 = 2;
                    break;
                case 19:
                    metrial1 = 3;
                    metrial2 = 1;
                    break;
                case 20:
                    metrial1 = 4;
                    metrial2 = 4;
                    break;
                case 21:
                    metrial1 = 3;
                    metrial2 = 1;
                    break;
                case 22:
                    metrial1 = 4;
                    metrial2 = 4;
                    break;
                case 23:
                    metrial1 = 3;
                    metrial2 = 1;
                    break;
                case 24:
                    metrial1 = 4;
                    metrial2 = 4;
                    break;
                case 25:
                    metrial1 = 3;
                    metrial2 = 1;
                    break;
                case 26:
                    metrial1 = 4;
                    metrial2 = 4;
                    break;
                case 27:
                    metrial1 = 3;
                    metrial2 = 1;
                    break;
                case 28:
                    metrial1 = 4;
                    metrial2 = 4;
                    break;
                case 30:
                    metrial1 = 4;
                    metrial2 = 4;
                    break;
                case 31:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 32:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 33:
                    metrial1 = 3;
                    metrial2 = 5;
                    break;
                case 34:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 35:
                    metrial1 = 3;
                    metrial2 = 5;
                    break;
                case 37:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 38:
                    metrial1 = 3;
                    metrial2 = 7;
                    break;

                case 39:
                    metrial1 = 7;
                    metrial2 = 7;
                    break;

                case 40:
                    metrial1 = 4;
                    metrial2 = 4;
                    break;
                case 41:
                    metrial1 = 4;
                    metrial2 = 2;
                    break;
                case 42:
                    metrial1 = 4;
                    metrial2 = 4;
                    break;
                case 43:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 44:
                    metrial1 = 3;
                    metrial2 = 4;
                    break;
                case 45:
                    metrial1 = 5;
                    metrial2 = 5;
                    break;
                case 46:
                    metrial1 = 5;
                    metrial2 = 5;
                    break;
                case 47:
                    metrial1 = 3;
                    metrial2 = 5;
                    break;
                case 48:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 49:
                    metrial1 = 2;
                    metrial2 = 2;
                    break;
                case 66:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 67:
                    metrial1 = 4;
                    metrial2 = 4;
                    break;
                case 68:
                    metrial1 = 3;
                    metrial2 = 4;
                    break;
                case 69:
                    metrial1 = 7;
                    metrial2 = 4;
                    break;
                case 70:
                    metrial1 = 4;
                    metrial2 = 4;
                    break;
                case 71:
                    metrial1 = 4;
                    metrial2 = 5;
                    break;
                case 72:
                    metrial1 = 1;
                    metrial2 = 2;
                    break;
                case 73:
                    metrial1 = 4;
                    metrial2 = 4;
                    break;
                case 74:
                    metrial1 = 4;
                    metrial2 = 4;
                    break;
                case 75:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 76:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 77:
                    metrial1 = 6;
                    metrial2 = 6;
                    break;
                case 78:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 79:
                    metrial1 = 6;
                    metrial2 = 6;
                    break;
                case 81:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 82:
                    metrial1 = 2;
                    metrial2 = 2;
                    break;
                case 83:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 84:
                    metrial1 = 2;
                    metrial2 = 2;
                    break;
                case 85:
                    metrial1 = 5;
                    metrial2 = 5;
                    break;
                case 86:
                case 87:
                case 88:
                case 89:
                    metrial1 = 5;
                    metrial2 = 3;
                    break;
                case 90:
                case 91:
                case 92:
                case 93:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
                case 94:
                    metrial1 = 6;
                    metrial2 = 6;
                    break;
                case 95:
                case 98:
                    metrial1 = 4;
                    metrial2 = 4;
                    break;
                case 96:
                case 97:
                case 99:
                    metrial1 = 3;
                    metrial2 = 3;
                    break;
            }
            click_arm = 0;
            // Equipped accessories count as owned, so costs come from the bag first and then from
            // the weapon slots. Same id: two from the bag, or one from the bag plus one equipped
            // copy, or else both slots, which judge only allows when both hold it.
            if (metrial1 == metrial2)
            {
                if (accessorys[metrial1].num >= 2)
                {
                    accessorys[metrial1].num -= 2;
                }
                else if (accessorys[metrial1].num == 1)
                {
                    accessorys[metrial1].num = 0;
                    if (arm.instance.accessory1 == metrial1)
                    {
                        arm.instance.remove_arm_accessory_in_update(1);
                        accessorys[metrial1].num = 0;
                    }
                    else if (arm.instance.accessory2 == metrial1)
                    {
                        arm.instance.remove_arm_accessory_in_update(2);
                        accessorys[metrial1].num = 0;
                    }
                }
                else
                {
                    arm.instance.remove_arm_accessory_in_update(1);
                    arm.instance.remove_arm_accessory_in_update(2);
                    accessorys[metrial1].num = 0;
                }
            }
            else
            {
                // Different ids take one of each. Any id missing from the bag is taken off the
                // slot that holds it. Example: target 15 with one accessory 4 in the bag and
                // accessory 3 only in slot 1 uses the bag's 4 and removes slot 1.
                if (accessorys[metrial1].num == 0 && accessorys[metrial2].num == 0)
                {
                    arm.instance.remove_arm_accessory_in_update(1);
                    arm.instance.remove_arm_accessory_in_update(2);
                    accessorys[metrial1].num = 0;
                    accessorys[metrial2].num = 0;
                }
                else if (accessorys[metrial1].num != 0 && accessorys[metrial2].num != 0)
                {
                    accessorys[metrial1].num -= 1;
                    accessorys[metrial2].num -= 1;
                }
                else if (accessorys[metrial1].num != 0 && accessorys[metrial2].num == 0)
                {
                    accessorys[metrial1].num -= 1;
                    if (arm.instance.accessory1 == metrial2)
                    {
                        arm.instance.remove_arm_accessory_in_update(1);
                        accessorys[metrial2].num = 0;
                    }
                    else if (arm.instance.accessory2 == metrial2)
                    {
                        arm.instance.remove_arm_accessory_in_update(2);
                        accessorys[metrial2].num = 0;
                    }
                }
                else if (accessorys[metrial1].num == 0 && accessorys[metrial2].num != 0)
                {
                    accessorys[metrial2].num -= 1;
                    if (arm.instance.accessory1 == metrial1)
                    {
                        arm.instance.remove_arm_accessory_in_update(1);
                        accessorys[metrial1].num = 0;
                    }
                    else if (arm.instance.accessory2 == metrial1)
                    {
                        arm.instance.remove_arm_accessory_in_update(2);
                        accessorys[metrial1].num = 0;
                    }
                }
            }

            // One red material is spent, its effect applied and recorded, and the selection
            // cleared for the next upgrade.
            makings[now_red_material_id].num -= 1;
            red_material_update_run();
            add_red_material_list.Add(now_red_material_id);
            now_red_material_id = 0;
            red_material_button.transform.GetChild(0).GetComponent<Image>().sprite = add_op_image;
        }
        else
        {
            datatransf_script.global_tips_display("材料不足", 1, 1, 1);
        }
        arm_small_button_click();
    }

    /// <summary>
    /// Maps a target weapon id to its two accessory ids and asks judge_accessory_meatrial. Ids not
    /// listed return false, so they can never be crafted.
    /// </summary>
    public bool judge_enough_meatrial(int id)
    {
        bool ret = false;
        switch (id)
        {
            case 2:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 3:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 4:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 5:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 6:
                ret = judge_accessory_meatrial(1, 1);
                break;
            case 7:
                ret = judge_accessory_meatrial(1, 1);
                break;
            case 8:
                ret = judge_accessory_meatrial(1, 1);
                break;
            case 9:
                ret = judge_accessory_meatrial(2, 2);
                break;
            case 10:
                ret = judge_accessory_meatrial(2, 2);
                break;
            case 11:
                ret = judge_accessory_meatrial(1, 1);
                break;
            case 13:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 14:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 15:
                ret = judge_accessory_meatrial(4, 3);
                break;
            case 16:
                ret = judge_accessory_meatrial(5, 3);
                break;
            case 17:
                ret = judge_accessory_meatrial(2, 2);
                break;
            case 18:
                ret = judge_accessory_meatrial(5, 2);
                break;
            case 19:
                ret = judge_accessory_meatrial(3, 1);
                break;
            case 20:
                ret = judge_accessory_meatrial(4, 4);
                break;
            case 21:
                ret = judge_accessory_meatrial(3, 1);
                break;
            case 22:
                ret = judge_accessory_meatrial(4, 4);
                break;
            case 23:
                ret = judge_accessory_meatrial(3, 1);
                break;
            case 24:
                ret = judge_accessory_meatrial(4, 4);
                break;
            case 25:
                ret = judge_accessory_meatrial(3, 1);
                break;
            case 26:
                ret = judge_accessory_meatrial(4, 4);
                break;
            case 27:
                ret = judge_accessory_meatrial(3, 1);
                break;
            case 28:
                ret = judge_accessory_meatrial(4, 4);
                break;
            case 30:
                ret = judge_accessory_meatrial(4, 4);
                break;
            case 31:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 32:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 33:
                ret = judge_accessory_meatrial(3, 5);
                break;
            case 34:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 35:
                ret = judge_accessory_meatrial(3, 5);
                break;
            case 37:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 38:
                ret = judge_accessory_meatrial(3, 7);
                break;
            case 39:
                ret = judge_accessory_meatrial(7, 7);
                break;
            case 40:
                ret = judge_accessory_meatrial(4, 4);
                break;
            case 41:
                ret = judge_accessory_meatrial(4, 2);
                break;
            case 42:
                ret = judge_accessory_meatrial(4, 4);
                break;
            case 43:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 44:
                ret = judge_accessory_meatrial(3, 4);
                break;
            case 45:
                ret = judge_accessory_meatrial(5, 5);
                break;
            case 46:
                ret = judge_accessory_meatrial(5, 5);
                break;
            case 47:
                ret = judge_accessory_meatrial(3, 5);
                break;
            case 48:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 49:
                ret = judge_accessory_meatrial(2, 2);
                break;
            case 66:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 67:
                ret = judge_accessory_meatrial(4, 4);
                break;
            case 68:
                ret = judge_accessory_meatrial(3, 4);
                break;
            case 69:
                ret = judge_accessory_meatrial(7, 4);
                break;
            case 70:
                ret = judge_accessory_meatrial(4, 4);
                break;
            case 71:
                ret = judge_accessory_meatrial(4, 5);
                break;
            case 72:
                ret = judge_accessory_meatrial(1, 2);
                break;
            case 73:
                ret = judge_accessory_meatrial(4, 4);
                break;
            case 74:
                ret = judge_accessory_meatrial(4, 4);
                break;
            case 75:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 76:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 77:
                ret = judge_accessory_meatrial(6, 6);
                break;
            case 78:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 79:
                ret = judge_accessory_meatrial(6, 6);
                break;
            case 81:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 82:
                ret = judge_accessory_meatrial(2, 2);
                break;
            case 83:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 84:
                ret = judge_accessory_meatrial(2, 2);
                break;
            case 85:
                ret = judge_accessory_meatrial(5, 5);
                break;
            case 86:
            case 87:
            case 88:
            case 89:
                ret = judge_accessory_meatrial(3, 5);
                break;
            case 90:
            case 91:
            case 92:
            case 93:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 94:
                ret = judge_accessory_meatrial(6, 6);
                break;
            case 96:
            case 97:
            case 99:
                ret = judge_accessory_meatrial(3, 3);
                break;
            case 95:
            case 98:
                ret = judge_accessory_meatrial(4, 4);
                break;
        }

        return ret;
    }

    /// <summary>
    /// Counts bag copies plus equipped copies. The same id needs two in total. Example: (3,3) with
    /// one in the bag and one in slot 2 gives 2, so it passes. Different ids need at least one of
    /// each.
    /// </summary>
    public bool judge_accessory_meatrial(int a1, int a2)
    {
        if (a1 == a2)
        {
            int meta1 = accessorys[a1].num;

            if (arm.instance.accessory1 == a1)
            {
                meta1++;
            }

            if (arm.instance.accessory2 == a1)
            {
                meta1++;
            }

            return meta1 >= 2;
        }

        int meta2 = accessorys[a1].num;
        int meta3 = accessorys[a2].num;
        if (arm.instance.accessory1 == a1)
        {
            meta2++;
        }

        if (arm.instance.accessory2 == a1)
        {
            meta2++;
        }

        if (arm.instance.accessory1 == a2)
        {
            meta3++;
        }

        if (arm.instance.accessory2 == a2)
        {
            meta3++;
        }

        return meta2 > 0 && meta3 > 0;
    }

    /// <summary>
    /// 武器额外效果添加
    /// </summary>
    /// <param name="arm_id"></param>

    private void arm_extra_add(int arm_id)
    {
        // One-time side effects of the new weapon. Example: id 5 gives -0.2 move speed and costs
        // 10% of current hp. Id 15 costs 10% of base max hp and 0.1 of the max hp bonus, and
        // lowers both life power values by 20. Ids without a case change nothing.
        switch (arm_id)
        {
            case 5:
                this_zengyi.movespeed -= 0.2f;
                this_player.hp -= this_player.hp * 0.1f;
                break;
            case 15:
                this_player.hp -= this_player.maxhp * 0.1f;
                this_zengyi.maxhp -= 0.1f;
                skill.instance.wanhua_maxlifepower -= 20;
                skill.instance.wanhua_lifepower -= 20;
                break;
            case 18:
                arm.instance.this_zengyi.get_blood += 0.06f;
                break;
            case 38:
            case 39:
                this_player.kill_recovery += 3;
                break;
            case 43:
                this_extra_attack.real_attack += 3;
                break;
            case 44:
                this_extra_attack.real_attack += 1;
                break;
            case 45:
                this_extra_attack.wood_attack += 3f;
                this_extra_attack.thunder_attack += 2f;
                break;
            case 46:
                this_extra_attack.water_attack += 2f;
                this_extra_attack.fire_attack += 2f;
                break;
            case 69:
                arm.instance.this_zengyi.get_blood += 0.05f;
                break;
            case 77:
                arm.instance.crit_probability += 0.2f;
                break;
            case 78:
                arm.instance.crit_probability += 0.05f;
                break;
            case 79:
                arm.instance.crit_probability += 0.3f;
                break;
            case 88:
                this_extra_attack.water_attack += 6f;
                break;
            case 94:
                arm.instance.crit_probability += 0.2f;
                break;
            case 40:
            case 41:
            case 42:
                break;
        }
    }

    /// <summary>
    /// 清除可选择武器
    /// </summary>
    public void clear_ablearm()
    {
        // Removes the listed weapon choices from the shared choice panel.
        Transform parent = blacksmith_able_plane;
        for (int i = 0; i < parent.childCount; i++)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
    }


    /// <summary>
    /// 清除武器合成材料
    /// </summary>
    public void clear_arm_metrial()
    {
        // Empties both material slots and their counts; unlike clear_accessory_metrial it leaves
        // this_accessory set.
        material1_image.color = new Color(1, 1, 1, 0);
        material1_image.GetComponentInParent<blacksmith_item>().this_item = null;
        material2_image.color = new Color(1, 1, 1, 0);
        material2_image.GetComponentInParent<blacksmith_item>().this_item = null;
        material1_num_text.text = null;
        material2_num_text.text = null;
    }

    /// <summary>
    /// 击杀数满20时向周围发射弹幕
    /// </summary>
    private void xianhongjici_attack()
    {
        // Each 20 kills fire 7 projectiles at 45° steps from 45° to 315° (no 0° shot). Each deals
        // 30% of the weapon's base physical attack at speed 30 for 2 and never crits. Extra kills
        // carry over, so 23 leaves 3, and one burst fires per step at most.
        if (xinghongjici_kill_num >= 20)
        {
            xinghongjici_kill_num -= 20;
            for (int i = 1; i < 8; i++)
            {
                GameObject launcher_object = Instantiate(xinghongjici_launcher, transform.position, Quaternion.identity);
                launcher launcher_script = launcher_object.GetComponent<launcher>();
                launcher_object.transform.eulerAngles = new Vector3(0, 0, 45 * i);
                launcher_script.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), 45 * i);
                launcher_script.this_launcher.attacker = GameObject.Find("player");
                launcher_script.this_launcher.attack = arm.instance.this_armobject.attack * 0.3f;
                launcher_script.this_launcher.speed = 30;
                launcher_script.this_launcher.id = -5;
                launcher_script.this_launcher.this_extra_attack = new extra_attack();
                launcher_script.this_launcher.duringtime = 2;
                launcher_script.this_launcher.launcherform = launcher_form.player;
                launcher_script.this_launcher.crit = 0;
                launcher_script.this_launcher.crit_probability = 0;
                launcher_script.this_launcher.element = elements.physical;
            }
        }
    }

    /// <summary>
    /// 红材料按钮
    /// </summary>
    private void red_material_button_click()
    {
        // Opening lists one button per red material held. The id is copied into a local so each
        // button keeps its own. A click picks the material and shows its info, and the nested call
        // closes the plane and destroys the buttons. Closing destroys them.
        red_material_plane.SetActive(!red_material_plane.activeSelf);
        if (red_material_plane.activeSelf)
        {
            foreach (item bag_thing in real_bag.bag_item)
            {
                if (bag_thing.itemtype == item_type.making && bag_thing.item_rank == ranks.red && bag_thing.num > 0)
                {
                    GameObject able_button = Instantiate(red_material_able_button, red_material_plane.transform);
                    int material_id = bag_thing.id;
                    able_button.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        now_red_material_id = material_id;
                        red_material_button.transform.GetChild(0).GetComponent<Image>().sprite = makings[material_id].item_image;
                        red_material_button_click();
                        black_smith_info.text = makings[material_id].infomation + "\n";
                        black_smith_info.text += "<color=#000000>升级武器额外效果:</color><color=#e48572>" + makings[material_id].red_material_update_text + "</color>";
                        black_smith_name.text = makings[material_id].itemname;
                        black_smith_name.color = rank_color.get_rank_color(makings[material_id].item_rank);
                    });
                    able_button.GetComponent<Image>().sprite = bag_thing.item_image;
                }
            }
        }
        else
        {
            foreach (Transform child in red_material_plane.transform)
            {
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// 红材料升级效果
    /// </summary>
    private void red_material_update_run()
    {
        // Applies the permanent effect of the red material just spent; ids without a case add
        // nothing.
        switch (now_red_material_id)
        {
            case 5:
                arm.instance.this_zengyi.bleed = true;
                break;
            case 6:
                yezhu_can_attack = false;
                break;
            case 7:
                shield.change_shield(this_player.shield_list, -0.1f, elements.wood);
                break;
            case 8:
                arm.instance.this_zengyi.attack += 0.5f;
                this_zengyi.camera_size -= 0.3f;
                break;
            case 9:
                xinghongjici_bool = true;
                break;
            case 10:
                this_extra_attack.fire_attack += 3;
                break;
            case 11:
                this_zengyi.movespeed += 0.05f;
                break;
            case 12:
                is_zhouyuanbuliao = true;
                break;
        }
    }

    #endregion 铁匠界面

    #region 旋刃升级

    /// <summary>
    /// 确认升级旋刃
    /// </summary>
    public void sure_update_boomerang_blade()
    {
        // update_times is raised first, so the first upgrade costs 20, then 80, then 140. The
        // button only allows the press when kill_power covers the current tier, since
        // boomerang_blade_button sets it. Afterwards the panel is redrawn and closed, and the
        // selection is cleared.
        if (now_select_boomerang_blade_id == 0)
        {
            display_boomer_blade_info_text.text = "请选择要升级的武器";
            return;
        }
        update_times++;
        if (update_times == 1)
        {
            kill_power -= 20;
        }
        else if (update_times == 2)
        {
            kill_power -= 80;
        }
        else if (update_times == 3)
        {
            kill_power -= 140;
        }
        arm_destory_instrita(now_select_boomerang_blade_id);
        display_update_boomerang_blade_UI();
        now_select_boomerang_blade_id = 0;
        sure_update_boomerang_blade_button.GetComponent<Button>().interactable = false;
        update_boomerang_blade_plan.SetActive(false);
    }

    public void hide_display_update_boomerang_blade_plan()
    {
        // Toggles the panel and redraws its buttons only when it becomes visible.
        if (update_boomerang_blade_plan.activeSelf)
        {
            update_boomerang_blade_plan.SetActive(false);
        }
        else
        {
            update_boomerang_blade_plan.SetActive(true);
        }
        if (update_boomerang_blade_plan.activeSelf)
        {
            display_update_boomerang_blade_UI();
        }
    }

    private void display_update_boomerang_blade_UI()
    {
        // Hides every candidate button, then shows one per derivation; can_update_boomerang_blades
        // needs at least as many entries as the weapon has derivations.
        arm_object now_arm = arm.instance.this_armobject;
        now_boomerang_blade_button.transform.GetChild(0).GetComponent<Image>().sprite = now_arm.image;
        foreach (GameObject blade in can_update_boomerang_blades)
        {
            blade.SetActive(false);
        }
        if (now_arm.next_arms.Length == 0)
        {
            return;
        }
        for (int i = 0; i < now_arm.next_arms.Length; i++)
        {
            can_update_boomerang_blades[i].SetActive(true);
            can_update_boomerang_blades[i].transform.GetChild(0).GetComponent<Image>().sprite = now_arm.next_arms[i].image;
        }
    }

    /// <summary>
    /// Button 0 is the current weapon and buttons 1 to 5 are derivations 0 to 4. Any other value
    /// leaves select_arm null. Choosing a derivation shows kill_power against the current tier and
    /// enables the confirm button only when it is enough.
    /// </summary>
    public void boomerang_blade_button(int value)
    {
        arm_object select_arm = null;
        switch (value)
        {
            case 0:
                select_arm = arm.instance.this_armobject;
                break;
            case 1:
                select_arm = arm.instance.this_armobject.next_arms[0];
                break;
            case 2:
                select_arm = arm.instance.this_armobject.next_arms[1];
                break;
            case 3:
                select_arm = arm.instance.this_armobject.next_arms[2];
                break;
            case 4:
                select_arm = arm.instance.this_armobject.next_arms[3];
                break;
            case 5:
                select_arm = arm.instance.this_armobject.next_arms[4];
                break;
        }
        string info = "<color=" + rank_color.get_rank_color_string_hexadecimal(select_arm.rank) + ">" + select_arm.name + "</color>\n";
        if (value == 0)
        {
            info += select_arm.infomation;
            now_select_boomerang_blade_id = 0;
            sure_update_boomerang_blade_button.GetComponent<Button>().interactable = false;
            kill_power_text_in_update.text = kill_power.ToString();
        }
        else
        {
            info += select_arm.update_text + "\n" + select_arm.infomation;
            now_select_boomerang_blade_id = select_arm.id;
            if (update_times == 0)
            {
                kill_power_text_in_update.text = kill_power.ToString() + "/20";
                sure_update_boomerang_blade_button.GetComponent<Button>().interactable = kill_power >= 20;
            }
            else if (update_times == 1)
            {
                kill_power_text_in_update.text = kill_power.ToString() + "/80";
                sure_update_boomerang_blade_button.GetComponent<Button>().interactable = kill_power >= 80;
            }
            else if (update_times == 2)
            {
                kill_power_text_in_update.text = kill_power.ToString() + "/140";
                sure_update_boomerang_blade_button.GetComponent<Button>().interactable = kill_power >= 140;
            }
        }
        display_boomer_blade_info_text.text = info;
    }

    /// <summary>
    /// For id 6 only, it converts each 10 raw points into 4 kill power, one batch per frame.
    /// Example: 25 raw become 15 raw plus 4, then 5 raw plus 4. The upgrade button sprite lights up
    /// when the next tier, or 10000 after three upgrades, is affordable.
    /// </summary>
    public void kill_power_UI_display()
    {
        if (this_player.id == 6)
        {
            kill_power_text.text = kill_power.ToString();
            if (get_kill_power >= 10)
            {
                get_kill_power -= 10;
                kill_power += 4;
            }
            int need_kill_power = 1000;
            if (update_times == 0)
            {
                need_kill_power = 20;
            }
            else if (update_times == 1)
            {
                need_kill_power = 80;
            }
            else if (update_times == 2)
            {
                need_kill_power = 140;
            }
            else if (update_times == 3)
            {
                need_kill_power = 10000;
            }
            if (kill_power >= need_kill_power)
            {
                update_boomerang_blade_button.GetComponent<Image>().sprite = can_update_boomerang_blade_sprites[1];
            }
            else
            {
                update_boomerang_blade_button.GetComponent<Image>().sprite = can_update_boomerang_blade_sprites[0];
            }
        }
    }

    #endregion

    #region 额外道具额外效果

    /// <summary>
    /// 额外的效果不是道具影响的，需要在人物逻辑运行的时候运行检测
    /// </summary>
    private void de_prop_run()
    {
        // Runs each physics step for passive effects that must be checked continuously rather than
        // applied once.
        huodou_yaohunshi_run();
        xuegu_run();
    }

    /// <summary>
    /// 调查按钮
    /// </summary>
    public void investigation()
    {
        // Advances the spider event at progress 0 in a spider scene. In a chest scene it opens the
        // chest once, dropping loot and showing the open-chest sprite for the biome found in the
        // scene name. The button is hidden either way.
        string scene_name = SceneManager.GetActiveScene().name;
        if (select_map.instance.now_event == "event_spider" && select_map.instance.event_progress == 0)
        {
            if (scene_name.Contains("spider"))
            {
                select_map.instance.send_event_string();
            }
        }
        if (scene_name.Contains("chest") && can_get_chest_fall)
        {
            can_get_chest_fall = false;
            chest_fall();
            map_manager this_map_manager = GameObject.Find("map_manager").GetComponent<map_manager>();
            if (scene_name.Contains("senlin"))
            {
                GameObject.Find("宝箱").GetComponent<SpriteRenderer>().sprite = this_map_manager.senlinchest_sprites[1];
            }
            else if (scene_name.Contains("duanjianshanzhuang"))
            {
                GameObject.Find("宝箱").GetComponent<SpriteRenderer>().sprite = this_map_manager.duanjianshanzhuangchest_sprites[1];
            }
            else if (scene_name.Contains("shenshe"))
            {
                StartCoroutine(this_map_manager.shenshe_chest_animator());
            }
            else if (scene_name.Contains("bingchuan"))
            {
                GameObject.Find("宝箱").GetComponent<SpriteRenderer>().sprite = this_map_manager.bingchuanchest_sprites[1];
            }
            else if (scene_name.Contains("huangye"))
            {
                GameObject.Find("宝箱").GetComponent<SpriteRenderer>().sprite = this_map_manager.huangyechest_sprites[1];
            }
            else if (scene_name.Contains("huoshan"))
            {
                GameObject.Find("宝箱").GetComponent<SpriteRenderer>().sprite = this_map_manager.huoshanchest_sprites[1];
            }
            else if (scene_name.Contains("caoyuan"))
            {
                GameObject.Find("宝箱").GetComponent<SpriteRenderer>().sprite = this_map_manager.caoyuanchest_sprites[1];
            }
        }
        investigation_button.SetActive(false);
    }

    /// <summary>
    /// 宝箱掉落
    /// </summary>
    private void chest_fall()
    {
        // Prop id 3 is excluded here, as in the shop. Every pass drops 1 to 10 money and every
        // chest also drops one material 1 to 4.
        List<int> no_fall_prop_ids = new List<int> { 3 };
        Vector2 chest_position;
        GameObject making_item;
        GameObject fall_item;
        // This loop repeats until a category produces a drop. A prop whose id is in the exclusion
        // list, a no-point prop for the kui type, or a passive prop once that pool is empty, causes
        // another roll, and each pass spawns another batch of money.
        while (true)
        {
            chest_position = GameObject.Find("宝箱").transform.position;
            int money_count = UnityEngine.Random.Range(1, 11);
            Instantiate(money_gameobject, chest_position, Quaternion.identity).GetComponent<this_item>().money_num = money_count;
            fall_item = null;
            int making_index = UnityEngine.Random.Range(1, 5);
            int kind = UnityEngine.Random.Range(0, 3);
            making_item = makings_perfab[making_index];
            if (kind == 0)
            {
                int prop_index = UnityEngine.Random.Range(1, props.Length);
                if (!no_fall_prop_ids.Contains(props[prop_index].id))
                {
                    fall_item = props_perfab[prop_index];
                    break;
                }
            }
            else if (kind == 1)
            {
                if (this_player.player_type != player_types.kui)
                {
                    int no_point_index = UnityEngine.Random.Range(0, no_point_prop_pool.Count);
                    fall_item = no_point_props_perfab[no_point_prop_pool[no_point_index].id];
                    break;
                }
            }
            else if (de_prop_pool.Count > 0)
            {
                // A passive prop that drops is taken out of the pool, so it cannot drop again in
                // this run.
                int de_prop_index = UnityEngine.Random.Range(0, de_prop_pool.Count);
                fall_item = de_props_perfab[de_prop_pool[de_prop_index].id];
                de_prop_pool.RemoveAt(de_prop_index);
                break;
            }
        }
        if (fall_item != null)
        {
            Instantiate(fall_item, chest_position, Quaternion.identity);
        }
        Instantiate(making_item, chest_position, Quaternion.identity);
    }

    /// <summary>
    /// 幻术妖境的额外奖励
    /// </summary>
    public void huanshuyaojing_chest_fall()
    {
        // Two extra drops: each one is a no-point prop or a passive prop with equal odds (the kui
        // type, whose no-point pool is empty, always gets a passive prop). Passive props are
        // removed from the pool, as with chest drops.
        for (int i = 0; i < 2; i++)
        {
            GameObject to_fall_item = null;
            int randNum = this_player.player_type != player_types.kui ? UnityEngine.Random.Range(1, 3) : 2;
            switch (randNum)
            {
                case 1:
                    randNum = UnityEngine.Random.Range(0, no_point_prop_pool.Count);
                    to_fall_item = no_point_props_perfab[no_point_prop_pool[randNum].id];
                    break;
                case 2:
                    randNum = UnityEngine.Random.Range(0, de_prop_pool.Count);
                    to_fall_item = de_props_perfab[de_prop_pool[randNum].id];
                    de_prop_pool.RemoveAt(randNum);
                    break;
            }

            // Both extra drops appear at the world origin, not at the player or a chest.
            Instantiate(to_fall_item, new Vector2(0, 0),
                Quaternion.identity);
        }
    }
    #endregion

    #region 成就方法
    public void no_hurttime()
    {
        // Counts physics steps; this method never resets it.
        this_player.no_hurt_time += 1;
        
    }

    private void achievement_start()
    {
        // One slot per achievement id from 0 to achievement_num, all zero at the start of a run.
        achievement_now_process = new int[achievements.achievement_num + 1];
    }

    public void achievement_add(int id, int num = 1)
    {
        // id indexes the run counters, so it must be in 0 .. achievement_num.
        achievement_now_process[id] += num;
    }

    private void dead_achievement_dual()
    {
        // Achievement 9 requires passive props 14, 15 and 16 all in the passive bag at death.
        if (de_prop_bag.bag_item.Contains(de_props[14]) && de_prop_bag.bag_item.Contains(de_props[15]) && de_prop_bag.bag_item.Contains(de_props[16]))
        {
            achievement_add(9, 1);
        }
        List<string> boss_pool = select_map.instance.get_boss_pool();
        if (!boss_pool.Contains("yezhuwang") && !boss_pool.Contains("bailangwang") && !boss_pool.Contains("huodou") && this_player.hp >= this_player.maxhp / 2)
        {
            achievement_add(10, 1);
        }
    }

    private void dead_achievement_add()
    {
        // Adds this run's counters only to achievements not yet at maximum, then caps them.
        // Example: max 10, saved 8 and run 5 give 13, stored as 10.
        List<achievements> achievement_list = achievement_data.load_achievement();
        for (int i = 0; i < achievements.achievement_num + 1; i++)
        {
            if (achievement_list[i].now_progress < achievement_list[i].max_progress)
            {
                achievement_list[i].now_progress += achievement_now_process[i];
            }
            if (achievement_list[i].now_progress > achievement_list[i].max_progress)
            {
                achievement_list[i].now_progress = achievement_list[i].max_progress;
            }
        }
        achievement_data.save_achievement(achievement_list);
    }

    private void achievement_start_buff_add()
    {
        List<achievements> achievement_list = achievement_data.load_achievement();
        // Rewards of completed achievements at start. 1 gives +5 wanhua life power, 2 gives
        // no-point prop 3 as if picked up, and 3 gives passive prop 10. Right after player_start
        // the held prop is the default id 0, so only the object swap and stack add run.
        if (achievement_list[1].is_complete)
        {
            skill.instance.wanhua_maxlifepower += 5;
        }
        if (achievement_list[2].is_complete)
        {
            if (now_no_point_prop != null && now_no_point_prop.id != 0 && 3 != now_no_point_prop.id)
            {
                Instantiate(no_point_props_perfab[now_no_point_prop.id], transform.position, Quaternion.identity);
                now_no_point_prop.now_count -= now_no_point_prop.get_count;
                real_bag.bag_item.Remove(no_point_props[now_no_point_prop.id]);
            }
            if (3 != now_no_point_prop.id)
            {
                float arm_angle = now_no_point_prop_object.transform.eulerAngles.z;
                Destroy(now_no_point_prop_object);
                now_no_point_prop_object = Instantiate(no_point_props[3].no_point_prop_gameobject,
                    GameObject.Find("arm").transform.position, Quaternion.identity, GameObject.Find("arm").transform);
                now_no_point_prop_object.transform.eulerAngles = new Vector3(0, 0, arm_angle);
                if (!is_use_no_point_prop)
                {
                    now_no_point_prop_object.SetActive(false);
                }
            }
            now_no_point_prop = no_point_props[3];
            now_no_point_prop.now_count += now_no_point_prop.get_count;
            if (!is_use_no_point_prop)
            {
                now_no_point_prop_image.sprite = now_no_point_prop.item_image;
            }
            bag.add_item_to_bag(real_bag.bag_item, 1, no_point_props[3]);
        }
        if (achievement_list[3].is_complete)
        {
            de_prop.get_de_prop(10);
            bag.add_item_to_bag(de_prop_bag.bag_item, 1, de_props[10]);
        }
    }
    #endregion

    #region 敌人头像部分
    public bool fengu_player_left3 = false;
    public int fengu_player_left3_num = 0;
    public bool fengu_player_right2 = false;
    public int fengu_player_right2_num = 0;
    /// <summary>
    /// Number of revives used by deskill 89; dead() allows one while it is 0.
    /// </summary>
    public int wanhua_player_right4_time = 0;

    /// <summary>
    /// Two toggled move speed bonuses, each applied once and undone once through its counter. Below
    /// 20% of base max hp, fengu_player_left3 gives +1. In the boss room, fengu_player_right2 gives
    /// +0.2. An hp ratio of exactly 0.2 matches neither branch and keeps the current state.
    /// </summary>
    public void deskill_()
    {
        if (this_player.hp / this_player.maxhp < 0.2f && fengu_player_left3 && fengu_player_left3_num == 0)
        {
            this_zengyi.movespeed += 1;
            fengu_player_left3_num++;
        }
        else if (this_player.hp / this_player.maxhp > 0.2f && fengu_player_left3 && fengu_player_left3_num == 1)
        {
            this_zengyi.movespeed -= 1;
            fengu_player_left3_num--;
        }
        if (now_position == rooms.find_bossroom(select_map.instance.map_rooms).position && fengu_player_right2 && fengu_player_right2_num == 0)
        {
            this_zengyi.movespeed += 0.2f;
            fengu_player_right2_num++;
        }
        else if (now_position != rooms.find_bossroom(select_map.instance.map_rooms).position && fengu_player_right2 && fengu_player_right2_num == 1)
        {
            this_zengyi.movespeed -= 0.2f;
            fengu_player_right2_num--;
        }
    }

    private void OnDestroy()
    {
        // Removes the first object tagged follower_pet along with the player.
        Destroy(GameObject.FindGameObjectWithTag("follower_pet"));
    }

    public GameObject test_canvans;
    /// <summary>
    /// Shows or hides the test canvas.
    /// </summary>
    public void test_button()
    {
        test_canvans.SetActive(!test_canvans.activeSelf);
    }
	#endregion
}
