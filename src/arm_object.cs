/*
 * Weapon data asset plus the static routines that turn one attack into spawned projectiles. Each
 * ranged routine instantiates launcher_gameobject at the given spawn point and aims it with
 * get_arm_launcher_angle_platform or get_arm_launcher_angle. It then copies the weapon's attack
 * and ballspeed, scaled up by the armzengyi bonus, along with crit values and status flags, onto
 * the projectile's launcher data. The routines share state through arm.instance (fire charges, the
 * spawn object's scale, the audio clip) and player_s.instance. bow_attack keeps its charge and
 * last aim on the asset itself, so repeated calls build charge until a call sees the input
 * released and fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// One asset per weapon, created from the editor menu. Most fields are authored in the inspector,
/// but storage_power_time and last_handle_direction are written at runtime, so every user of the
/// same asset shares them.
/// </summary>
[CreateAssetMenu(fileName = "新武器",menuName = "自定义/新武器")]
public class arm_object:ScriptableObject
{
    /// <summary>
    /// Copied onto every projectile. bow_attack makes id 4 shots pass through walls, and
    /// magic_stone_attack counts shots for ids 74 and 75.
    /// </summary>
    public int id;
    [Header("基础属性")]
    public GameObject arm_gameobject;
    public GameObject launcher_gameobject;//灵弹预制体
    public GameObject launcher_effect;
    public Sprite image;
    public string arm_name;
    public gameobjects.ranks rank;
    public gameobjects.arm_types arm_type;
    public gameobjects.small_arm_types small_arm_type;
    /// <summary>
    /// Base damage. Every routine adds the armzengyi bonus as a fraction of it: attack 10 with
    /// this_zengyi.attack 0.5 gives 15.
    /// </summary>
    public float attack;
    public float attackspeed;
    /// <summary>
    /// Base projectile speed, scaled by (1 + this_zengyi.ballspeed) in the same way as attack.
    /// </summary>
    public float ballspeed;
    public float duringtime;
    public gameobjects.elements element;
    [TextArea]public string infomation;
    public arm_object[] next_arms;
    [TextArea]public string update_text;

    public int bow_attack_time = 1;
    
    [Header("弓武器变量")]
    public float storage_power_time;
    /// <summary>
    /// Aim recorded while charging. It is kept because the shot fires on a later call, once the
    /// stick or mouse button has been released.
    /// </summary>
    public Vector2 last_handle_direction;

    /// <summary>
    /// Ammo spent per magic_stone_attack shot; it is tripled when deskill 144 is selected.
    /// </summary>
    public int launcher_remove_count = 1;//灵石灵弹数量-1
    [Header("灵石武器变量")]
    public float launcher_count;
    public float launcher_recovery_speed = 2;

    [Header("武刃武器变量")] 
    public float fast_sword_attack_combo1 = 0.6f;
    public float fast_sword_attack_combo2 = 0.5f;
    public float fast_sword_attack_combo3 = 0.7f;

    [Header("音效")]
    public AudioClip attack_audio_clip;//攻击音效

    [Header("buff属性")]
    public int poison;
    /// <summary>
    /// Each flag that is true here is switched on for the projectile. A false flag never clears one
    /// the prefab already has.
    /// </summary>
    public bool unstrong;
    public bool burn;
    public bool slow;
    public bool palsy;
    public bool shackles;
    public bool parasitic;
    public bool bleed;

    /// <summary>
    /// Spawns attack_times projectiles in one volley, all on the same aim angle, spread sideways
    /// 0.64 apart in their local frame. It returns them so callers such as bow_attack can re-aim or
    /// re-power them. If attack_times is 0 or less, it spawns nothing and returns an empty list.
    /// </summary>
    public static List<GameObject> magic_plant_attack(arm_object this_armobject, GameObject launcher_create_point, gameobjects.armzengyi this_zengyi ,Joystick handle, float crit, float crit_probability,int attack_times)
    {
        List<GameObject> launcher_list = new List<GameObject>();
        for (int i = 1; i < attack_times+1;i++)
        {
            // Sets and restarts the arm's AudioSource on each pass, so the clip starts over once
            // per projectile. The clip comes from arm.instance's current weapon, not from
            // this_armobject.
            GameObject.Find("arm").GetComponent<AudioSource>().clip = arm.instance.this_armobject.attack_audio_clip;
            GameObject.Find("arm").GetComponent<AudioSource>().Play();
            GameObject this_plant_launcher;
            launcher this_plant_launcher_script;
            // The count's parity picks the layout: odd counts put one shot on the aim line, even
            // counts straddle it.
            if (attack_times % 2 == 1)
            {
                this_plant_launcher = Instantiate(this_armobject.launcher_gameobject, launcher_create_point.transform.position,Quaternion.identity);
                this_plant_launcher_script = this_plant_launcher.GetComponent<launcher>();
                float angle = get_arm_launcher_angle_platform(handle);
                this_plant_launcher.transform.eulerAngles = new Vector3(0, 0, angle);
                this_plant_launcher_script.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1, 0), angle);
                if (i % 2 == 1)
                {
                    // Integer division does the spacing here. With an odd count, i=1 gives 0, i=3
                    // gives +0.64 and i=5 gives +1.28.
                    this_plant_launcher.transform.Translate(0f, (i - 1) / 2 * 0.64f, 0f,Space.Self);
                }
                else
                {
                    // Odd count, even i: i=2 gives -0.64 and i=4 gives -1.28, mirroring the odd-i
                    // shots below the aim line.
                    this_plant_launcher.transform.Translate(0f, -(i / 2 * 0.64f), 0, Space.Self);
                }
            }
            else
            {
                this_plant_launcher = Instantiate(this_armobject.launcher_gameobject, launcher_create_point.transform.position,Quaternion.identity);
                this_plant_launcher_script = this_plant_launcher.GetComponent<launcher>();
                float angle = get_arm_launcher_angle_platform(handle);
                this_plant_launcher.transform.eulerAngles = new Vector3(0, 0, angle);
                this_plant_launcher_script.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1, 0), angle);
                if (i % 2 == 1)
                {
                    // Even count, odd i: i=1 gives +0.32, i=3 gives 2*0.64-0.32=0.96, which keeps
                    // the pair centred around the aim line.
                    this_plant_launcher.transform.Translate(0f, (i + 1) / 2 * 0.64f - 0.32f, 0f, Space.Self);
                }
                else
                {
                    // Even count, even i: i=2 gives -0.32, i=4 gives -(2*0.64)+0.32=-0.96.
                    this_plant_launcher.transform.Translate(0f, -(i / 2 * 0.64f) + 0.32f, 0, Space.Self);
                }
            }

            // The projectile takes the weapon spawn object's scale, including a negative x when it
            // is flipped.
            this_plant_launcher.transform.localScale = arm.instance.this_arm_create_object.transform.localScale;
            this_plant_launcher_script.this_launcher.attacker = GameObject.Find("player");
            this_plant_launcher_script.this_launcher.attack = this_armobject.attack +  this_zengyi.attack*this_armobject.attack;
            this_plant_launcher_script.this_launcher.speed = this_armobject.ballspeed + this_zengyi.ballspeed*this_armobject.ballspeed;
            this_plant_launcher_script.this_launcher.id = this_armobject.id;
            this_plant_launcher_script.this_launcher.get_blood = this_zengyi.get_blood;
            this_plant_launcher_script.this_launcher.this_extra_attack = player_s.instance.this_extra_attack;
            this_plant_launcher_script.this_launcher.duringtime = this_armobject.duringtime;
            this_plant_launcher_script.this_launcher.launcherform = gameobjects.launcher_form.player;
            this_plant_launcher_script.this_launcher.crit = crit;
            this_plant_launcher_script.this_launcher.crit_probability = crit_probability;
            // With weapon poison 2 and armzengyi poison 1, the projectile gets 3. A sum of 0 is
            // skipped entirely.
            if(this_armobject.poison + this_zengyi.poison!=0)
                this_plant_launcher_script.this_launcher.poison = this_armobject.poison + this_zengyi.poison;
            if(this_armobject.burn)
                this_plant_launcher_script.this_launcher.burn = true;
            if(this_armobject.slow)
                this_plant_launcher_script.this_launcher.slow = true;
            if(this_armobject.unstrong)
                this_plant_launcher_script.this_launcher.unstrong = true;
            if(this_armobject.palsy)
                this_plant_launcher_script.this_launcher.palsy = true;
            if(this_armobject.shackles)
                this_plant_launcher_script.this_launcher.shackles = true;
            if(this_armobject.parasitic)
                this_plant_launcher_script.this_launcher.parasitic = true;
            // bleed is the only status flag that can also come from the armzengyi.
            if(this_armobject.bleed ||this_zengyi.bleed)
                this_plant_launcher_script.this_launcher.bleed = true;
            this_plant_launcher_script.this_launcher.element = this_armobject.element;
            // Each projectile that is not already fire spends one charge from
            // arm.instance.fire_attack_num and becomes fire. Fire weapons never spend charges.
            // de_prop id 4 adds 20 charges.
            if (arm.instance.fire_attack_num > 0 && this_plant_launcher_script.this_launcher.element != gameobjects.elements.fire)
            {
                this_plant_launcher_script.this_launcher.element = gameobjects.elements.fire;
                arm.instance.fire_attack_num--;
            }
            launcher_list.Add(this_plant_launcher);
        }
        return launcher_list;
    }

    /// <summary>
    /// Fires a burst over time rather than at once. It may add one shot, then hands the burst to a
    /// coroutine run on arm.instance, because this static method has no MonoBehaviour of its own.
    /// </summary>
    public static void crossbow_attack(arm_object this_armobject,GameObject launcher_create_point,gameobjects.armzengyi this_zengyi,Joystick handle,float crit,float crit_probability, int continue_attack_time,GameObject arm_,player_s play_s_script)
    {
            if (arm.instance.shenji_extra_attacktimes_probability > 0)
            {
                // Rolls once per burst. For example, a probability of 0.2 (two pickups of de_prop
                // id 2) adds a shot to about one burst in five.
                if (Random.Range(0f, 1f) < (arm.instance.shenji_extra_attacktimes_probability))
                {
                    continue_attack_time++;
                }
            }
            // The delay between shots is 0.5 / 3 × 0.7 ≈ 0.117 s. The coroutine stops if
            // arm.instance's GameObject is disabled or destroyed.
            arm.instance.StartCoroutine(continues_attack(continue_attack_time, handle, 0.5f / 3 * 0.7f, this_armobject, launcher_create_point, this_zengyi, handle, crit, crit_probability,play_s_script));
    }

    /// <summary>
    /// Each pass spawns one projectile and then waits attack_seconds, so the first shot leaves at
    /// once and a final wait follows the last shot.
    /// </summary>
    private static IEnumerator continues_attack(int attack_times, Joystick handler, float attack_seconds,
        arm_object this_armobject, GameObject launcher_create_point, gameobjects.armzengyi this_zengyi, Joystick handle,
        float crit, float crit_probability,player_s play_s_script)
    {
        // Declared outside the loop so the angle read on the first pass is reused. The whole burst
        // then flies along one line even if the aim moves mid-burst.
        float angle=0;
        for (int true_attack_i = 0; true_attack_i < attack_times; true_attack_i++)
        {
            GameObject.Find("arm").GetComponent<AudioSource>().clip = arm.instance.this_armobject.attack_audio_clip;
            GameObject.Find("arm").GetComponent<AudioSource>().Play();
            var launcher1 = Instantiate(this_armobject.launcher_gameobject,launcher_create_point.transform.position,Quaternion.identity);
            var launcher_script = launcher1.GetComponent<launcher>();
            launcher1.transform.localScale = arm.instance.this_arm_create_object.transform.localScale;
            if (true_attack_i ==0)
            {
                angle = get_arm_launcher_angle_platform(handle);
            }
            launcher1.transform.eulerAngles = new Vector3(0, 0, angle);
            launcher_script.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1, 0), angle);
            launcher_script.this_launcher.attacker = GameObject.Find("player");
            launcher_script.this_launcher.attack = this_armobject.attack + this_zengyi.attack * this_armobject.attack;
            launcher_script.this_launcher.speed = this_armobject.ballspeed + this_zengyi.ballspeed * this_armobject.ballspeed;
            launcher_script.this_launcher.id = this_armobject.id;
            launcher_script.this_launcher.this_extra_attack = player_s.instance.this_extra_attack;
            launcher_script.this_launcher.get_blood = this_zengyi.get_blood;
            launcher_script.this_launcher.duringtime = this_armobject.duringtime;
            launcher_script.this_launcher.launcherform = gameobjects.launcher_form.player;
            launcher_script.this_launcher.crit = crit;
            launcher_script.this_launcher.crit_probability = crit_probability;
            // Player id 3 only. Deskill 129 raises each shot's element_buff_probability by 0.1.
            if (play_s_script.id == 3 && skill.instance.select_deskills.Contains(129))
            {
                launcher_script.this_launcher.element_buff_probability += 0.1f;
            }

            // Deskill 130 converts gang_air into damage on every shot. With gang_air 47, the cast
            // to int gives +4 attack, and gang_air drops to 42.
            if (play_s_script.id == 3 && skill.instance.select_deskills.Contains(130))
            {
                launcher_script.this_launcher.attack += (int)(play_s_script.this_player.gang_air / 10);
                play_s_script.this_player.gang_air -= 5;
            }
            if(this_armobject.poison + this_zengyi.poison!=0)
                launcher_script.this_launcher.poison = this_armobject.poison + this_zengyi.poison;
            if(this_armobject.burn)
                launcher_script.this_launcher.burn = true;
            if(this_armobject.slow)
                launcher_script.this_launcher.slow = true;
            if(this_armobject.unstrong)
                launcher_script.this_launcher.unstrong = true;
            if(this_armobject.palsy)
                launcher_script.this_launcher.palsy = true;
            if(this_armobject.shackles)
                launcher_script.this_launcher.shackles = true;
            if(this_armobject.parasitic)
                launcher_script.this_launcher.parasitic = true;
            if(this_armobject.bleed ||this_zengyi.bleed)
                launcher_script.this_launcher.bleed = true;
            launcher_script.this_launcher.element = this_armobject.element;
            if (arm.instance.fire_attack_num > 0 && launcher_script.this_launcher.element != gameobjects.elements.fire)
            {
                launcher_script.this_launcher.element = gameobjects.elements.fire;
                arm.instance.fire_attack_num--;
            }
            yield return new WaitForSeconds(attack_seconds);
        }
    }
    
    /// <summary>
    /// Each call does one of two things. It either adds charge and records the aim, or, once input
    /// is released, fires one shot whose strength depends on storage_power_time. attack_index 1–4
    /// turns that shot by +20, -20, +40 or -40 degrees so several calls can form a fan; any other
    /// index leaves it straight.
    /// </summary>
    public static void bow_attack(arm_object this_armobject,GameObject launcher_create_point,gameobjects.armzengyi this_zengyi,Joystick handle,float crit,float crit_probability,float storage_attack, int attack_index)
    {
        bool is_start_attack = false;
        if (!datatransf_script.instance.is_auto_aim)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // Any stick deflection charges. A deflection under 0.01 both charges and fires in
                // the same call.
                if ((Mathf.Abs(handle.Vertical) + Mathf.Abs(handle.Horizontal)) > 0)
                {
                    // For example, with de_props 18 and 19 taken, bow_storage_power_speed is 0.25.
                    // Each call then adds 0.025, and reaching the top tier above 2 takes 81 calls
                    // instead of 101.
                    this_armobject.storage_power_time += 0.02f * (1 + this_zengyi.bow_storage_power_speed);
                    this_armobject.last_handle_direction = handle.Direction;
                }
                if ((Mathf.Abs(handle.Vertical) + Mathf.Abs(handle.Horizontal)) < 0.01f)
                {
                    is_start_attack = true;
                }
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                if (Input.GetMouseButton(0))
                {
                    this_armobject.storage_power_time += 0.02f * (1 + this_zengyi.bow_storage_power_speed);
                    // Direction from the arm to the mouse in world space; the conversion to
                    // Vector2 drops z.
                    this_armobject.last_handle_direction =
                        Camera.main.ScreenToWorldPoint(Input.mousePosition) -
                        GameObject.Find("arm").transform.position;
                }
                else
                {
                    is_start_attack = true;
                }
            }
        }
        else
        {
            // Auto-aim charges while the on-screen attack button is held.
            if (player_s.instance.attack_button.is_click )
            {
               
                this_armobject.storage_power_time += 0.02f * (1 + this_zengyi.bow_storage_power_speed);
                float x, y;
                x = 1;
                y = 1/ Mathf.Tan(arm.instance.this_arm_create_object.transform.eulerAngles.z*Mathf.Rad2Deg);
                if (y == float.NaN)
                {
                    y = 0;
                }
                // An infinite result is reset to 0, leaving the aim vector (1, 0) after
                // normalising.
                if (float.IsInfinity(y))
                {
                    y = 0;
                }
                
                Vector2 aim = new Vector2(x, y);
                aim.Normalize();
                x = aim.x;
                y = aim.y;
                // In auto-aim mode, get_arm_launcher_angle ignores the direction passed to it and
                // aims at near_enemy or the facing direction. This stored vector therefore does
                // not steer an auto-aimed shot.
                this_armobject.last_handle_direction = new Vector2(x, y);
            }
            else
            {
                is_start_attack = true;
            }
        }

        // The shot is built only on a releasing call. Charging calls return without spawning
        // anything.
        if (is_start_attack)
        {
            GameObject.Find("arm").GetComponent<AudioSource>().clip = arm.instance.this_armobject.attack_audio_clip;
            GameObject.Find("arm").GetComponent<AudioSource>().Play();
            var launcher1 = Instantiate(this_armobject.launcher_gameobject,launcher_create_point.transform.position,Quaternion.identity);
            var launch_script = launcher1.GetComponent<launcher>();
            launcher1.transform.localScale = arm.instance.this_arm_create_object.transform.localScale;
            float angle = get_arm_launcher_angle(this_armobject.last_handle_direction);
            // Reverse toggle: the shot flies opposite to the aim.
            if (player_s.instance.reverse_bow_toggle.isOn)
            {
                angle += 180;
            }
            launcher1.transform.eulerAngles = new Vector3(0, 0, angle);
            launch_script.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1, 0), angle);
            launch_script.this_launcher.attacker = GameObject.Find("player");
            // Tiers, with base attack 10 and storage_attack 0.1. Above 2: attack × 1.6 = 16, speed
            // × 3.75, and is_must_kill is set. Above 1.5: × 1.2 = 12, speed × 3. Above 1: × 1.1 =
            // 11, speed × 2.25. Below 1: attack × charge, so 0.5 gives 5, speed × 1.2.
            if (this_armobject.storage_power_time > 2 )
            {
                launch_script.this_launcher.attack = (this_armobject.attack + this_zengyi.attack * this_armobject.attack)*(1+6*storage_attack);
                    launch_script.this_launcher.speed = (this_armobject.ballspeed + this_zengyi.ballspeed * this_armobject.ballspeed)*2.5f*1.5f;
                    launch_script.this_launcher.is_must_kill = true;
                    // If the item at index 19 of de_props is in the passive bag, a full charge
                    // also fires two extra projectiles. Each is turned off the main shot and given
                    // the main shot's attack and speed.
                    if (player_s.instance.de_prop_bag.bag_item.Contains(player_s.instance.de_props[19]))
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            // These shots go through magic_plant_attack, so each one plays the
                            // sound again and can use up fire charges; the aim it reads from input
                            // (none once the stick is let go) is replaced by the charged shot's.
                            var list = magic_plant_attack(this_armobject, launcher_create_point, this_zengyi, handle,
                                crit, crit_probability, 1);
                            // Random.Range with floats includes both ends, so the turn lies in
                            // -30..30 degrees inclusive.
                            float turn_angle =UnityEngine.Random.Range(-30f,30f);
                        list[0].GetComponent<launcher>().this_launcher.direction =
                            gameobjects.my_create_function.vector_rotate(launch_script.this_launcher.direction,
                                turn_angle);
                        // The turn is applied to both the travel direction and the sprite
                        // rotation, so the projectile points where it flies.
                        list[0].transform.eulerAngles = new Vector3(0,0, angle + turn_angle);
                        list[0].GetComponent<launcher>().this_launcher.attack =
                            launch_script.this_launcher.attack;
                        list[0].GetComponent<launcher>().this_launcher.speed =
                            launch_script.this_launcher.speed;
                        }
                    }
            }
            else if (this_armobject.storage_power_time > 1.5f)
            {
                    
                launch_script.this_launcher.attack = (this_armobject.attack + this_zengyi.attack * this_armobject.attack)*(1+2*storage_attack);
                    launch_script.this_launcher.speed = (this_armobject.ballspeed + this_zengyi.ballspeed * this_armobject.ballspeed)*2*1.5f;
            }
            else if (this_armobject.storage_power_time > 1f)
            {
                    launch_script.this_launcher.attack = (this_armobject.attack + this_zengyi.attack * this_armobject.attack)*(1+ storage_attack);
                    launch_script.this_launcher.speed = (this_armobject.ballspeed + this_zengyi.ballspeed * this_armobject.ballspeed)*1.5f*1.5f;
            }
            else if (this_armobject.storage_power_time < 1f)
            {
                    launch_script.this_launcher.attack = (this_armobject.attack + this_zengyi.attack * this_armobject.attack) *this_armobject.storage_power_time;
                    launch_script.this_launcher.speed = (this_armobject.ballspeed + this_zengyi.ballspeed * this_armobject.ballspeed) * 0.8f*1.5f;
            }
            // Only bow shots receive launcher_effect in this class.
            launch_script.this_launcher.launcher_effect = this_armobject.launcher_effect;
            launch_script.this_launcher.id = this_armobject.id;
            // Weapon id 4's arrows pass through walls.
            if (this_armobject.id == 4)
            {
                launch_script.this_launcher.is_through_wall = true;
            }
            launch_script.this_launcher.get_blood = this_zengyi.get_blood;
            launch_script.this_launcher.duringtime = this_armobject.duringtime;
            launch_script.this_launcher.launcherform = gameobjects.launcher_form.player;
            launch_script.this_launcher.crit = crit;
            launch_script.this_launcher.this_extra_attack = player_s.instance.this_extra_attack;
            launch_script.this_launcher.crit_probability = crit_probability;
            if(this_armobject.poison + this_zengyi.poison!=0)
                launch_script.this_launcher.poison = this_armobject.poison + this_zengyi.poison;
            // fengu_player_right5 raises poison to 2 plus the armzengyi bonus when the weapon's
            // own poison is below 2, overriding the sum above. With weapon poison 0 and armzengyi
            // poison 1, the shot gets 3.
            if(arm.instance.fengu_player_right5&&this_armobject.poison<2)
                launch_script.this_launcher.poison = 2 + this_zengyi.poison;
            if(this_armobject.burn)
                launch_script.this_launcher.burn = true;
            if(this_armobject.slow)
                launch_script.this_launcher.slow = true;
            if(this_armobject.unstrong)
                launch_script.this_launcher.unstrong = true;
            if(this_armobject.palsy)
                launch_script.this_launcher.palsy = true;
            if(this_armobject.shackles)
                launch_script.this_launcher.shackles = true;
            if(this_armobject.parasitic)
                launch_script.this_launcher.parasitic = true;
            if(this_armobject.bleed ||this_zengyi.bleed)
                launch_script.this_launcher.bleed = true;
            launch_script.this_launcher.element = this_armobject.element;
            if (arm.instance.fire_attack_num > 0 && launch_script.this_launcher.element != gameobjects.elements.fire)
            {
                launch_script.this_launcher.element = gameobjects.elements.fire;
                arm.instance.fire_attack_num--;
            }
            // skill_bool runs after the charge check and forces fire regardless. If a fire charge
            // was just spent on this shot, it stays spent.
            if (skill.instance.skill_bool)
            {
                launch_script.this_launcher.element = gameobjects.elements.fire;
                    }
            // Reset only on a call that actually fires, never while charging.
            arm.instance.attackspeed_time = 0;

            // Turns both the direction vector and the sprite by the same amount so the two stay in
            // step.
            switch (attack_index)
            {
                case 1:
                    launch_script.this_launcher.direction = gameobjects.my_create_function.vector_rotate(launch_script.this_launcher.direction,20);
                    launcher1.transform.eulerAngles = new Vector3(0, 0, launcher1.transform.eulerAngles.z + 20);
                    break;
                case 2:
                    launch_script.this_launcher.direction = gameobjects.my_create_function.vector_rotate(launch_script.this_launcher.direction,-20);
                    launcher1.transform.eulerAngles = new Vector3(0, 0, launcher1.transform.eulerAngles.z - 20);
                    break;
                case 3:
                    launch_script.this_launcher.direction = gameobjects.my_create_function.vector_rotate(launch_script.this_launcher.direction,40);
                    launcher1.transform.eulerAngles = new Vector3(0, 0, launcher1.transform.eulerAngles.z + 40);
                    break;
                case 4:
                    launch_script.this_launcher.direction = gameobjects.my_create_function.vector_rotate(launch_script.this_launcher.direction,-40);
                    launcher1.transform.eulerAngles = new Vector3(0, 0, launcher1.transform.eulerAngles.z - 40);
                    break;
            }
        }
    }

    /// <summary>
    /// Spawns nothing, unlike the ranged routines. It plays the arm sound and sets the Animator
    /// bool "attack" to true; this method never sets it back to false.
    /// </summary>
    public static void axe_attack(Animator axe_animation)
    {
        GameObject.Find("arm").GetComponent<AudioSource>().clip = arm.instance.this_armobject.attack_audio_clip;
        GameObject.Find("arm").GetComponent<AudioSource>().Play();
        axe_animation.SetBool("attack", true);
    }

    /// <summary>
    /// Spends ammo from this_arm.now_launcher_count before spawning. Deskill 144 makes a shot cost
    /// three times as much and hit twice as hard: launcher_remove_count 1 spends 3, and attack 10
    /// becomes 20.
    /// </summary>
    public static void magic_stone_attack(arm_object this_armobject,GameObject launcher_create_point,gameobjects.armzengyi this_zengyi,Joystick handle,float crit,float crit_probability,arm this_arm)
    {
        if (skill.instance.select_deskills.Contains(144))
        {
            this_arm.now_launcher_count -= this_armobject.launcher_remove_count*3;
        }
        else
        {
            this_arm.now_launcher_count -= this_armobject.launcher_remove_count;
        }
        var launcher1 = Instantiate(this_armobject.launcher_gameobject, launcher_create_point.transform.position,Quaternion.identity);
        var launch_script = launcher1.GetComponent<launcher>();
        float angle = get_arm_launcher_angle_platform(handle);
        launcher1.transform.eulerAngles = new Vector3(0, 0, angle);
        launch_script.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1, 0), angle);
        launcher1.transform.localScale = arm.instance.this_arm_create_object.transform.localScale;
        launch_script.this_launcher.attacker = GameObject.Find("player");
        launch_script.this_launcher.attack = this_armobject.attack + this_zengyi.attack*this_armobject.attack;
        if (skill.instance.select_deskills.Contains(144))
        {
            launch_script.this_launcher.attack *= 2;
        }
        launch_script.this_launcher.speed = this_armobject.ballspeed + this_zengyi.ballspeed*this_armobject.ballspeed;
        launch_script.this_launcher.id = this_armobject.id;
        // Weapon ids 74 and 75 count their shots on this_arm.special_arm_attack_time.
        if (this_armobject.id == 74 || this_armobject.id == 75)
        {
            this_arm.special_arm_attack_time++;
        }
        launch_script.this_launcher.get_blood = this_zengyi.get_blood;
        launch_script.this_launcher.duringtime = this_armobject.duringtime;
        launch_script.this_launcher.launcherform = gameobjects.launcher_form.player;
        launch_script.this_launcher.crit = crit;
        launch_script.this_launcher.this_extra_attack = player_s.instance.this_extra_attack;
        launch_script.this_launcher.crit_probability = crit_probability;
        if(this_armobject.poison + this_zengyi.poison!=0)
            launch_script.this_launcher.poison = this_armobject.poison + this_zengyi.poison;
        if(this_armobject.burn)
            launch_script.this_launcher.burn = true;
        if(this_armobject.slow)
            launch_script.this_launcher.slow = true;
        if(this_armobject.unstrong)
            launch_script.this_launcher.unstrong = true;
        if(this_armobject.palsy)
            launch_script.this_launcher.palsy = true;
        if(this_armobject.shackles)
            launch_script.this_launcher.shackles = true;
        if(this_armobject.parasitic)
            launch_script.this_launcher.parasitic = true;
        if(this_armobject.bleed||this_zengyi.bleed)
            launch_script.this_launcher.bleed = true;
        launch_script.this_launcher.element = this_armobject.element;
        // is_yang and is_yin are one-shot flags cleared on the next stone shot. Both set scale 2,
        // replacing the copied spawn scale and any flip. Yang stacks with deskill 144, so attack
        // 10 becomes 40.
        if (this_arm.is_yang)
        {
            this_arm.is_yang = false;
            launch_script.this_launcher.attack *= 2f;
            launch_script.gameObject.transform.localScale = new Vector3(2, 2, 2);
        }
        // Yin marks the shot with palsy. Yang and yin can both apply to the same shot.
        if (this_arm.is_yin)
        {
            this_arm.is_yin = false;
            launch_script.this_launcher.palsy = true;
            launch_script.gameObject.transform.localScale = new Vector3(2, 2, 2);
        }
        // Unlike the other routines, this uses the fire charges of the passed-in this_arm rather
        // than arm.instance. The check runs after yang and yin.
        if (this_arm.fire_attack_num > 0 && launch_script.this_launcher.element != gameobjects.elements.fire)
        {
            launch_script.this_launcher.element = gameobjects.elements.fire;
            this_arm.fire_attack_num--;
        }
    }
    
    /// <summary>
    /// Returns degrees from +x in the range -180..180. Vector2.Angle is unsigned (0..180), so a
    /// target below the origin is negated: a direction of (0, -1) gives 90, then -90. Manual aim
    /// reads the joystick on Android and the mouse relative to the arm on Windows or OSX. Other
    /// platforms return 0.
    /// </summary>
    public static float get_arm_launcher_angle_platform(Joystick handle)
    {
        float angle = 0;
        if (!datatransf_script.instance.is_auto_aim)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                angle = Vector2.Angle(handle.Direction, Vector2.right);
                if (handle.Direction.y < 0)
                {
                    angle = -angle;
                }
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                angle = Vector2.Angle(
                    Camera.main.ScreenToWorldPoint(Input.mousePosition) - GameObject.Find("arm").transform.position,
                    Vector2.right);
                if ((Camera.main.ScreenToWorldPoint(Input.mousePosition) - GameObject.Find("arm").transform.position).y <
                    0)
                {
                    angle = -angle;
                }
            }
        }
        else
        {
            // Auto-aim targets the nearest enemy from the player's position. With no enemy, it
            // shoots along the facing direction: a negative x scale means 180, otherwise 0.
            if (player_s.instance.near_enemy != null)
            {
                angle = Vector2.Angle(player_s.instance.near_enemy.transform.position - player_s.instance.transform.position, Vector2.right);
                if ((player_s.instance.near_enemy.transform.position - player_s.instance.transform.position).y < 0)
                {
                    angle = -angle;
                }
            }
            else
            {
                if (player_s.instance.this_player.creature_gameobject.transform.localScale.x < 0)
                {
                    angle = 180;
                }
                else
                {
                    angle = 0;
                }
            }
        }

        return angle;
    }

    /// <summary>
    /// Same as get_arm_launcher_angle_platform, but manual aim uses the given direction instead of
    /// reading input, so bow_attack can aim with a direction saved earlier.
    /// </summary>
    public static float get_arm_launcher_angle(Vector2 dir)
    {
        float angle = 0;
        if (!datatransf_script.instance.is_auto_aim)
        {
            angle = Vector2.Angle(dir, Vector2.right);
            if (dir.y < 0)
            {
                angle = -angle;
            }
        }
        else
        {
            if (player_s.instance.near_enemy != null)
            {
                angle = Vector2.Angle(player_s.instance.near_enemy.transform.position - player_s.instance.transform.position, Vector2.right);
                if ((player_s.instance.near_enemy.transform.position - player_s.instance.transform.position).y < 0)
                {
                    angle = -angle;
                }
            }
            else
            {
                if (player_s.instance.this_player.creature_gameobject.transform.localScale.x < 0)
                {
                    angle = 180;
                }
                else
                {
                    angle = 0;
                }
            }
        }

        return angle;
    }
}
