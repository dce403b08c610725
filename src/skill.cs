/*
 * Runs the player's active skill, a short dash for one player type, and a three-round deskill
 * picker. Start reads the player id and setskill fills this_skill with that character's skill id,
 * duration and cooldown. click_skill starts a cast, and each physics step use_skill counts the
 * duration and reverts the temporary bonuses while skill_cd refills the cooldown slider. Candidate
 * deskill ids come from text assets; sure_button_click passes each pick to deskill_select, which
 * changes fields here or on player_s and arm and records the id in select_deskills, a list the
 * skill code checks for extra effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using static datatransf_script;
using static gameobjects.my_create_function;
using Slider = UnityEngine.UI.Slider;

public class skill : MonoBehaviour
{
    /// <summary>
    /// Holds the active skill's id, duration (time) and cooldown (cd). setskill fills it from the
    /// player id and deskill_select later shifts it. use_skill and skill_cd compare their counters
    /// against it every physics step.
    /// </summary>
    public gameobjects.skills this_skill = new gameobjects.skills();
    public GameObject pain_text;
    /// <summary>
    /// Read once in Start from player_s. It picks the skill in setskill, whether the animator is
    /// driven in use_skill, and whether the life power bar is used.
    /// </summary>
    int player_id;
    public Image skill_image;
    public Sprite[] skill_sprite_array;
    public RuntimeAnimatorController[] skillanimator_array;
    public Slider skill_slider;
    public Button skill_button;
    /// <summary>
    /// Fixed steps since the skill was clicked. use_skill increments it while skill_bool is true
    /// and resets it to 0 when it equals this_skill.time.
    /// </summary>
    public int skill_time;
    /// <summary>
    /// Fixed steps into the cooldown. skill_cd counts it while skill_cdbool is true and returns it
    /// to 0 once it passes this_skill.cd; UI_lifepower reads 0 as "not cooling".
    /// </summary>
    public int skill_cd_time;
    /// <summary>
    /// True while the skill's effect runs; click_skill sets it and use_skill clears it at the end
    /// of the duration.
    /// </summary>
    public bool skill_bool;
    public bool skill_cdbool;
    public Text messages;
    public GameObject life_power;
    public Text life_power_num;
    Animator this_animator;
    arm arm_script;
    /// <summary>
    /// Dash state: -1 means ready, 0 means just used and not yet seen by kui_miss_cd_run, and 1 to
    /// 200 means cooling. Update allows a new dash only at -1.
    /// </summary>
    int kui_miss_timer = -1;
    [Header("技能攻击物体")]
    public GameObject shenji_attackgameobject;
    public GameObject fengu_axe_skillobject;
    public GameObject fengu_axe_derivative_skillobject;
    public GameObject wanhua_jingjikillheart_effect;
    [Header("技能召唤物")]
    public GameObject summon_object;
    public LayerMask map_layer;
    /// <summary>
    /// Fire damage that skill 1 deals to the player on each tick. It starts at 1; deskills 18 and
    /// 19 each add 1 for one cast, deskill 13 subtracts 1 and deskill 20 sets it to 0.
    /// </summary>
    int fengu_skill_hp = 1;
    /// <summary>
    /// Movement bonus added at cast and removed at the end while deskill 18 is held.
    /// </summary>
    float fengu_skill_movespeed = 0.5f;
    public int wanhua_skill_attack = 10;
    /// <summary>
    /// Life power spent per cast of skill 2. UI_lifepower keeps the button off unless stored life
    /// power is strictly above it.
    /// </summary>
    int wanhua_skillremovelifepower = 30;
    /// <summary>
    /// Share of wanhua_skill_attack returned as hp for each enemy hit by skill 2 when deskill 75 is
    /// absent.
    /// </summary>
    float wanhua_skill_getblood = 0.2f;
    public int wanhua_maxlifepower = 100;
    public float shenji_skill_attack_multiple = 0.8f;
    public int fengu_axe_skill_remove_hp = 2;
    public int fengu_axe_skill_attack = 15;
    public int fengu_axe_skill_remove_cd = 100;
    /// <summary>
    /// Number of summons created by skill 5. Deskills 134 and 139 lower it and 140 raises it; at 0
    /// or below the loop creates none.
    /// </summary>
    [HideInInspector]public int shenji_magicstone_summon_num = 2;
    /// <summary>
    /// Cleared by deskills 2 and 83; debuff_enable below is cleared by deskill 5.
    /// </summary>
    public bool poison_enable = true;
    public bool debuff_enable = true;
    /// <summary>
    /// select_deskills holds the id of every deskill applied so far, in pick order. deskill_select
    /// appends each id after applying it, so an id picked twice appears twice; the skill code only
    /// asks whether an id is present.
    /// </summary>
    [Header("天赋树系统")]
    public List<int> select_deskills = new List<int>();
    //单例
    public static skill instance{get;set;}
    void Awake()
    {
        // Whichever skill component wakes last becomes the shared instance, but not that of a
        // scene's own player while one is carried over (that one is destroyed). All_instance_set
        // runs here so the other singletons exist before any Start reads them.
        if (GameObject.FindGameObjectsWithTag("Player_s").Length > 1) return;
        instance = this;
        gameobjects.my_create_function.all_instance_set();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Listeners are attached in Start, so both buttons must be assigned before the scene runs
        // or AddListener throws.
        sure_button.onClick.AddListener(sure_button_click);
        have_deskill_plane_button.onClick.AddListener(have_deskill_plane_display);
        arm_script = arm.instance;
        // The animator comes from the object tagged "Player", a different tag from the "Player_s"
        // that Awake counts.
        this_animator = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        player_id = player_s.instance.this_player.id;
        if (player_id == 2)
        {
            // Only player id 2 uses life power, so its bar is shown only then.
            life_power.SetActive(true);
        }

        // Life power starts at 100 rather than at wanhua_maxlifepower. UI_lifepower clamps it down
        // when the maximum is lower but never raises it; a maximum of 150 still starts at 100.
        wanhua_lifepower = 100;


        // setskill depends on player_id, so it must run after player_id is read above.
        setskill();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every rendered frame. For player 2 it re-decides the skill button's enabled state
        // each frame, on top of what skill_cd sets.
        UI_lifepower();
        // The dash reads the key here in Update, because GetKeyDown is true for only one rendered
        // frame and FixedUpdate could miss it. Like the dash button, the key waits for the cooldown.
        if (Input.GetKeyDown(KeyCode.Space) && player_s.instance.this_player.player_type == gameobjects.player_types.kui && kui_miss_timer == -1)
        {
            kui_miss_skill();
        }
    }

    /// <summary>
    /// All three counters advance once per physics step, so every duration and cooldown here is
    /// counted in fixed steps. At the default 0.02 s step, 50 steps make one second, which is the
    /// divisor used for the cooldown slider. use_skill and skill_cd touch separate counters, so
    /// their order does not change the results.
    /// </summary>
    private void FixedUpdate()
    {
        use_skill();
        kui_miss_cd_run();
        skill_cd();
    }

    /// <summary>
    /// Ends a running skill when its counter reaches the duration and undoes the temporary changes
    /// click_skill made for the same id and deskills. It then handles skill 1's periodic
    /// self-damage and advances the counter. The end check comes before the increment, so a
    /// duration of 500 lets the counter run from 0 to 499; the skill ends on the next step, 500
    /// steps after the click.
    /// </summary>
    public void use_skill() //使用技能
    {
        if (player_id == 1)
        {
            // Only player 1's animator has its skill_bool parameter driven, and it is rewritten
            // from the flag every step.
            this_animator.SetBool("skill_bool", skill_bool);
        }

        // The test is an exact match, so the skill ends only on the step at which the counter
        // equals this_skill.time.
        if (skill_time == this_skill.time)
        {
            skill_bool = false;
            skill_time = 0;
            switch (this_skill.id)
            {
                case 1:
                    // Reverses the multiplication in click_skill case 1 by dividing by the same
                    // field.
                    arm.instance.storage_attack /= fengu_skill_attack_zengyi;
                    if (select_deskills.Contains(18))
                    {
                        thisplayer_s.this_zengyi.movespeed -= fengu_skill_movespeed;
                        // Takes back the extra hp cost added at cast time for this deskill,
                        // returning fengu_skill_hp to its base value.
                        fengu_skill_hp--;
                    }
                    if (select_deskills.Contains(19))
                    {
                        arm.instance.this_zengyi.get_blood -= 0.2f;
                        fengu_skill_hp--;
                    }
                    break;
                case 5:
                    arm_script.this_zengyi.launcher_recovery_speed--;
                    break;
                case 6:
                    arm.instance.boomerang_blade_is_skill = false;
                    if (select_deskills.Contains(43))
                    {
                        player_s.instance.this_zengyi.movespeed -= 0.1f;
                    }
                    if (select_deskills.Contains(19))
                    {
                        arm.instance.this_zengyi.model_add -= 0.4f;
                    }
                    // The flag records whether case 6 actually paid kill power for the attack
                    // bonus, so the bonus is removed only when it was granted.
                    if (boomerang_blade_is_add_attack_about_skill_right5)
                    {
                        arm.instance.this_zengyi.attack -= 0.2f;
                        boomerang_blade_is_add_attack_about_skill_right5 = false;
                    }
                    if (select_deskills.Contains(49))
                    {
                        // Divides by the same 1.4 the cast multiplied by, which restores the
                        // original scale.
                        arm_script.this_arm_create_object.transform.localScale /= 1.4f;
                    }
                    break;
                case 7:
                    if (select_deskills.Contains(157))
                    {
                        player_s.instance.this_zengyi.movespeed -= 0.1f;
                    }
                    break;
            }
        }

        // Ticks on counter values 0, 50, 100 and so on while skill 1 runs. A duration of 500 gives
        // 10 ticks, the first on the step right after the click. On the ending step skill_bool has
        // just been cleared above, so no extra tick fires.
        if (skill_time % 50 == 0 && skill_bool && this_skill.id == 1)
        {
            // With deskill 12, damage is skipped while hp is below 30% of maxhp. For example, hp
            // 25 and maxhp 100 give 0.25, so that tick deals nothing.
            if (!(thisplayer_s.this_player.hp / thisplayer_s.this_player.maxhp < 0.3f &&
                  select_deskills.Contains(12)))
            {
                gameobjects.launcherclass.all_pain(thisplayer_s.gameObject, fengu_skill_hp,
                    gameobjects.elements.fire);
            }

            if (select_deskills.Contains(14))
            {
                // Deskill 14 heals 1 hp on every tick, whether or not the damage was skipped.
                thisplayer_s.this_player.hp += 1;
            }
        }

        if (skill_bool)
        {
            skill_time++;
        }
    }

    /// <summary>
    /// Counts the cooldown from the click, in parallel with the effect duration, and re-enables the
    /// button once the counter passes this_skill.cd.
    /// </summary>
    public void skill_cd() //技能cd
    {
        // The counter must exceed cd. With cd 1000 the reset happens on the step that finds the
        // counter at 1001, about cd steps after the click.
        if (skill_cd_time > this_skill.cd)
        {
            skill_cdbool = false;
            skill_cd_time = 0;
            skill_button.enabled = true;
            skill_slider.value = 0;
        }

        if (skill_cdbool)
        {
            skill_cd_time++;
            // The slider shows remaining time at 50 steps per unit. With cd 1000, after 100 steps
            // it reads (1000 - 100) / 50 = 18 against a maximum of 20.
            skill_slider.value = (this_skill.cd - skill_cd_time) / 50;
        }
    }

    /// <summary>
    /// Chooses the skill purely by player_id (1 to 7), giving each its id, cooldown and duration in
    /// fixed steps; an id outside that range leaves this_skill as it was. For example, id 6 gets a
    /// 250-step effect and a 1250-step cooldown.
    /// </summary>
    void setskill() //初始化技能cd和时间
    {
        if (player_id == 1)
        {
            this_skill.id = 1;
            this_skill.cd = 1000;
            this_skill.time = 500;
            this_skill.name = "焚身献祭";
        }
        else if (player_id == 2)
        {
            this_skill.id = 2;
            this_skill.cd = 1000;
            this_skill.time = 50;
            this_skill.name = "荆棘噬心";
        }
        else if (player_id == 3)
        {
            this_skill.id = 3;
            this_skill.cd = 1000;
            this_skill.time = 50;
            this_skill.name = "雨化千针";
        }
        else if (player_id == 4)
        {
            this_skill.id = 4;
            this_skill.cd = 500;
            this_skill.time = 5;
            this_skill.name = "凝血重劈";
        }
        else if (player_id == 5)
        {
            this_skill.id = 5;
            this_skill.cd = 1000;
            this_skill.time = 5;
            this_skill.name = "分裂灵石";
        }
        else if (player_id == 6)
        {
            this_skill.id = 6;
            this_skill.cd = 1250;
            this_skill.time = 250;
            this_skill.name = "双生旋刃";
        }
        else if (player_id == 7)
        {
            this_skill.id = 7;
            this_skill.cd = 450;
            this_skill.time = 38;
            this_skill.name = "一剑若河";
        }

        // The sprite and animator arrays are indexed by player_id directly. These ids leave index
        // 0 unused, and each array needs at least player_id + 1 entries.
        skill_image.sprite = skill_sprite_array[player_id];
        // Player 7 gets no animator controller; its button animator is switched off instead.
        if (player_id != 7)
        {
            skill_button.GetComponent<Animator>().runtimeAnimatorController = skillanimator_array[player_id];
        }
        else
        {
            skill_button.GetComponent<Animator>().enabled = false;
        }

        // The slider range is the cooldown at 50 steps per unit, matching the value formula in
        // skill_cd; cd 1000 gives a maximum of 20.
        skill_slider.maxValue = this_skill.cd / 50;
        skill_slider.value = 0;
    }

    /// <summary>
    /// Starts the skill: the effect timer and the cooldown both begin and the button is disabled
    /// before the per-skill effect runs. use_skill undoes the changes made here for ids 1, 5, 6 and
    /// 7 when the duration ends; ids 2, 3 and 4 act only once.
    /// </summary>
    public void click_skill() //使用技能
    {
        skill_bool = true;
        skill_cdbool = true;
        skill_button.enabled = false;
        switch (this_skill.id)
        {
            case 1:
                // Multiplies the stored attack for the duration; use_skill divides it back.
                arm.instance.storage_attack *= fengu_skill_attack_zengyi;
                if (select_deskills.Contains(18))
                {
                    thisplayer_s.this_zengyi.movespeed += fengu_skill_movespeed;
                    fengu_skill_hp++;
                }
                if (select_deskills.Contains(19))
                {
                    arm.instance.this_zengyi.get_blood += 0.2f;
                    fengu_skill_hp++;
                }
                break;
            case 2:
                // FindGameObjectsWithTag throws when the tag is not defined in the project, so the
                // call is wrapped. enemy_i becomes 1 only when the lookup itself succeeded.
                GameObject[] all_enemy_array = new GameObject[0];
                int enemy_i = 0;
                try
                {
                    all_enemy_array = GameObject.FindGameObjectsWithTag("Enemy");
                    enemy_i++;
                }
                catch
                {
                    Debug.Log("没有敌人");
                }

                // Needs both a successful lookup and at least one enemy. With no enemies, the
                // skill still costs life power below.
                if (enemy_i == 1 && all_enemy_array.Length > 0)
                {
                    // With deskill 75 a single random enemy is hit and no hp is returned. The same
                    // index is reused for the effect and the buffs, so they all land on that one
                    // enemy.
                    if (select_deskills.Contains(75))
                    {
                        int random_index = UnityEngine.Random.Range(0, all_enemy_array.Length);
                        gameobjects.launcherclass.all_pain(all_enemy_array[random_index], wanhua_skill_attack, gameobjects.elements.wood);
                        Instantiate(wanhua_jingjikillheart_effect, all_enemy_array[random_index].transform.position,
                            Quaternion.identity).GetComponent<skill_object>().id = 2;
                        if (select_deskills.Contains(103))
                        {
                            // The buff list lives on the enemy component, found on the tagged
                            // object or up its parents.
                            gameobjects.buff.add_buff(all_enemy_array[random_index].GetComponentInParent<enemy>().this_enemy.buff_list, gameobjects.buff_type.slow, gameobjects.launcher_form.player);
                        }

                        if (select_deskills.Contains(78))
                        {
                            // add_buff is called twice with the poison type for deskill 78.
                            gameobjects.buff.add_buff(all_enemy_array[random_index].GetComponentInParent<enemy>().this_enemy.buff_list, gameobjects.buff_type.poison, gameobjects.launcher_form.player);
                            gameobjects.buff.add_buff(all_enemy_array[random_index].GetComponentInParent<enemy>().this_enemy.buff_list, gameobjects.buff_type.poison, gameobjects.launcher_form.player);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < all_enemy_array.Length; i++)
                        {
                            // Without deskill 75, every enemy is hit.
                            gameobjects.launcherclass.all_pain(all_enemy_array[i], wanhua_skill_attack, gameobjects.elements.wood);
                            // Each hit returns wanhua_skill_attack * wanhua_skill_getblood hp.
                            // With 10 and 0.2 that is 2 per enemy, so three enemies give 6.
                            player_s.instance.this_player.hp += wanhua_skill_attack * wanhua_skill_getblood;
                            Instantiate(wanhua_jingjikillheart_effect, all_enemy_array[i].transform.position,
                                Quaternion.identity).GetComponent<skill_object>().id = 2;

                            if (select_deskills.Contains(73))
                            {
                                gameobjects.buff.add_buff(all_enemy_array[i].GetComponentInParent<enemy>().this_enemy.buff_list, gameobjects.buff_type.slow, gameobjects.launcher_form.player);
                            }

                            if (select_deskills.Contains(78))
                            {
                                gameobjects.buff.add_buff(all_enemy_array[i].GetComponentInParent<enemy>().this_enemy.buff_list, gameobjects.buff_type.poison, gameobjects.launcher_form.player);
                                gameobjects.buff.add_buff(all_enemy_array[i].GetComponentInParent<enemy>().this_enemy.buff_list, gameobjects.buff_type.poison, gameobjects.launcher_form.player);
                            }

                        }
                    }


                }

                // Life power is spent whether or not any enemy was found.
                wanhua_lifepower -= wanhua_skillremovelifepower;

                break;
            case 3:
                if (select_deskills.Contains(107))
                {
                    player_s.instance.this_player.gang_air += 10;
                }
                // Six projectiles form a full ring, 60 degrees apart. Each travels along (1, 0)
                // rotated by i * 60, while its sprite is turned by i * 60 + 65.
                for (int i = 0; i < 6; i++)
                {
                    GameObject launcher_object = Instantiate(shenji_attackgameobject,
                        player_s.instance.this_player.creature_gameobject.transform.position, Quaternion.identity);
                    launcher launchers = launcher_object.GetComponent<launcher>();
                    launcher_object.transform.eulerAngles = new Vector3(0, 0, i * 60 + 65);
                    launchers.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1, 0), i * 60);
                    launchers.this_launcher.attacker = this.gameObject;
                    // Attack is the weapon's base scaled by its bonus and by the skill multiplier.
                    // Base 10, bonus 0.2 and multiplier 0.8 give (10 + 2) * 0.8 = 9.6.
                    launchers.this_launcher.attack = (arm_script.this_armobject.attack + arm_script.this_zengyi.attack * arm_script.this_armobject.attack) * shenji_skill_attack_multiple;
                    launchers.this_launcher.speed = 20;
                    launchers.this_launcher.id = 3;
                    launchers.this_launcher.duringtime = 2;
                    launchers.this_launcher.launcherform= gameobjects.launcher_form.player;
                    launchers.this_launcher.launcher_way= gameobjects.launcher_ways.skill;
                    launchers.this_launcher.is_derivative = true;
                    launcher_object.GetComponent<SpriteRenderer>().material =
                        player_s.instance.this_player.creature_gameobject.GetComponent<SpriteRenderer>().material;

                    if (select_deskills.Contains(104))
                    {
                        launchers.this_launcher.palsy = true;
                    }

                    // Deskill 103 takes precedence, then 108, then physical, so holding both 103
                    // and 108 gives ice.
                    if (select_deskills.Contains(103))
                    {
                        launchers.this_launcher.element = gameobjects.elements.ice;
                    }
                    else if (select_deskills.Contains(108))
                    {
                        launchers.this_launcher.element = gameobjects.elements.fire;
                    }
                    else
                    {
                        launchers.this_launcher.element = gameobjects.elements.physical;
                    }
                }

                break;
            case 4:
            {
                // The early return skips the axe, but the flags and the disabled button set above
                // remain, so the duration and cooldown still run.
                if (player_s.instance.near_enemy == null)
                {
                    return;
                }

                // The axe spawns at this object but is aimed from the object named "player"; both
                // positions feed the angle.
                GameObject axe_skill = Instantiate(fengu_axe_skillobject, this.transform.position, Quaternion.identity);
                axe_skill.GetComponent<skill_object>().id = 4;
                axe_skill.GetComponent<skill_object>().fengu_skill_zhanfu_speed = 30;
                //看向最近的敌人
                Vector2 direction_near =
                    player_s.instance.near_enemy.transform.position - GameObject.Find("player").transform.position;
                // Vector2.Angle returns 0 to 180, so the sign is restored from y. A direction of
                // (1, -1) gives 45, which becomes -45.
                float angle = Vector2.Angle(direction_near, Vector2.right);
                if (direction_near.y < 0)
                {
                    angle = -angle;
                }

                axe_skill.transform.eulerAngles = new Vector3(0, 0, angle);
                // The axe costs the caster fengu_axe_skill_remove_hp physical damage: 2 by default
                // and 4 after deskill 32.
                gameobjects.launcherclass.all_pain(this.gameObject, fengu_axe_skill_remove_hp,
                    gameobjects.elements.physical);

                break;
            }
            case 5:
                // Raised by one for the duration and lowered by one in use_skill case 5.
                arm_script.this_zengyi.launcher_recovery_speed++;
                // Each summon is parented to this object, numbered from 1 by create_index, and
                // given the player's summon bonus object.
                for (int i = 0; i < shenji_magicstone_summon_num; i++)
                {
                    var summon_object1 = Instantiate(summon_object, this.gameObject.transform.position,
                        UnityEngine.Quaternion.identity, transform);
                    summon_object1.GetComponent<summon>().id = 1;
                    summon_object1.GetComponent<summon>().this_summon_zengyi =
                        player_s.instance.player_summonzengyi;
                    summon_object1.GetComponent<summon>().create_index = i + 1;
                }

                break;
            case 6:
                arm.instance.boomerang_blade_is_skill = true;
                if (select_deskills.Contains(43))
                {
                    player_s.instance.this_zengyi.movespeed += 0.1f;
                }
                if (select_deskills.Contains(19))
                {
                    arm.instance.this_zengyi.model_add += 0.4f;
                }
                // Deskill 50 takes 10 kill power only when at least 10 is available. The flag then
                // lets use_skill remove the +0.2 attack only in that case.
                if (select_deskills.Contains(50) && player_s.instance.kill_power>=10)
                {
                    player_s.instance.kill_power -= 10;
                    arm.instance.this_zengyi.attack += 0.2f;
                    boomerang_blade_is_add_attack_about_skill_right5 = true;
                }
                if (select_deskills.Contains(49))
                {
                    arm_script.this_arm_create_object.transform.localScale *= 1.4f;
                }
                break;
            case 7:
                
                arm.instance.can_add_combo = false;
                player_s.instance.this_player.creature_gameobject.GetComponent<Animator>().SetTrigger("skill");
                // The skill sound plays through the AudioSource on the object named "arm",
                // replacing that source's clip.
                GameObject.Find("arm").GetComponent<AudioSource>().clip = arm.instance.fastsword_ex_clip;
                GameObject.Find("arm").GetComponent<AudioSource>().Play();
                if (select_deskills.Contains(157))
                {
                    player_s.instance.this_zengyi.movespeed += 0.1f;
                }
                if (select_deskills.Contains(160))
                {
                    // Deskill 160 places two bombs 2 and 3 units to the right in world space and
                    // destroys each after 0.45 s.
                    GameObject baoyan_attack_bomb = Instantiate(arm_script.baoyan_attack_bomb_perfab, transform.position+new Vector3(2,0,0), Quaternion.identity);
                    baoyan_attack_bomb.GetComponent<water>().this_special_map_tag =
                        gameobjects.special_map_tag.baoyan_attack_bomb;
                    Destroy(baoyan_attack_bomb,0.45f);
                    GameObject baoyan_attack_bomb1 = Instantiate(arm_script.baoyan_attack_bomb_perfab, transform.position+new Vector3(3,0,0), Quaternion.identity);
                    baoyan_attack_bomb1.GetComponent<water>().this_special_map_tag =
                        gameobjects.special_map_tag.baoyan_attack_bomb;
                    Destroy(baoyan_attack_bomb1,0.45f);
                }
                break;
        }
    }

    /// <summary>
    /// For player 2 only, keeps life power within its maximum, or full while
    /// wanhua_enough_lifepower is set. It enables the skill button only when life power exceeds the
    /// cost and no cooldown is counting, and mirrors the value on the bar and the text.
    /// </summary>
    private void UI_lifepower()
    {
        if (player_id == 2)
        {
            if (wanhua_enough_lifepower)
            {
                wanhua_lifepower = wanhua_maxlifepower;
            }

            if (wanhua_lifepower > wanhua_maxlifepower)
            {
                wanhua_lifepower = wanhua_maxlifepower;
            }

            // The test is strictly greater: with 30 life power and a cost of 30 the button stays
            // off. Deskill 76 lowers the cost to 20.
            if (wanhua_lifepower > wanhua_skillremovelifepower && skill_cd_time == 0)
            {
                skill_button.enabled = true;
            }
            else
            {
                skill_button.enabled = false;
            }

            life_power.GetComponent<UnityEngine.UI.Slider>().maxValue = wanhua_maxlifepower;
            life_power.GetComponent<UnityEngine.UI.Slider>().value = wanhua_lifepower;
            life_power_num.text = wanhua_lifepower + "/" + wanhua_maxlifepower;
        }
    }

    [Header("葵闪避")]
    public Sprite kui_miss_sprite;
    public GameObject kui_miss_button;
    public GameObject no_point_prop_background;
    public AudioClip kui_miss_clip;

    /// <summary>
    /// Starts the dash: the player becomes invincible and cannot steer, and the animator freezes.
    /// The timer is set to 0 so kui_miss_cd_run starts the cooldown, and the coroutine holds the
    /// speed and leaves phantoms.
    /// </summary>
    public void kui_miss_skill()
    {
        player_s.instance.this_player.invincible = true;
        player_s.instance.this_player.can_move = false;
        player_s.instance.this_animator.speed = 0;
        kui_miss_timer = 0;
        GameObject.Find("arm").GetComponent<AudioSource>().clip = kui_miss_clip;
        GameObject.Find("arm").GetComponent<AudioSource>().Play();
        //改变贴图
        player_s.instance.this_player.creature_gameobject.GetComponent<SpriteRenderer>().sprite = kui_miss_sprite;
        kui_miss_direction = player_s.instance.this_rigidbody.velocity;
        // When the player stands still, the dash uses the sprite's x scale as the facing, so a
        // scale of -1 dashes left.
        if (kui_miss_direction == Vector2.zero)
        {
            kui_miss_direction = new Vector2(player_s.instance.this_player.creature_gameobject.transform.localScale.x,
                0);
        }

        // Normalizing keeps the dash at 20 units per second whatever the previous speed; a
        // velocity of (3, 4) becomes (0.6, 0.8).
        kui_miss_direction.Normalize();
        player_s.instance.this_rigidbody.velocity = kui_miss_direction * 20;
        StartCoroutine(kui_miss_phantom());
    }

    //葵闪避走的时候会留下残影
    IEnumerator kui_miss_phantom()
    {
        // Ten waits of 0.02 s make the dash last about 0.2 s and leave ten phantoms.
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.02f);
            // Velocity is re-applied on each pass, so any change made to it in between lasts only
            // until the next pass.
            player_s.instance.this_rigidbody.velocity = kui_miss_direction * 20;
            object_pool.use_phantom_object(kui_miss_sprite, this.transform.position, 0.3f,
                (int)player_s.instance.this_player.creature_gameobject.transform.localScale.x,0,1);
        }

        // Control, animation speed and vulnerability return only after the last phantom.
        player_s.instance.this_player.can_move = true;
        player_s.instance.this_animator.speed = 1;
        player_s.instance.this_player.invincible = false;
    }

    //规定葵闪避的cd
    void kui_miss_cd_run()
    {
        // At 0 the slider is shown and the dash button locked, then the timer moves to 1 so this
        // branch runs once per dash.
        if (kui_miss_timer == 0)
        {
            kui_miss_slider_cd_slider.gameObject.SetActive(true);
            kui_miss_button.GetComponent<Button>().interactable = false;
            kui_miss_timer++;
        }
        else if (kui_miss_timer == -1)
        {
            kui_miss_slider_cd_slider.gameObject.SetActive(false);
            kui_miss_button.GetComponent<Button>().interactable = true;
        }
        else
        {
            kui_miss_timer++;
            // The slider falls from 1 to 0 over 200 steps; at timer 100 it reads 0.5. After the
            // timer passes 200 it returns to -1, and the next step hides the slider and re-enables
            // the button.
            kui_miss_slider_cd_slider.value = 1 - (kui_miss_timer) / 200f;
            if (kui_miss_timer > 200)
            {
                kui_miss_timer = -1;
            }
        }
    }

    public Slider kui_miss_slider_cd_slider;
    Vector2 kui_miss_direction;
    public Sprite[] fengu_arm_sprites;
    public Sprite[] fengu_player_sprites;
    public Sprite[] fengu_skill_sprites;
    public Sprite[] wanhua_arm_sprites;
    public Sprite[] wanhua_player_sprites;
    public Sprite[] wanhua_skill_sprites;
    public Sprite[] shenji_arm_sprites;
    public Sprite[] shenji_player_sprites;
    public Sprite[] shenji_skill_sprites;
    /// <summary>
    /// Factor applied to the arm's storage_attack while skill 1 runs; deskill 16 adds 0.1.
    /// </summary>
    public float fengu_skill_attack_zengyi;
    /// <summary>
    /// Life power for player 2, spent by skill 2 and clamped every frame by UI_lifepower.
    /// </summary>
    public int wanhua_lifepower;
    /// <summary>
    /// While true, UI_lifepower refills life power to the maximum every frame.
    /// </summary>
    public bool wanhua_enough_lifepower;
    public bool boomerang_blade_is_add_attack_about_skill_right5;
    /// <summary>
    /// Player reference used alongside player_s.instance; deskill_select and use_skill write to
    /// both.
    /// </summary>
    public player_s thisplayer_s;
    public bool poison_getblood;
    [Header("天赋树文本处理")]
    public TextAsset all_deskill_name;
    public TextAsset all_deskill_info;
    public TextAsset all_deskill_type;
    /// <summary>
    /// Element 0 is the shared deskill pool, and the element at a player id is that player's own
    /// pool. Each line holds a JSON int array.
    /// </summary>
    public TextAsset[] player_deskill_pool;

    private void get_deskill_info_name_by_id(int id, out string name, out string info)
    {
        string all_deskill_name_str = all_deskill_name.text;
        string all_deskill_info_str = all_deskill_info.text;
        string[] all_deskill_name_array= all_deskill_name_str.Split('\n');
        string[] all_deskill_info_array = all_deskill_info_str.Split('\n');
        name = all_deskill_name_array[id];
        info = all_deskill_info_array[id];
    }

    /// <summary>
    /// Builds up to four candidate ids for the current now_guanqia and deskill type: the player's
    /// own ids come first, then random picks from the shared pool.
    /// </summary>
    private int[] get_can_select_deskill_id(int id,int type)
    {
        string all_deskill1_str = player_deskill_pool[0].text;
        string[] all_deskill1_array = all_deskill1_str.Split('\n');
        string all_deskill_str = player_deskill_pool[id].text;
        string[] all_deskill_array = all_deskill_str.Split('\n');
        string always_id_str = all_deskill1_array[player_s.instance.now_guanqia+(type-1)*5-1];
        string now_id_str = all_deskill_array[player_s.instance.now_guanqia+(type-1)*5-1];
        List<int>always_id = JsonConvert.DeserializeObject<List<int>>(always_id_str);
        List<int>now_id = JsonConvert.DeserializeObject<List<int>>(now_id_str);
        int length = 0;
        // Capped at four. Own ids [31, 33] and shared ids [1, 5, 6, 8] give a length of 4.
        if (always_id.Count + now_id.Count < 4)
        {
            length = always_id.Count + now_id.Count;
        }
        else
        {
            length = 4;
        }

        int[] return_array = new int[length];
        length = 0;
        foreach (var item1 in now_id)
        {
            return_array[length] = item1;
            length++;
        }

        // Slots left after the player's own ids are placed; in that example 2, filled from the
        // shared list.
        int shared_count = return_array.Length-length;
        for (int i = 0; i < shared_count; i++)
        {
            int index = UnityEngine.Random.Range(0, always_id.Count);
            return_array[length+i] = always_id[index];
            // Removing each picked id keeps the shared picks distinct.
            always_id.RemoveAt(index);
        }
        return return_array;
    }
    
    //天赋树代码
    [Header("选择天赋树UI")]
    public GameObject select_deskill_plane;
    public GameObject can_select_skill_plane;
    public Text select_deskill_plane_info;
    public Text select_deskill_plane_title;
    public Button sure_button;
    /// <summary>
    /// Which of the three rounds is under way: 0 for the first (type 1), then 1 and 2.
    /// sure_button_click advances it.
    /// </summary>
    int select_deskill_process;
    /// <summary>
    /// Id currently highlighted on the picker; 0 means none.
    /// </summary>
    int now_select_deskill_id;
    //选择天赋
    public void select_deskill_plane_display()
    {
        // Opens the first of the three rounds, so the selection and the progress both start from
        // zero.
        now_select_deskill_id = 0;
        select_deskill_process = 0;
        select_deskill_plane_title.text = "技能天赋选择";
        //创建随机的技能天赋
        int[] random_id = get_can_select_deskill_id(player_s.instance.this_player.id,1);
        string name = "";
        string info = "";
        //删除所有天赋预制体
        foreach (Transform child in can_select_skill_plane.transform)
        {
            // Destroy takes effect at the end of the frame, so the old buttons vanish then while
            // the new ones are added now.
            Destroy(child.gameObject);
        }
        //生成天赋预制体
        int i = 0;
        // The sprite index is the button's position, so each per-type sprite array needs as many
        // entries as there are candidates, up to four. The kui type uses the shenji sprites.
        foreach (var item in random_id)
        {
            int item1 = item;
            GameObject select_button = Instantiate(ordinary_button_no_text, can_select_skill_plane.transform);
            if (player_s.instance.this_player.player_type == gameobjects.player_types.fengu)
            {
                select_button.GetComponent<Button>().image.sprite = fengu_skill_sprites[i];
            }
            else if (player_s.instance.this_player.player_type == gameobjects.player_types.wanhua)
            {
                select_button.GetComponent<Button>().image.sprite = wanhua_skill_sprites[i];
            }
            else if (player_s.instance.this_player.player_type == gameobjects.player_types.shenji ||
                     player_s.instance.this_player.player_type == gameobjects.player_types.kui)
            {
                select_button.GetComponent<Button>().image.sprite = shenji_skill_sprites[i];
            }

            // item1 is captured per button, so each click shows and stores its own id. name and
            // info are out variables shared by every listener.
            select_button.GetComponent<Button>().onClick.AddListener(() =>
            {
                get_deskill_info_name_by_id(item1,out name,out info);
                select_deskill_plane_info.text = name+"    "+info;
                now_select_deskill_id=item1;
            });
            i++;
        }
        select_deskill_plane.SetActive(true);

    }

    /// <summary>
    /// Applies the highlighted deskill and moves through three rounds. Types 1, 2 and 3 use the
    /// skill, player and arm sprite arrays in turn; after the third pick the panel closes and
    /// progress returns to 0.
    /// </summary>
    void sure_button_click()
    {
        // 0 means no button was clicked in this round, so the round does not advance.
        if (now_select_deskill_id == 0)
        {
            global_tips_display("请选择一个天赋",1,1,1);
        }
        else
        {
            deskill_select(now_select_deskill_id);
            select_deskill_process++;
            switch (select_deskill_process)
            {
                case 1:
                {
                    select_deskill_plane.SetActive(false);
                    now_select_deskill_id = 0;
                    // Second round: type 2 candidates shown with the player sprite arrays.
                    select_deskill_plane_title.text = "人偶天赋选择";
                    //创建随机的技能天赋
                    int[] random_id = get_can_select_deskill_id(player_s.instance.this_player.id,2);
                    string name = "";
                    string info = "";
                    //删除所有天赋预制体
                    foreach (Transform child in can_select_skill_plane.transform)
                    {
                        Destroy(child.gameObject);
                    }

                    //生成天赋预制体
                    int i = 0;
                    foreach (var item in random_id)
                    {
                        int item1 = item;
                        GameObject select_button = Instantiate(ordinary_button_no_text, can_select_skill_plane.transform);
                        if (player_s.instance.this_player.player_type == gameobjects.player_types.fengu)
                        {
                            select_button.GetComponent<Button>().image.sprite = fengu_player_sprites[i];
                        }
                        else if (player_s.instance.this_player.player_type == gameobjects.player_types.wanhua)
                        {
                            select_button.GetComponent<Button>().image.sprite = wanhua_player_sprites[i];
                        }
                        else if (player_s.instance.this_player.player_type == gameobjects.player_types.shenji ||
                                 player_s.instance.this_player.player_type == gameobjects.player_types.kui)
                        {
                            select_button.GetComponent<Button>().image.sprite = shenji_player_sprites[i];
                        }

                        select_button.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            get_deskill_info_name_by_id(item1, out name, out info);
                            select_deskill_plane_info.text = name + "    " + info;
                            now_select_deskill_id = item1;
                        });
                        i++;
                    }

                    select_deskill_plane.SetActive(true);
                    break;
                }

                case 2:
                {
                    select_deskill_plane.SetActive(false);
                    now_select_deskill_id = 0;
                    // Third round: type 3 candidates shown with the arm sprite arrays.
                    select_deskill_plane_title.text = "武器天赋选择";
                    //创建随机的技能天赋
                    int[] random_id = get_can_select_deskill_id(player_s.instance.this_player.id,3);
                    string name = "";
                    string info = "";
                    //删除所有天赋预制体
                    foreach (Transform child in can_select_skill_plane.transform)
                    {
                        Destroy(child.gameObject);
                    }

                    //生成天赋预制体
                    int i = 0;
                    foreach (var item in random_id)
                    {
                        int item1 = item;
                        GameObject select_button = Instantiate(ordinary_button_no_text, can_select_skill_plane.transform);
                        if (player_s.instance.this_player.player_type == gameobjects.player_types.fengu)
                        {
                            select_button.GetComponent<Button>().image.sprite = fengu_arm_sprites[i];
                        }
                        else if (player_s.instance.this_player.player_type == gameobjects.player_types.wanhua)
                        {
                            select_button.GetComponent<Button>().image.sprite = wanhua_arm_sprites[i];
                        }
                        else if (player_s.instance.this_player.player_type == gameobjects.player_types.shenji ||
                                 player_s.instance.this_player.player_type == gameobjects.player_types.kui)
                        {
                            select_button.GetComponent<Button>().image.sprite = shenji_arm_sprites[i];
                        }

                        select_button.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            get_deskill_info_name_by_id(item1, out name, out info);
                            select_deskill_plane_info.text = name + "    " + info;
                            now_select_deskill_id = item1;
                        });
                        i++;
                    }

                    select_deskill_plane.SetActive(true);
                    break;
                }

                case 3:
                {
                    select_deskill_plane.SetActive(false);
                    select_deskill_process = 0;
                    break;
                }
            }
        }
    }
    //显示持有天赋面板
    [Header("持有天赋树UI")]
    public GameObject have_deskill_plane;
    public GameObject have_player_deskill_plane;
    public GameObject have_skill_deskill_plane;
    public GameObject have_arm_deskill_plane;
    public Text have_deskill_plane_info;
    public GameObject ordinary_button_no_text;
    public Button have_deskill_plane_button;
    /// <summary>
    /// Toggles the owned-deskill panel. When the panel opens, it rebuilds three rows of buttons
    /// from select_deskills.
    /// </summary>
    private void have_deskill_plane_display()
    {
        have_deskill_plane.SetActive(!have_deskill_plane.activeSelf);
        if (have_deskill_plane.activeSelf)
        {
            //删除所有天赋预制体
            foreach (Transform child in have_player_deskill_plane.transform)
            {
                Destroy(child.gameObject);
            }
            foreach (Transform child in have_skill_deskill_plane.transform)
            {
                Destroy(child.gameObject);
            }
            foreach (Transform child in have_arm_deskill_plane.transform)
            {
                Destroy(child.gameObject);
            }
            List<int>have_player_deskills = new List<int>();
            List<int>have_arm_deskills = new List<int>();
            List<int>have_skill_deskills = new List<int>();
            string[] type_lines = all_deskill_type.text.Split('\n');
            have_skill_deskills = JsonConvert.DeserializeObject<List<int>>(type_lines[0]);
            have_player_deskills = JsonConvert.DeserializeObject<List<int>>(type_lines[1]);
            have_arm_deskills = JsonConvert.DeserializeObject<List<int>>(type_lines[2]);
            //生成所有技能天赋使用过的图标
            int skill_i = 0;
            int player_i = 0;
            int arm_i = 0;
            // Each row keeps its own counter for the sprite index, so buttons appear in pick
            // order. An id listed in more than one row gets a button in each.
            foreach (var item in select_deskills)
            {
                if (have_skill_deskills.Contains(item))
                {
                    GameObject select_button =
                        Instantiate(ordinary_button_no_text, have_skill_deskill_plane.transform);
                    int item1 = item;
                    select_button.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        string name = "";
                        string info = "";
                        get_deskill_info_name_by_id(item1, out name, out info);
                        have_deskill_plane_info.text = name + "    " + info;
                    });
                    if (player_s.instance.this_player.player_type == gameobjects.player_types.fengu)
                    {
                        select_button.GetComponent<Button>().image.sprite = fengu_skill_sprites[skill_i];
                    }
                    else if (player_s.instance.this_player.player_type == gameobjects.player_types.wanhua)
                    {
                        select_button.GetComponent<Button>().image.sprite = wanhua_skill_sprites[skill_i];
                    }
                    else if (player_s.instance.this_player.player_type == gameobjects.player_types.shenji ||
                             player_s.instance.this_player.player_type == gameobjects.player_types.kui)
                    {
                        select_button.GetComponent<Button>().image.sprite = shenji_skill_sprites[skill_i];
                    }

                    skill_i++;
                }

                if (have_player_deskills.Contains(item))
                {
                    GameObject select_button =
                        Instantiate(ordinary_button_no_text, have_player_deskill_plane.transform);
                    int item1 = item;
                    select_button.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        string name = "";
                        string info = "";
                        get_deskill_info_name_by_id(item1, out name, out info);
                        have_deskill_plane_info.text = name + "    " + info;
                    });
                    if (player_s.instance.this_player.player_type == gameobjects.player_types.fengu)
                    {
                        select_button.GetComponent<Button>().image.sprite = fengu_player_sprites[player_i];
                    }
                    else if (player_s.instance.this_player.player_type == gameobjects.player_types.wanhua)
                    {
                        select_button.GetComponent<Button>().image.sprite = wanhua_player_sprites[player_i];
                    }
                    else if (player_s.instance.this_player.player_type == gameobjects.player_types.shenji ||
                             player_s.instance.this_player.player_type == gameobjects.player_types.kui)
                    {
                        select_button.GetComponent<Button>().image.sprite = shenji_player_sprites[player_i];
                    }

                    player_i++;
                }

                if (have_arm_deskills.Contains(item))
                {
                    GameObject select_button =
                        Instantiate(ordinary_button_no_text, have_arm_deskill_plane.transform);
                    int item1 = item;
                    select_button.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        string name = "";
                        string info = "";
                        get_deskill_info_name_by_id(item1, out name, out info);
                        have_deskill_plane_info.text = name + "    " + info;
                    });
                    if (player_s.instance.this_player.player_type == gameobjects.player_types.fengu)
                    {
                        select_button.GetComponent<Button>().image.sprite = fengu_arm_sprites[arm_i];
                    }
                    else if (player_s.instance.this_player.player_type == gameobjects.player_types.wanhua)
                    {
                        select_button.GetComponent<Button>().image.sprite = wanhua_arm_sprites[arm_i];
                    }
                    else if (player_s.instance.this_player.player_type == gameobjects.player_types.shenji ||
                             player_s.instance.this_player.player_type == gameobjects.player_types.kui)
                    {
                        select_button.GetComponent<Button>().image.sprite = shenji_arm_sprites[arm_i];
                    }

                    arm_i++;
                }
            }
            
        }
    }
    //每次玩家点击确定之后，就执行一次函数
    private void deskill_select(int id)
    {
        // Applies a deskill's one-time effect. Ids with no case change nothing here but are still
        // recorded; ids 12, 14, 18 and 19 take effect only through that record, in the skill code.
        // Picking the same id twice runs its case twice.
        switch (id)
        {
            case 1:
                // Raising hp together with maxhp keeps the gap between them unchanged.
                thisplayer_s.this_player.maxhp += 20;
                thisplayer_s.this_player.hp += 20;
                break;
            case 2:
                poison_enable = false;
                break;
            case 3:
                thisplayer_s.fengu_player_left3 = true;
                break;
            case 5:
                debuff_enable = false;
                break;
            case 6:
                thisplayer_s.this_zengyi.movespeed+=0.1f;
                break;
            case 7:
                thisplayer_s.fengu_player_right2 = true;
                break;
            case 8:
                thisplayer_s.this_zengyi.maxhp += 0.2f;
                break;
            case 9:
                poison_getblood = true;
                break;
            case 10:
                thisplayer_s.this_zengyi.maxhp += 0.5f;
                player_s.instance.this_player.creature_gameobject.transform.localScale*=1.5f;
                break;
            case 11:
                // Cooldown cuts add up. Skill 1's 1000 minus deskills 11 and 41 gives 650.
                this_skill.cd -= 250;
                break;
            case 13:
                // Gives a shorter duration and one less damage per tick: 500 - 150 = 350 steps,
                // and 150 with deskill 17 as well.
                fengu_skill_hp -= 1;
                this_skill.time -= 150;
                break;
            case 15:
                // Sets the cooldown equal to the current duration. Both count from the click, so
                // the button returns about when the effect ends.
                this_skill.cd = this_skill.time;
                break;
            case 16:
                // Raises the factor that click_skill and use_skill case 1 multiply and divide by.
                fengu_skill_attack_zengyi += 0.1f;
                break;
            case 17:
                this_skill.time -= 200;
                break;
            case 20:
                // Removes the base per-tick damage; deskills 18 and 19 still add theirs during a
                // cast.
                fengu_skill_hp = 0;
                break;
            case 21:
                arm_script.storage_attack += 0.3f;
                break;
            case 30:
                arm_script.fengu_player_right5 = true;
                break;
            case 32:
                fengu_axe_skill_remove_hp += 2;
                fengu_axe_skill_attack += 4;
                break;
            case 36:
                fengu_axe_skill_attack += 2;
                break;
            case 39:
                fengu_axe_skill_remove_cd += 50;
                break;
            case 41:
                this_skill.cd -= 100;
                break;
            case 42:
                this_skill.time += 100;
                break;
            case 51:
                thisplayer_s.this_zengyi.movespeed += 0.05f;
                break;
            case 52:
            {
                for (int i = 0; i < arm_script.gameObject.transform.childCount; i++)
                {
                    if (arm_script.gameObject.transform.GetChild(i).CompareTag("player_near_arm"))
                    {
                        // Only children tagged "player_near_arm" grow, by 1.2 in x and y, with z
                        // unchanged.
                        arm_script.gameObject.transform.GetChild(i).localScale = new Vector3(
                           arm_script.gameObject.transform.GetChild(i).localScale.x* 1.2f, 
                            arm_script.gameObject.transform.GetChild(i).localScale.y* 1.2f,
                            arm_script.gameObject.transform.GetChild(i).transform.localScale.z);
                    }
                }
                break;
            }

            case 53:
                arm_script.this_zengyi.attack += 0.2f;
                break;
            case 56:
                arm_script.this_zengyi.attackspeed += 0.1f;
                break;
            case 57:
                arm_script.this_zengyi.repel += 0.2f;
                break;
            case 58:
                player_s.instance.this_player.kill_recovery += 4;
                break;
            case 61:
                arm_script.this_zengyi.attack += 0.1f;
                break;
            case 62:
                arm_script.this_zengyi.ballspeed += 0.2f;
                break;
            case 63:
                arm_script.this_zengyi.through_num += 1;
                break;
            case 65:
                arm_script.this_zengyi.attack+=0.8f;
                break;
            case 68:
                arm_script.this_zengyi.duringtime_default += 1;
                break;
            case 71:
                this_skill.cd -= 150;
                break;
            case 72:
                wanhua_skill_getblood += 0.1f;
                break;
            case 74:
                // Turns lifesteal into flat attack at 1 attack per 0.05 getblood. Example: 0.2 →
                // getblood_percent 20 → +4 attack, and lifesteal drops to 0.
                float getblood_percent = 100 * wanhua_skill_getblood;
                wanhua_skill_attack += (int)(getblood_percent / 5);
                wanhua_skill_getblood = 0;
                break;
            case 75:
                // Order matters with deskill 77: 10 + 5 doubled is 30, while 10 doubled plus 5 is
                // 25.
                wanhua_skill_attack *= 2;
                break;
            case 76:
                wanhua_skillremovelifepower -= 10;
                break;
            case 77:
                wanhua_skill_attack += 5;
                break;
            case 79:
                this_skill.cd -= 500;
                break;
            case 80:
                wanhua_skill_getblood += 0.3f;
                break;
            case 82:
                gameobjects.shield.change_shield(player_s.instance.this_player.shield_list, -0.2f, gameobjects.elements.fire);
                break;
            case 83:
                poison_enable = false;
                break;
            case 84:
                thisplayer_s.this_player.recovery += 0.2f;
                break;
            case 86:
                thisplayer_s.this_player.recovery += 0.1f;
                break;
            case 88:
                thisplayer_s.this_player.movespeed+=10;
                break;
            case 90:
                thisplayer_s.this_player.recovery += 0.6f;
                break;
            case 91:
                arm_script.wanhua_arm_left1 = true;
                break;
            case 92:
                arm_script.this_zengyi.attackspeed += 0.2f;
                break;
            case 94:
                // The weapon type is checked once, when the deskill is picked.
                if (arm_script.this_armobject.small_arm_type ==
                    gameobjects.small_arm_types.cane)
                {
                    arm_script.this_zengyi.get_blood += 0.1f;
                }
                break;
            case 96:
                arm_script.wanhua_arm_right1 = true;
                break;
            case 100:
                if (arm_script.this_armobject.small_arm_type ==
                    gameobjects.small_arm_types.cane)
                {
                    arm_script.this_zengyi.get_blood += 0.2f;
                }
                break;
            case 101:
                this_skill.cd -= 100;
                break;
            case 105:
                // Adds whole units to the multiplier, which defaults to 0.8, so deskill 105 makes
                // it 2.8.
                shenji_skill_attack_multiple += 2;
                break;
            case 106:
                shenji_skill_attack_multiple += 1;
                break;
            case 109:
                shenji_skill_attack_multiple += 3;
                break;
            case 110:
                this_skill.cd -= 500;
                break;
            case 112:
                player_s.instance.this_player.movespeed += 5;
                break;
            case 113:
                player_s.instance.this_player.gang_air_recovery += 0.5f;
                break;
            case 114:
                player_s.instance.this_player.max_gang_air += 20;
                player_s.instance.this_player.gang_air += 20;
                break;
            case 115:
                player_s.instance.this_player.gang_air_recovery += 2f;
                break;
            case 116:
                gameobjects.shield.change_shield(thisplayer_s.this_player.shield_list, -0.1f, gameobjects.elements.physical);
                break;
            case 117:
                player_s.instance.this_player.max_gang_air += 10;
                player_s.instance.this_player.gang_air += 10;
                break;
            case 119:
                // Half the effective maximum hp moves into gang air. maxhp 100 with bonus 0.2
                // gives 0.5 * 120 = 60, so hp drops by 60, max_gang_air and gang_air rise by 60,
                // and the hp bonus falls by 0.5.
                float qipocuzao = 0.5f * (player_s.instance.this_player.maxhp +
                                          player_s.instance.this_zengyi.maxhp * player_s.instance.this_player.maxhp);
                player_s.instance.this_zengyi.maxhp -= 0.5f;
                player_s.instance.this_player.hp -= qipocuzao;
                player_s.instance.this_player.max_gang_air += qipocuzao;
                player_s.instance.this_player.gang_air +=  qipocuzao;
                break;
            case 120:
                player_s.instance.this_player.max_gang_air += 50;
                player_s.instance.this_player.gang_air += 50;
                break;
            case 121:
                arm_script.this_zengyi.attackspeed += 0.1f;
                break;
            case 122:
                arm_script.this_zengyi.attackspeed += 0.1f;
                break;
            case 123:
                arm_script.this_zengyi.ballspeed += 0.4f;
                break;
            case 124:
                arm_script.this_zengyi.attack += 0.3f;
                break;
            case 125:
                arm_script.continue_attack_time++;
                break;
            case 126:
                arm_script.this_zengyi.ballspeed += 0.1f;
                break;
            case 131:
                this_skill.time+=150;
                break;
            case 134:
                // Deskills 134 and 139 each remove one summon; taking both from the default of 2
                // leaves none.
                shenji_magicstone_summon_num-=1;
                break;
            case 136:
                this_skill.cd += 500;
                break;
            case 139:
                shenji_magicstone_summon_num--;
                break;
            case 140:
                shenji_magicstone_summon_num++;
                break;
            case 141:
                arm_script.this_zengyi.launcher_count+=10;
                break;
            case 143:
                arm_script.this_zengyi.attack += 0.2f;
                break;
            case 145:
                arm_script.this_zengyi.launcher_count+=30;
                break;
            case 146:
                arm_script.this_zengyi.launcher_recovery_speed+=2;
                break;
            case 148:
                // Doubles whatever recovery speed exists at pick time. If deskill 146 came first
                // the result is (x + 2) * 2; if it comes after, x * 2 + 2.
                arm_script.this_zengyi.launcher_recovery_speed*=2;
                break;
            case 149:
                // Converts all max gang air into launcher count and empties both gang air values.
                arm_script.this_zengyi.launcher_count += thisplayer_s.this_player.max_gang_air;
                thisplayer_s.this_player.max_gang_air = 0;
                thisplayer_s.this_player.gang_air = 0;
                break;
            case 151:
                this_skill.cd -= 50;
                break;
            case 161:
                gameobjects.shield.change_shield(player_s.instance.this_player.shield_list, -0.1f, gameobjects.elements.wood);
                break;
            case 162:
                player_s.instance.this_zengyi.movespeed += 0.05f;
                break;
            case 164:
                player_s.instance.player_summonzengyi.attack += 0.1f;
                break;
            case 166:
                thisplayer_s.this_player.maxhp += 10;
                thisplayer_s.this_player.hp += 10;
                break;
            case 170:
                thisplayer_s.this_player.maxhp += 50;
                thisplayer_s.this_player.hp += 50;
                break;
            case 171:
                arm_script.this_zengyi.attack += 0.05f;
                break;
            case 172:
                if (arm_script.this_armobject.small_arm_type ==
                    gameobjects.small_arm_types.katana_long)
                {
                    arm_script.this_zengyi.attack += 0.1f;
                }
                break;
            case 176:
                player_s.instance.this_extra_attack.ice_attack++;
                break;
            case 177:
                arm_script.this_zengyi.attack += 0.03f;
                break;
            case 180:
                arm_script.this_zengyi.attack+=0.4f;
                break;
        }

        // The id is recorded after the switch, so no case sees its own id in the list.
        select_deskills.Add(id);
    }
}
