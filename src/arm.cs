/*
 * Runs the player's weapon on every physics step. Start picks a weapon definition, instantiates
 * its model under this transform, and wires the launch point and the UI. FixedUpdate then reads
 * input, runs the per-weapon logic in attack(), and updates magic-stone charge, the combo timer
 * and special counters. Most weapons share one cooldown: attackspeed_time grows by 0.02 each step
 * and is compared with the weapon's attackspeed reduced by the this_zengyi.attackspeed fraction; a
 * weapon branch sets it back to zero when it fires. State is read from and written to the
 * player_s, skill and datatransf_script singletons and passed into static arm_object attack
 * helpers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static datatransf_script;
using static gameobjects.my_create_function;
using static gameobjects.shield;
using Object = UnityEngine.Object;
public class arm : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last arm to wake wins (but not the arm of a scene's own player while
    /// one is carried over); other code reaches the weapon through this.
    /// </summary>
    public static arm instance { get; set; }
    void Awake()
    {
        // With two Player_s objects present, this arm skips both the instance assignment and the
        // all_instance_set call below.
        if (GameObject.FindGameObjectsWithTag("Player_s").Length > 1) return;
        instance = this;
        //设置生成武器模型和长枪头
        gameobjects.my_create_function.all_instance_set();
    }
    /// <summary>
    /// Extra stats added on top of this_armobject; attack and attackspeed act as fractions of the
    /// base, so attack 0.1 turns a base of 10 into 10 + 0.1*10 = 11.
    /// </summary>
    public gameobjects.armzengyi this_zengyi = new gameobjects.armzengyi();
    /// <summary>
    /// If this is still null when Start runs, it is chosen from armobjects according to
    /// datatransf_script.instance.first_arm.
    /// </summary>
    public arm_object this_armobject;
    /// <summary>
    /// Start reads this array at fixed positions (0, 1, 12, 29, 36, 50, 65), so the order of its
    /// entries decides which starting weapon each type gets.
    /// </summary>
    public arm_object[] armobjects;
    /// <summary>
    /// Passed with crit into every arm_object attack helper; removing accessory code 6 lowers it by
    /// 0.05.
    /// </summary>
    public float crit_probability;
    public int now_accessory, now_click_accessory;
    /// <summary>
    /// Accessory codes for the two slots; remove_arm_accessory_in_update undoes the stat for the
    /// stored code and then sets the slot to 0.
    /// </summary>
    public int accessory1;
    public int accessory2;
    /// <summary>
    /// Time since the last shot, in seconds, advanced by 0.02 per physics step either in attack()
    /// or, under auto aim, in FixedUpdate.
    /// </summary>
    public float attackspeed_time;
    public float crit = 2;
    public int continue_attack_time = 3;//最大连续攻击时间3s
    public player_s play_s_script;
    public GameObject launcher_create_point;//发射点
    public GameObject this_arm_create_object;
    /// <summary>
    /// Fast-sword gate: attack() clears it when a swing starts, and the combo reset timer only runs
    /// while it is true.
    /// </summary>
    public bool can_add_combo=true;
    [Header("弓武器参数")]
    public int bow_attack_bool=0;//攻击开始限制符
    public float storage_attack;//储存状态下的伤害
    public AudioClip bow_storage_clip;//储存状态下的音频
    [Header("灵石武器参数")]
    public float now_launcher_count;
    /// <summary>
    /// Becomes false when the stone runs empty; the next recovery step then subtracts a
    /// three-second penalty and sets it back to true.
    /// </summary>
    public bool magic_stone_launcher_recovery;//储存重新恢复灵力蓄力的最小单位
    public bool magic_start_attack = false;//灵石是否正在攻击状态
    /// <summary>
    /// FixedUpdate turns each 20 counted kills into +1 launcher_recovery_speed.
    /// </summary>
    public int kill_add_launcher_count_recovery_enemy_num=0;//用于增加灵石UI的灵石数的杀怪数
    public Image magic_stone_launcher_slider;
    public Text magic_stone_launcher_text;
    [Header("旋刃武器参数")]
    public bool boomerang_blade_is_skill;//是否按下了技能的那个键，比如灵力小于武器消耗再发射武器
    /// <summary>
    /// Last non-zero boomerang throw direction; a zero direction leaves the previous value in
    /// place.
    /// </summary>
    public float direct_x, direct_y;//上一次发射方向
    [Header("武刃武器参数")]
    public int combo;
    /// <summary>
    /// Seconds since the last swing while can_add_combo is true; combo is cleared once this passes
    /// 0.5.
    /// </summary>
    private float combo_reset_timer=0;
    public AudioClip fastsword_ex_clip;
    [Header("特殊参数")]
    public GameObject baoyan_attack_bomb_perfab;
    public GameObject pili_thunder;
    [Header("特殊属性")]
    public int fire_attack_num;//增伤标记
    public float shenji_extra_attacktimes_probability;//几率增加一次子弹
    
    /// <summary>
    /// Counts axe swings while deskill 55 is selected; on the 7th swing it returns to 0 and
    /// triggers skill.instance.click_skill().
    /// </summary>
    public int fengu_axe_attacktimes_about_skill;
    /// <summary>
    /// For arm ids 74 and 75, special_attack_run spends 10 of this count to set is_yin or is_yang.
    /// </summary>
    public int special_arm_attack_time;
    public bool is_yang;
    public bool is_yin;
    
    /// <summary>
    /// Counts physics steps for player id 7 while deskill 178 is selected.
    /// </summary>
    public int badaozhan_timer=0;
    public Animator arm_animator;
    //技能
    public bool fengu_player_right5 = false;
    public bool wanhua_arm_left1 = false;
    /// <summary>
    /// Stays above 0 after the first bonus, so deskill_ adds the cane attack bonus at most once per
    /// arm instance.
    /// </summary>
    public int wanhua_arm_left1_num = 0;
    public bool wanhua_arm_right1 = false;
    public int wanhua_arm_right1_num = 0;//作画效果一次
    
    
    private void Start()
    {
        // Clears fire_attack_num and the extra-shot probability before the weapon is chosen.
        special_start();
        //还没有实例化的话是第一个出的武器
        if (this_armobject == null)
        {
            // The bow charge state is reset only when the weapon is picked here; a preassigned
            // this_armobject keeps its state.
            bow_attack_bool = 0;
            // Separate checks rather than else-if; at most one matches because first_arm holds a
            // single value.
            if (datatransf_script.instance.first_arm == gameobjects.arm_types.bow)
            {
                this_armobject = armobjects[1];
            }

            if (datatransf_script.instance.first_arm == gameobjects.arm_types.magic_plant)
            {
                this_armobject = armobjects[12];
            }

            if (datatransf_script.instance.first_arm == gameobjects.arm_types.shenji_crossbow)
            {
                this_armobject = armobjects[29];
            }

            if (datatransf_script.instance.first_arm == gameobjects.arm_types.axe)
            {
                this_armobject = armobjects[36];
            }

            if (datatransf_script.instance.first_arm == gameobjects.arm_types.magic_stone)
            {
                this_armobject = armobjects[65];
            }

            if (datatransf_script.instance.first_arm == gameobjects.arm_types.boomerang_blade)
            {
                this_armobject = armobjects[50];
            }

            if (datatransf_script.instance.first_arm == gameobjects.arm_types.fast_sword)
            {
                this_armobject = armobjects[0];
            }
        }

        // Axe and fast sword adjust the player's physical shield entry by -0.1 through
        // change_shield.
        if (this_armobject.arm_type == gameobjects.arm_types.axe || this_armobject.arm_type == gameobjects.arm_types.fast_sword)
        {
            change_shield(play_s_script.this_player.shield_list, -0.1f, gameobjects.elements.physical);
        }

        if (player_s.instance.this_player.player_type == gameobjects.player_types.fengu)
        {
            // The slider is found by position, as the first child of the first child of the
            // Player-tagged object, so that hierarchy shape must be kept.
            play_s_script.bow_slider = GameObject.FindGameObjectWithTag("Player").transform.GetChild(0).transform
                .GetChild(0).GetComponent<Slider>();
            play_s_script.bow_slider.gameObject.SetActive(false);
        }

        // The model is parented to this transform, so it follows the arm until code detaches it,
        // as the boomerang throw does.
        this_arm_create_object = Instantiate(this_armobject.arm_gameobject, transform.position, Quaternion.identity,
            transform);
        #region 这些是用于显示的
        player_s.instance.this_player.creature_gameobject.GetComponent<player>().fast_sword_sprite_re =
            this_arm_create_object.GetComponent<SpriteRenderer>();
        // Every weapon prefab needs a child at index 0; it becomes both the launch point and the
        // help line's launcher transform.
        launcher_create_point = this_arm_create_object.transform.GetChild(0).gameObject;
        GameObject.FindGameObjectWithTag("helpline").GetComponent<help_line>().launcher_create_transform =
            this_arm_create_object.transform.GetChild(0);
        if (this_armobject.arm_type == gameobjects.arm_types.magic_stone)
        {
            magic_stone_launcher_slider.transform.parent.gameObject.SetActive(true);
            float all_process = this_armobject.launcher_count + this_zengyi.launcher_count;
            float now_process = now_launcher_count;
            // The fill is computed from the old now_launcher_count before the refill below;
            // magic_stone_UI_recovery rewrites it on the next physics step.
            magic_stone_launcher_slider.material.SetFloat("_process", now_process / all_process);
            magic_stone_launcher_text.text = this_armobject.launcher_count.ToString();
            // Refilled to the base launcher_count only; the this_zengyi part of the capacity is
            // regained through normal recovery.
            this.now_launcher_count = this_armobject.launcher_count;
            this.magic_stone_launcher_recovery = true;
            this.magic_start_attack = false;
            // The AudioSource on the object named "arm" loops the attack clip; attack() starts it
            // when firing begins and stops it when input ends.
            GameObject.Find("arm").GetComponent<AudioSource>().clip = instance.this_armobject.attack_audio_clip;
            GameObject.Find("arm").GetComponent<AudioSource>().loop = true;
        }
        #endregion

        first_arm_play_tip();
        
        if (this_armobject.arm_type == gameobjects.arm_types.boomerang_blade)
        {
            play_s_script.update_boomerang_blade_button.SetActive(true);
        }

        if (this_armobject.arm_type == gameobjects.arm_types.fast_sword)
        {
            // Only the fast sword is recentred on its parent.
            this.transform.localPosition=new Vector3(0,0,0);
        }
    }

   
    private void FixedUpdate()
    {
        //防止武器切换的时候又变化
        if (this_arm_create_object.GetComponent<Animator>() != null)
        {
            // The cached animator is replaced only when the current model has one; a model without
            // an Animator leaves the previous reference in place.
            arm_animator = this_arm_create_object.GetComponent<Animator>();
        }
       //检测攻击与技能
        if (!play_s_script.this_player.bool_palsy)
        {
            // Paralysis blocks input only; charge recovery, counters and combo timing below still
            // update.
            more_platform_input_change();//技能与攻击
        }
        deskill_();//检测技能效果
        magic_stone_UI_recovery();
        special_attack_run();
        // Example: 23 counted kills leave 3 and add 1 to recovery speed; only one block of 20 is
        // spent per step.
        if (kill_add_launcher_count_recovery_enemy_num >= 20)
        {
            kill_add_launcher_count_recovery_enemy_num -= 20;
            this_zengyi.launcher_recovery_speed += 1;
        }
        if (combo > 0 && can_add_combo)
        {
            // With 0.02 per step, the combo clears after about 26 steps (just over 0.5 s) without
            // a new swing.
            combo_reset_timer += 0.02f;
            if (combo_reset_timer > 0.5f)
            {
                combo = 0;
                combo_reset_timer = 0;
            }
        }
        // Under auto aim the cooldown ticks here because attack() skips its own increment, so it
        // advances once per step in both modes.
        if (datatransf_script.instance.is_auto_aim) { attackspeed_time += 0.02f; }
    }
    private void more_platform_input_change()
    {
        // While a no_point_prop is active, input drives the prop, and this method never calls
        // attack().
        if (play_s_script.is_use_no_point_prop) {
            no_point_prop.attack_speed_time += 0.02f;
            if (play_s_script.now_no_point_prop.attack_speed < no_point_prop.attack_speed_time)
            {
                // The cooldown image shows the remaining fraction: with attack_speed 2 and 0.5 s
                // elapsed, 1 - 0.5/2 = 0.75; past attack_speed it is empty.
                player_s.instance.no_point_prop_cd_image.fillAmount = 0f;
            }
            else
            {
                player_s.instance.no_point_prop_cd_image.fillAmount = 1 - no_point_prop.attack_speed_time /
                    play_s_script.now_no_point_prop.attack_speed;
            }
            //可以发射法宝
            if (Application.platform == RuntimePlatform.Android)
            {

                // The prop is used on every step the input is held; this method does not check the
                // prop cooldown itself.
                if (play_s_script.right_handle.enabled && (Mathf.Abs(play_s_script.right_handle.Vertical) + Mathf.Abs(play_s_script.right_handle.Horizontal)) > 0.01f)
                {
                    play_s_script.now_no_point_prop.use_no_point_prop();
                }
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                if (Input.GetMouseButton(0))
                {
                    play_s_script.now_no_point_prop.use_no_point_prop();
                }
            }
        }
        else
        {
            //不是执剑人才能发射武器或者不是半自动模式，有自动模式发射
            if(player_s.instance.id!=7&&!datatransf_script.instance.is_auto_aim) attack();
        }
    }

    private void special_start()
    {
        fire_attack_num = 0;
        shenji_extra_attacktimes_probability = 0;
    }


    public void attack()
    {
        // is_can_attack means any attack input; is_device means firing input; is_mouse means the
        // stick is in the inner, aim-only ring.
        bool is_device = false;
        bool is_mouse = false;
        bool is_can_attack = false;
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android, player id 7 and auto aim count as firing on every call, whatever the
            // stick does.
            if (player_s.instance.id == 7 || datatransf_script.instance.is_auto_aim)
            {
                is_can_attack = true;
                is_device = true;
            }
            else if (Mathf.Abs(play_s_script.right_handle.Vertical) + Mathf.Abs(play_s_script.right_handle.Horizontal) <
                    0.01f)
            {
                is_can_attack = false;
            }
            else
            {
                is_can_attack = true;
                Vector2 stick = new Vector2(play_s_script.right_handle.Horizontal, play_s_script.right_handle.Vertical);
                // The outer ring fires. Example: stick (0.3, 0.3) has magnitude about 0.42, so it
                // is inner (is_mouse), yet its |x|+|y| of 0.6 still passes the 0.01 dead zone.
                if (stick.magnitude > 0.5f)
                    is_device = true;
                else
                {
                    is_mouse = true;
                }
            }

        }
        else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // The desktop has no inner ring, so is_mouse stays false; on any other platform all
            // three flags stay false.
            if (Input.GetMouseButton(0))
            {
                is_can_attack = true;
                is_device = true;
            }
            else
            {
                is_can_attack = false;
            }
        }
        if (!datatransf_script.instance.is_auto_aim) { attackspeed_time += 0.02f; }
        //攻击速度
        if (arm_animator != null)
        {
            // Animation speeds up with the bonus, e.g. attackspeed 0.2 gives speed 1.2.
            arm_animator.speed = 1 + this_zengyi.attackspeed;
        }

        #region 旋刃技能
        // The shared cooldown threshold is attackspeed*(1 - bonus); base 1.0 with bonus 0.2 allows
        // a throw after 0.8 s.
        if (this_armobject.arm_type == gameobjects.arm_types.boomerang_blade &&
            attackspeed_time > this_armobject.attackspeed - this_zengyi.attackspeed * this_armobject.attackspeed)
        {
            float fly_direction_x = 0f;
            float fly_direction_y = 0f;
            // Manual aim uses the raw stick values or the mouse offset in world units, without
            // normalizing them.
            if (!datatransf_script.instance.is_auto_aim)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    fly_direction_x = play_s_script.right_handle.Horizontal;
                    fly_direction_y = play_s_script.right_handle.Vertical;
                }
                else if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                Vector2 mouse_offset= Camera.main.ScreenToWorldPoint(Input.mousePosition) -
                            transform.position;
                fly_direction_x = mouse_offset.x;
                fly_direction_y = mouse_offset.y;
            }
            }
            else//自动锁怪就不用判定了
            {
                // Vector2.Angle returns only 0–180 degrees, so the sign is flipped when the enemy
                // is below the player to give a signed angle for vector_rotate. This path needs
                // near_enemy to be set.
                float angle = Vector2.Angle(player_s.instance.near_enemy.transform.position -
                                      player_s.instance.transform.position, Vector2.right);
                if (player_s.instance.near_enemy.transform.position.y -
                    player_s.instance.transform.position.y < 0)
                {
                    angle = -angle;
                }

                Vector2 enemy_direction = vector_rotate(new Vector2(1, 0), angle);
                fly_direction_x = enemy_direction.x;
                fly_direction_y = enemy_direction.y;
            }

            // Uses a non-short-circuit &, so both operands are evaluated; the cooldown resets on
            // every firing step even if the blade is already flying.
            if (Input.GetMouseButton(0) & is_device)
            {
                attackspeed_time = 0f;
                if (this_arm_create_object.GetComponent<boomerang_blade_object>().boomerang_blade_is_fly ==
                    false)
                {
                    if (skill.instance.select_deskills.Contains(65))
                    {
                        // Deskill 65 costs 5% of current hp per throw, e.g. 200 hp drops to 190.
                        play_s_script.this_player.hp -= play_s_script.this_player.hp * 0.05f;
                    }

                    this_arm_create_object.GetComponent<boomerang_blade_object>().boomerang_blade_is_fly = true;
                    this_arm_create_object.GetComponent<boomerang_blade_object>().fly_direction =
                        new Vector2(fly_direction_x, fly_direction_y);
                    // Flight damage is base + base*bonus, the same formula the derivative blade
                    // uses below.
                    this_arm_create_object.GetComponent<boomerang_blade_object>().attack =
                        this_armobject.attack + this_zengyi.attack * this_armobject.attack;
                    this_arm_create_object.GetComponent<boomerang_blade_object>().duringtime =
                        this_armobject.duringtime;
                    this_arm_create_object.GetComponent<boomerang_blade_object>().through_enemy =
                        this_zengyi.through_num;
                    if (fly_direction_x != 0 || fly_direction_y != 0)
                    {
                        direct_x = fly_direction_x;
                        direct_y = fly_direction_y;
                    }

                    if (boomerang_blade_is_skill)
                    {
                        // The skill throw spawns a second blade with the same stats, marked
                        // is_derivative.
                        GameObject create_derivative = Instantiate(this_armobject.arm_gameobject, transform.position,
                            Quaternion.identity, transform);
                        create_derivative.GetComponent<boomerang_blade_object>().boomerang_blade_is_fly =
                            true;
                        create_derivative.GetComponent<boomerang_blade_object>().fly_direction =
                            new Vector2(fly_direction_x, fly_direction_y);
                        create_derivative.GetComponent<boomerang_blade_object>().is_derivative = true;
                        create_derivative.GetComponent<boomerang_blade_object>().attack =
                            this_armobject.attack + this_zengyi.attack * this_armobject.attack;
                        create_derivative.GetComponent<boomerang_blade_object>().duringtime =
                            this_armobject.duringtime;
                        create_derivative.GetComponent<boomerang_blade_object>().through_enemy =
                            this_zengyi.through_num;
                        // The two blades are offset +1.6 and -1.6 on local y before detaching, so
                        // they start 3.2 units apart.
                        create_derivative.transform.localPosition = new Vector3(0, 1.6f, 0);
                        create_derivative.transform.parent = null;
                        this_arm_create_object.transform.localPosition =
                            new Vector3(0, -1.6f, 0);
                    }

                    // Detached so the flight no longer follows the player's movement.
                    this_arm_create_object.transform.parent = null;
                }
            }
        }
        #endregion
        
        #region 灵石
        if (this_armobject.arm_type == gameobjects.arm_types.magic_stone)
        {
            // The stick must be enabled even on desktop, where is_device comes from the mouse
            // button.
            if (play_s_script.right_handle.enabled & is_device)
            {
                if (attackspeed_time > this_armobject.attackspeed - this_zengyi.attackspeed * this_armobject.attackspeed)
                {
                    // Remembers the previous state so the looping sound starts only on the first
                    // firing step, not on every shot.
                    bool was_attacking = magic_start_attack;
                    magic_start_attack = true;
                    if (now_launcher_count > 0)
                    {
                        if (!was_attacking)
                        {
                            GameObject.Find("arm").GetComponent<AudioSource>().Play();
                        }

                        arm_object.magic_stone_attack(this_armobject, launcher_create_point, this_zengyi,
                            play_s_script.right_handle, crit, crit_probability, instance);
                        attackspeed_time = 0;
                    }
                    else
                    {
                        // magic_start_attack stays true here, so recovery cannot start until input
                        // is released and the else branch below clears it.
                        magic_stone_launcher_recovery = false;
                    }
                }
            }
            else if (is_mouse || !is_can_attack)
            {
                // Inner-ring aiming or no input ends the attack state and stops the sound; held
                // firing during the cooldown leaves both unchanged.
                magic_start_attack = false;
                GameObject.Find("arm").GetComponent<AudioSource>().Stop();
            }
        }
        #endregion

        #region 武刃
        // The fast sword ignores attackspeed_time; swings are paced by can_add_combo and blocked
        // while skill_bool is set.
        if (is_can_attack && this_armobject.arm_type==gameobjects.arm_types.fast_sword && can_add_combo&&!skill.instance.skill_bool)
        {
            can_add_combo = false;
            combo++;
            // Steps 1 and 2 use the weapon's own clip, and steps 3 and 4 use fastsword_ex_clip.
            if (combo == 1||combo==2)
            {
                GetComponent<AudioSource>().clip = instance.this_armobject.attack_audio_clip;
            }
            else
            {
                GetComponent<AudioSource>().clip = fastsword_ex_clip;
            }
            GetComponent<AudioSource>().Play();
            
            this_arm_create_object.GetComponent<Animator>().speed=1+this_zengyi.attackspeed;
            // The weapon and player animators both receive the same combo number and attack
            // trigger, so their clips must stay in step.
            this_arm_create_object.GetComponent<Animator>().SetInteger("combo", combo);
            this_arm_create_object.GetComponent<Animator>().SetTrigger("attack");
            player_s.instance.this_player.creature_gameobject.GetComponent<Animator>().SetInteger("combo", combo);
            player_s.instance.this_player.creature_gameobject.GetComponent<Animator>().SetTrigger("attack");
            
            // Example: combo 3 rises to 4, plays the extra clip and sends 4 to the animators, then
            // resets to 0 and reopens the gate for a new chain.
            if (combo > 3)
            {
                combo = 0;
                can_add_combo = true;
                combo_reset_timer = 0;
            }
        }
        #endregion

        // Crossbow, plant, bow and axe share this input and cooldown gate; the bow branch charges
        // here and fires in the release block below.
        if (is_can_attack &&
            attackspeed_time > this_armobject.attackspeed - this_zengyi.attackspeed * this_armobject.attackspeed)
        {
            #region 执剑人

            if (this_armobject.arm_type == gameobjects.arm_types.shenji_crossbow)
            {
                arm_object.crossbow_attack(this_armobject, launcher_create_point, this_zengyi,
                    play_s_script.right_handle, crit, crit_probability,
                    continue_attack_time, gameObject,play_s_script);
                attackspeed_time = 0;
                arm_animator.SetBool("attack", true);
                // The coroutine clears the attack animation flag and the enemies' denear_attack
                // after the scaled delay.
                this.StartCoroutine(near_attack_animation_reset());
            }
            #endregion

            #region 嘲风果树
            else if (this_armobject.arm_type == gameobjects.arm_types.magic_plant)
            {
                // Deskill 95 passes 2 instead of 1 as the last argument to magic_plant_attack.
                if (skill.instance.select_deskills.Contains(95))
                {
                    arm_object.magic_plant_attack(this_armobject, launcher_create_point,
                        this_zengyi, play_s_script.right_handle, crit, crit_probability,
                        2);
                }
                else
                {
                    arm_object.magic_plant_attack(this_armobject, launcher_create_point,
                        this_zengyi, play_s_script.right_handle, crit, crit_probability,
                        1);
                }

                attackspeed_time = 0;
            }
            #endregion

            #region 三昧弦雨

            else if (this_armobject.arm_type == gameobjects.arm_types.bow)
            {
                //有储存蓄力才需要改变移动速度
                if (bow_attack_bool == 0)
                {
                    // Movement is slowed only on the first charging step; the release block adds
                    // back the same 0.1 or 0.3, so the two amounts must change together.
                    if (skill.instance.select_deskills.Contains(26))
                    {
                        player_s.instance.this_zengyi.movespeed -= 0.1f;
                    }
                    else
                    {
                        player_s.instance.this_zengyi.movespeed -= 0.3f;
                    }
                }

                bow_attack_bool = 1;
                //防止重复播放蓄力音效
                if (GetComponent<AudioSource>().clip != bow_storage_clip)
                {
                    // Comparing clips keeps the charge sound from restarting on every step; pitch
                    // is set only when the sound starts.
                    GetComponent<AudioSource>().clip = bow_storage_clip;
                    GetComponent<AudioSource>().Play();
                    GetComponent<AudioSource>().pitch = 1 + this_zengyi.bow_storage_power_speed;
                }

                player_s.instance.bow_slider.gameObject.SetActive(true);
                // Called with index 0 on every charging step, while the slider and animator mirror
                // storage_power_time.
                arm_object.bow_attack(this_armobject, launcher_create_point,
                    this_zengyi, play_s_script.right_handle, crit, crit_probability,
                    storage_attack, 0);
                play_s_script.bow_slider.value = this_armobject.storage_power_time;
                arm_animator.SetBool("is_storage_power", true);
                arm_animator.SetFloat("storage_time", this_armobject.storage_power_time);
            }
            #endregion

            #region 封谷

            else if (this_armobject.arm_type == gameobjects.arm_types.axe)
            {
                // Like the crossbow, the axe relies on near_attack_animation_reset to clear the
                // animation and the per-enemy hit flag.
                arm_object.axe_attack(arm_animator);
                this.StartCoroutine(near_attack_animation_reset());
                attackspeed_time = 0;
                if (skill.instance.select_deskills.Contains(55))
                {
                    fengu_axe_attacktimes_about_skill++;
                    // Example: with deskill 55, swings 1–6 only count and swing 7 triggers the
                    // skill and starts the count again.
                    if (fengu_axe_attacktimes_about_skill == 7)
                    {
                        fengu_axe_attacktimes_about_skill = 0;
                        skill.instance.click_skill();
                    }
                }
            }
            #endregion
        }

        #region 弓蓄力攻击，除非手指已经抬起来松手了还长按
        // Release fires when input stops during a charge; charging never resets attackspeed_time,
        // so the cooldown is usually met on the first step without input.
        if (!datatransf_script.instance.is_auto_aim && !is_can_attack &&
            attackspeed_time > this_armobject.attackspeed - this_zengyi.attackspeed * this_armobject.attackspeed &&
            bow_attack_bool > 0)
        {
            for (int i = 0; i < this_armobject.bow_attack_time; i++)
            {
                // One bow_attack call per arrow, each with its index i, up to bow_attack_time.
                arm_object.bow_attack(this_armobject, launcher_create_point,
                    this_zengyi, play_s_script.right_handle, crit, crit_probability,
                    storage_attack, i);
            }

            // The charge time is stored on the weapon definition itself and is cleared here,
            // together with the slider, the animator flag and the movement penalty.
            this_armobject.storage_power_time = 0;
            bow_attack_bool = 0;
            if (skill.instance.select_deskills.Contains(26))
            {
                player_s.instance.this_zengyi.movespeed += 0.1f;
            }
            else
            {
                player_s.instance.this_zengyi.movespeed += 0.3f;
            }

            arm_animator.SetBool("is_storage_power", false);
            player_s.instance.bow_slider.gameObject.SetActive(false);
        }

        #endregion
    }
    /// <summary>
    /// 近身攻击旋转、玉碎的动画重置与伤害重置
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator near_attack_animation_reset()
    {
        // Delay shrinks with the bonus, e.g. attackspeed 0.2 waits 0.5 - 0.1 = 0.4 s; afterwards
        // every enemy-tagged object must carry an enemy component.
        yield return new WaitForSeconds(0.5f-0.5f*this_zengyi.attackspeed);
        arm_animator.SetBool("attack", false);//重置动画
        foreach (GameObject enemy_object in GameObject.FindGameObjectsWithTag("enemy"))
        {
            enemy_object.GetComponent<enemy>().denear_attack = false;//重置伤害
        }
    }

    private void magic_stone_UI_recovery()
    {
        if (this_armobject.arm_type==gameobjects.arm_types.magic_stone)
        {
            // Capacity is the base launcher_count plus the bonus, the same sum the clamp and the
            // recovery check below use.
            float all_process = this_armobject.launcher_count + this_zengyi.launcher_count;
            float now_process = now_launcher_count;
            magic_stone_launcher_slider.material.SetFloat("_process", now_process / all_process);//更新Image的值
            // The count can drop below zero after the empty penalty; the text then shows 0, and F0
            // rounds fractions.
            if (now_launcher_count >= 0)
            {
                magic_stone_launcher_text.text = now_launcher_count.ToString("F0");
            }
            else
            {
                magic_stone_launcher_text.text = "0";
            }
            // Clamps any overshoot from recovery or kill bonuses to capacity.
            if (now_launcher_count > this_armobject.launcher_count + this_zengyi.launcher_count)
            {
                now_launcher_count = this_armobject.launcher_count + this_zengyi.launcher_count;
            }
            //两个条件，一个三秒内不会恢复（攻击时hp减少)，一个是内圈没有摇杆，才可以恢复灵力
            if (!magic_start_attack &&
                Mathf.Abs(play_s_script.right_handle.Vertical) + Mathf.Abs(play_s_script.right_handle.Horizontal) == 0f
                && now_launcher_count < this_armobject.launcher_count + this_zengyi.launcher_count)
            {
                // Recovery per physics step is (base + bonus speed)/50, e.g. speed 5 gives 0.1 per
                // step, about 5 per second.
                now_launcher_count += (this_armobject.launcher_recovery_speed + this_zengyi.launcher_recovery_speed) /
                                      50f;
                if (!magic_stone_launcher_recovery && now_launcher_count > 0)
                {
                    // A one-time debt of speed*3. With speed 5, the count goes from 0.1 to -14.9
                    // and needs about 150 more steps (3 s) to climb back above 0.
                    now_launcher_count -= (this_armobject.launcher_recovery_speed +
                                           this_zengyi.launcher_recovery_speed) *
                                          3f;
                    magic_stone_launcher_recovery = true;
                }
            }
        }
    }

    public void deskill_()
    {
        // The wanhua flags are read here only; each bonus is added once, then the counter blocks
        // further additions.
        if (this_armobject.small_arm_type==gameobjects.small_arm_types.cane && wanhua_arm_left1)
        {
            if (wanhua_arm_left1_num==0)
            {
                this_zengyi.attack += 0.1f;
                wanhua_arm_left1_num++;
            }
        }
        if (this_armobject.small_arm_type==gameobjects.small_arm_types.flower && wanhua_arm_right1)
        {
            if (wanhua_arm_right1_num==0)
            {
                this_zengyi.ballspeed += 0.2f;
                wanhua_arm_right1_num++;
            }
        }
    }
    public void remove_arm_accessory_in_update(int a_index)
    {
        //1飞弹速度+0.1;2中毒1层;3攻击+0.1;4攻速+0.1;5爆炸(暂无);6暴击率5%;7吸血3%;8持续时间+0.5s(激光类有);
        switch (a_index==1?accessory1:accessory2)
        {
            case 1:
                this_zengyi.ballspeed -= 0.1f;
                break;
            case 2:
                this_zengyi.poison -= 1;
                break;
            case 3:
                this_zengyi.attack -= 0.1f;
                break;
            case 4:
                this_zengyi.attackspeed -= 0.1f;
                break;
            // Codes 5 and 8, like an empty slot (0), have no stat to undo here.
            case 6:
                crit_probability -= 0.05f;
                break;
            case 7:
                this_zengyi.get_blood -= 0.03f;//这在attackmonster里被执行
                break;
        }

        // The slot is cleared after undoing its stat, so a second call finds 0 and changes
        // nothing.
        if (a_index == 1)
        {
            accessory1 = 0;
        }
        else
        {
            accessory2 = 0;
        }
    }

    void first_arm_play_tip()
    {
        // Loads saved player data, shows a tip once per weapon type by clearing its new-player
        // flag, and saves the data on every call.
        gameobjects.player_data now_player=gameobjects.player_data.load_player_data();
        if (this_armobject.arm_type==gameobjects.arm_types.boomerang_blade&&now_player.is_new_player_boomerang_blade)
        {
            now_player.is_new_player_boomerang_blade = false;//防止一直触发
            can_close_tips_plan_display("旋刃在摇杆内圈时可以调整方向而不攻击，在摇杆外圈时会直接发射出去。如果太近投掷(飞行时间不超过0.2s)会造成很低的伤害(0.5倍伤害)\n幸好这个武器不用配件就能升级，只需要积攒杀戮之力就好啦(旋刃武器使用杀戮之力进行升级，只要杀戮之心(右上角第三个)亮起就可以进行升级了)", "生前的回忆");       
        }else if (this_armobject.arm_type==gameobjects.arm_types.magic_stone&&now_player.is_new_player_magic_stone)
        {
            now_player.is_new_player_magic_stone = false;//防止一直触发
            can_close_tips_plan_display("灵石在内圈时可以调整方向而不攻击，在摇杆外圈时会发射灵力。好像一次性使用光灵石的灵力会导致暂时性的灵力空缺。(3s后才会开始回复灵力)", "生前的回忆");
        }
        gameobjects.player_data.save_player_data(now_player);
    }

    /// <summary>
    /// 结算一些武器的攻击次数
    /// </summary>
    private void special_attack_run()
    {
        //执剑人会越弹反越强大
        if (player_s.instance.this_player.id==7)
        {
            // Counts only while deskill 178 is selected for player id 7.
            if (skill.instance.select_deskills.Contains(178))
            {
                badaozhan_timer++;//帧数
            }
        }
        if (this_armobject.id==74||this_armobject.id==75)
        {
            // Only one block of 10 is spent per step: 23 becomes 13 now and 3 on the next step.
            // is_yin and is_yang are set here but not cleared in this class.
            if (special_arm_attack_time >= 10)
            {
                special_arm_attack_time -= 10;

                if (this_armobject.id==74)
                {
                    is_yin = true;
                }
                else
                {
                    is_yang = true;
                }
            }
        }
    }
}
