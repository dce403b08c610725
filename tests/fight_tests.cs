/*
 * Plays a run's fights through the inputs a player uses and checks the outcomes against numbers
 * from the game's data. The helpers split the work: target clears the room and leaves one frozen
 * enemy, press clicks a UI object by path through commands.click and then steps two frames, and
 * first_hit measures the damage of the first hit that lands. on_android switches
 * Application.platform for the on-screen sticks and restores it in a finally block, so later tests
 * still run as Windows. Expected damage is scaled by shield.shield_find_element_num for the
 * victim's shield against the element. The 25 frames held for half a second imply 0.02 s a frame,
 * and the other frame counts read the same way.
 */
using System.Collections.Generic;
using gameobjects;
using UnityEngine;
using Xunit;

/// <summary>A run's fighting, driven as a player does: the axes, the mouse and sticks, the attack and skill buttons, the talent panel.</summary>
public class fight_tests : run_test
{
    /// <summary>
    /// Read from player_s.instance on every use, so after a second start_run in the same test it
    /// refers to the new run's player.
    /// </summary>
    static player_s p => player_s.instance;

    /// <summary>The room's enemies gone, one enemy of the id spawned at the spot and held there.</summary>
    static enemy target(int id, float x, float y)
    {
        foreach (enemy e in Object.FindObjectsOfType<enemy>()) Object.Destroy(e.gameObject);
        commands.frames(1);
        commands.spawn(id, x, y);
        enemy t = Object.FindObjectOfType<enemy>();
        // A speed of zero keeps the enemy at the spot, so distances and aim stay fixed.
        t.GetComponent<Pathfinding.AIPath>().maxSpeed = 0;
        return t;
    }

    static void press(string path, string method = null)
    {
        commands.click(path, method, null);
        // The two frames let the click's effects run before the caller asserts.
        commands.frames(2);
    }

    /// <summary>Steps until the enemy's hp moves off the given value (at most the given frames); that first hit's damage.</summary>
    static float first_hit(enemy e, float hp, int frames)
    {
        // Steps one frame at a time until hp differs or frames run out, so only the first hit
        // counts. For example, hp 100 dropping to 90 at frame 7 returns 10; a miss returns 0.
        for (int i = 0; i < frames && e.this_enemy.hp == hp; i++) commands.frames(1);
        return hp - e.this_enemy.hp;
    }

    [Fact]
    public void the_axes_move_the_player_and_the_mouse_aims_the_shots_and_the_aim_line()
    {
        start_run(3, arm_types.shenji_crossbow);
        Vector3 from = p.transform.position;
        // Holds the axis right for 25 frames, which is 0.5 s. The bounds 0.48 and 0.52 give
        // 12.5125 × 0.48 = 6.006 to 6.5065 units.
        Input.set_axes(1, 0);
        commands.frames(25);
        Input.set_axes(0, 0);
        // One released frame so the position is read after movement stops.
        commands.frames(1);
        // shenji's speed 77 times 0.1625 a second, for the half second the axis was held
        Assert.InRange(p.transform.position.x - from.x, 77 * 0.1625f * 0.48f, 77 * 0.1625f * 0.52f);

        enemy above = target(3, p.transform.position.x, p.transform.position.y + 4);
        // Auto aim is off, so only the mouse decides the direction.
        p.auto_aim_toggle.isOn = false;
        commands.frames(100);
        Vector3 screen = Camera.main.WorldToScreenPoint(above.transform.position);
        // The mouse is placed at the enemy's screen point with the button held.
        Input.set_mouse(screen.x, screen.y, true);
        float hp = above.this_enemy.hp;
        commands.frames(30);
        LineRenderer line = GameObject.FindGameObjectWithTag("helpline").GetComponent<help_line>().this_line;
        // An angle of 90 degrees points straight up, at the enemy 4 above. Precision 0 compares to
        // whole degrees.
        Assert.Equal(90, arm.instance.transform.eulerAngles.z, 0);
        Assert.True(line.GetPosition(1).y - line.GetPosition(0).y > 20);
        // Releasing the button and stepping 30 more frames; by then the enemy's hp must be lower.
        Input.set_mouse(screen.x, screen.y, false);
        commands.frames(30);
        Assert.True(above.this_enemy.hp < hp);
    }

    /// <summary>Runs the steps as on Android (the on-screen sticks), then back to Windows.</summary>
    static void on_android(System.Action steps)
    {
        Application.platform = RuntimePlatform.Android;
        try
        {
            steps();
        }
        finally
        {
            // Runs even when an assert inside throws, so no later test is left running as Android.
            Application.platform = RuntimePlatform.WindowsPlayer;
        }
    }

    [Fact]
    public void on_android_the_left_stick_moves_and_the_right_stick_aims_and_fires() => on_android(() =>
    {
        start_run(3, arm_types.shenji_crossbow);
        p.auto_aim_toggle.isOn = false;
        enemy right = target(3, 5, 0);
        float hp = right.this_enemy.hp;
        p.left_handle.input = new Vector2(0, 1);
        // The left stick pushes up while the right stick aims right at the frozen enemy at (5, 0).
        p.right_handle.input = new Vector2(1, 0);
        commands.frames(10);
        // Both sticks are released together. After 40 more frames the player must be above y 2 and
        // the enemy hit.
        p.left_handle.input = p.right_handle.input = Vector2.zero;
        commands.frames(40);
        Assert.True(p.transform.position.y > 2);
        Assert.True(right.this_enemy.hp < hp);
    });

    [Fact]
    public void on_android_a_full_charge_of_the_bow_with_passive_19_sends_its_two_extra_arrows_the_stick_aimed_way() => on_android(() =>
    {
        start_run(1, arm_types.bow);
        p.auto_aim_toggle.isOn = false;
        // Adds passive 19 to the bag before the charge starts.
        bag.add_item_to_bag(p.de_prop_bag.bag_item, 1, p.de_props[19]);
        p.right_handle.input = new Vector2(0, 1);
        // 130 frames is 2.6 s of holding the stick, enough for a full charge; the shot goes on
        // release.
        commands.frames(130);
        p.right_handle.input = Vector2.zero;
        commands.frames(2);
        launcher[] arrows = Object.FindObjectsOfType<launcher>();
        // The charged arrow plus its two extra arrows.
        Assert.Equal(3, arrows.Length);
        // up, each extra one turned at most 30 degrees
        Assert.All(arrows, a => Assert.True(a.this_launcher.direction.normalized.y > 0.86f));
    });

    /// <summary>
    /// Each row gives a character id, a weapon and its base attack per hit; the fast sword's 10 ×
    /// 0.6 gives 6.
    /// </summary>
    [Theory]
    [InlineData(1, arm_types.bow, 10f)]
    [InlineData(2, arm_types.magic_plant, 7f)]
    [InlineData(3, arm_types.shenji_crossbow, 2f)]
    [InlineData(4, arm_types.axe, 12f)]
    [InlineData(5, arm_types.magic_stone, 3f)]
    [InlineData(6, arm_types.boomerang_blade, 10f)]
    [InlineData(7, arm_types.fast_sword, 10f * 0.6f)]
    public void a_hit_of_each_weapon_takes_its_attack_with_the_bonus_and_shield_from_the_enemy(int id, arm_types weapon, float attack)
    {
        start_run(id, weapon);
        bool melee = weapon == arm_types.axe || weapon == arm_types.fast_sword;
        // Melee weapons need the enemy at 1.5 to reach it; ranged weapons shoot it at 5.
        enemy e = target(3, melee ? 1.5f : 5, 0);
        float hp = e.this_enemy.hp;
        Input.set_mouse(960, 540, true);
        commands.click("player/attack_button", "OnPointerDown", null);
        // the bow charges past 1 s (not 2, where the arrow kills outright) and shoots on release
        if (weapon == arm_types.bow)
        {
            // 80 frames is 1.6 s of charge.
            commands.frames(80);
            Input.set_mouse(960, 540, false);
            commands.click("player/attack_button", "OnPointerUp", null);
        }
        // Up to 120 frames for the first hit to land.
        float damage = first_hit(e, hp, 120);
        Input.set_mouse(960, 540, false);
        commands.click("player/attack_button", "OnPointerUp", null);

        arm_object w = arm.instance.this_armobject;
        float shield = gameobjects.shield.shield_find_element_num(e.this_enemy.shield_list, w.element);
        // Expected damage is base × (1 + attack bonus) × shield factor. For example, a bow at 10
        // with bonus 0.2 and factor 0.9 gives 10 × 1.2 × 0.9 = 10.8, compared to 3 decimals.
        Assert.Equal(attack * (1 + arm.instance.this_zengyi.attack) * shield, damage, 3);
    }

    [Fact]
    public void a_boomerang_hits_the_same_enemy_again_on_its_next_throw()
    {
        start_run(6, arm_types.boomerang_blade);
        enemy e = target(3, 4, 0);
        // Raised to 1000 so three throws cannot kill it.
        e.this_enemy.maxhp = e.this_enemy.hp = 1000;
        boomerang_blade_object blade = Object.FindObjectOfType<boomerang_blade_object>();
        List<float> hits = new List<float>();
        // the first throw may hit within its first 0.2 s, a near hit that doesn't mark the enemy
        for (int throw_count = 0; throw_count < 3; throw_count++)
        {
            float hp = e.this_enemy.hp;
            Input.set_mouse(960, 540, true);
            commands.click("player/attack_button", "OnPointerDown", null);
            commands.frames(2);
            Input.set_mouse(960, 540, false);
            commands.click("player/attack_button", "OnPointerUp", null);
            // i == 0 forces at least one frame, since the flying flag may not be set yet right
            // after release. After that it waits while the blade flies, up to 300 frames.
            for (int i = 0; i < 300 && (blade.boomerang_blade_is_fly || i == 0); i++) commands.frames(1);
            hits.Add(hp - e.this_enemy.hp);
        }

        Assert.All(hits, hit => Assert.True(hit > 0));
    }

    [Fact]
    public void a_boomerang_throw_hits_each_enemy_it_passes_alike_and_talent_69_flies_at_any_attack_speed()
    {
        start_run(6, arm_types.boomerang_blade);
        enemy near = target(3, 5, 0);
        commands.spawn(3, 8, 0);
        // The second enemy is whichever one is not near.
        enemy far = System.Array.Find(Object.FindObjectsOfType<enemy>(), e => e != near);
        far.GetComponent<Pathfinding.AIPath>().maxSpeed = 0;
        boomerang_blade_object blade = Object.FindObjectOfType<boomerang_blade_object>();
        // talent 70 with 10 kill power: each hit x1.08; the blade pierces (a knocked back enemy is met twice)
        skill.instance.select_deskills.Add(70);
        p.kill_power = 10;
        // A pierce count of 3 lets one throw pass through both enemies.
        arm.instance.this_zengyi.through_num = 3;
        float near_hp = near.this_enemy.hp, far_hp = far.this_enemy.hp;
        shoot(2);
        for (int i = 0; i < 300 && (blade.boomerang_blade_is_fly || i == 0); i++) commands.frames(1);
        Assert.True(near_hp - near.this_enemy.hp > 0);
        // Each enemy is expected to lose the same amount to 3 decimals.
        Assert.Equal(near_hp - near.this_enemy.hp, far_hp - far.this_enemy.hp, 3);

        // talent 69: the flying blade shoots every 25 ticks less the attack speed bonus's share, at least every tick
        skill.instance.select_deskills.Add(69);
        // An attack speed bonus of 1 drives the shooting interval down to its floor. The checks
        // below require no new errors and the blade still flying past x 2.
        arm.instance.this_zengyi.attackspeed = 1;
        int errors = UnityEngine.Engine.errors.Count;
        shoot(2);
        commands.frames(10);
        Assert.Equal(errors, UnityEngine.Engine.errors.Count);
        Assert.True(blade.transform.position.x > 2);
    }

    [Fact]
    public void the_iron_rooms_three_talent_rounds_apply_what_is_chosen_and_the_owned_ones_can_be_viewed()
    {
        start_run();
        // the iron door raises the stage, then the player's iron room transition opens the panel
        p.now_guanqia = 2;
        // Clicks start_iron_comeover on the player model; the 40 frames after it give the scene
        // time to change.
        press("player/player_model1(Clone)", "start_iron_comeover");
        commands.frames(40);
        Assert.Equal("iron_room", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        for (int round = 0; round < 3; round++)
        {
            // Each of the three rounds takes the first option offered and confirms it.
            press("player/Canvas/select_deskill_plane/can_select_skill_plane/0");
            press("player/Canvas/select_deskill_plane/sure_button");
        }

        // The picks come in this order; the next checks are their effects: skill cd 750, max hp
        // 170 and storage_attack 0.3.
        Assert.Equal(new List<int> { 11, 1, 21 }, skill.instance.select_deskills);
        Assert.Equal(750, skill.instance.this_skill.cd);
        Assert.Equal(170, p.this_player.maxhp);
        Assert.Equal(0.3f, arm.instance.storage_attack, 3);
        // The pick panel is closed after the third confirm.
        Assert.False(skill.instance.select_deskill_plane.activeSelf);
        press("player/Canvas/have_deskill_plane_button");
        press("player/Canvas/have_deskill_plane/have_player_deskill_plane/0");
        // Opens the owned-talents view and checks the text for the first talent owned.
        Assert.StartsWith("生命+20", skill.instance.have_deskill_plane_info.text);
    }

    [Fact]
    public void a_fire_hit_may_burn_and_the_burn_ticks_shows_its_icon_and_expires()
    {
        // a stage whose weather (rain or snow would put the burn out) is not on
        start_run(seed: 3);
        enemy e = target(3, 5, 0);
        press("player/Canvas/skill_button");
        // fire arrows until one burns (each hit does at one in five)
        for (int i = 0; i < 30 && !buff.exist_buff(e.this_enemy.buff_list, buff_type.burn); i++) shoot(20);
        Assert.True(buff.exist_buff(e.this_enemy.buff_list, buff_type.burn));
        // Thirty frames let the burn icon appear under the enemy's buff_parent.
        commands.frames(30);
        Assert.Contains(e.buff_parent.GetComponentsInChildren<this_enemybuff>(), b => b.bufftype == buff_type.burn);
        float hp = e.this_enemy.hp;
        commands.frames(50);
        // 50 frames is one second, which is one burn tick of 2% of max hp; a max hp of 100 gives a
        // tick of 2.
        Assert.Equal(e.this_enemy.maxhp * 0.02f, hp - e.this_enemy.hp, 3);
        // Up to 40 more seconds for the burn to end.
        for (int i = 0; i < 40 && buff.exist_buff(e.this_enemy.buff_list, buff_type.burn); i++) commands.frames(50);
        Assert.False(buff.exist_buff(e.this_enemy.buff_list, buff_type.burn));
    }

    [Fact]
    public void in_rain_the_ice_needles_of_shenjis_skill_fly_a_tenth_larger()
    {
        start_run(3, arm_types.shenji_crossbow);
        Assert.True(Camera.main.GetComponent<camera_fllower>().rain_ps.isPlaying);
        // 冰针, as its pick leaves it
        skill.instance.select_deskills.Add(103);
        press("player/Canvas/skill_button");
        launcher[] needles = Object.FindObjectsOfType<launcher>();
        // Six needles, each scaled 1.1 on x.
        Assert.Equal(6, needles.Length);
        Assert.All(needles, n => Assert.Equal(1.1f, n.transform.localScale.x, 3));
    }

    [Fact]
    public void every_status_an_enemy_shot_gives_shows_its_icon_on_the_player_until_it_ends()
    {
        start_run(seed: 3);
        target(3, 8, 0);
        int errors = UnityEngine.Engine.errors.Count;
        buff_type[] kinds = { buff_type.poison, buff_type.burn, buff_type.slow, buff_type.unstrong, buff_type.palsy, buff_type.shackles, buff_type.parasitic };
        // All seven statuses are added at once as if from an enemy shot, one icon each.
        foreach (buff_type t in kinds) buff.add_buff(p.this_player.buff_list, t, launcher_form.enemy);
        commands.frames(3);
        Transform icons = GameObject.Find("player/Canvas/buff").transform;
        Assert.Equal(kinds.Length, icons.childCount);
        Assert.Equal(errors, UnityEngine.Engine.errors.Count);
        // a burn's fire may burn again, one time in five
        for (int i = 0; i < 40 && icons.childCount > 0; i++) commands.frames(50);
        Assert.Equal(0, icons.childCount);
    }

    [Fact]
    public void a_refreshed_slow_or_weakness_wears_off_to_the_stats_it_found_and_a_parasite_heals_the_other_side_every_second()
    {
        start_run();
        enemy e = target(3, 8, 0);
        float speed = p.this_zengyi.movespeed, attack = arm.instance.this_zengyi.attack;
        buff.add_buff(p.this_player.buff_list, buff_type.slow, launcher_form.enemy);
        buff.add_buff(p.this_player.buff_list, buff_type.unstrong, launcher_form.enemy);
        // the slow refreshed at its tick 50, the weakness once its penalty is over
        commands.frames(50);
        buff.add_buff(p.this_player.buff_list, buff_type.slow, launcher_form.enemy);
        commands.frames(110);
        buff.add_buff(p.this_player.buff_list, buff_type.unstrong, launcher_form.enemy);
        commands.frames(300);
        // After every refresh has worn off, speed and attack must be back to the values read
        // before the first status.
        Assert.Equal(speed, p.this_zengyi.movespeed, 3);
        Assert.Equal(attack, arm.instance.this_zengyi.attack, 3);

        e.this_enemy.hp = 1;
        buff.add_buff(p.this_player.buff_list, buff_type.parasitic, launcher_form.enemy);
        commands.frames(160);
        // 160 frames is 3.2 s, which covers three whole seconds of 3 heal each: 1 + 3 × 3 = 10.
        Assert.Equal(1 + 3 * 3, e.this_enemy.hp, 3);
        Object.Destroy(e.gameObject);
        // The enemy is destroyed and the parasite is added again; with no other side left, no
        // error may follow.
        buff.add_buff(p.this_player.buff_list, buff_type.parasitic, launcher_form.enemy);
        commands.frames(60);
        Assert.Empty(UnityEngine.Engine.errors);
    }

    [Fact]
    public void the_grassland_thorns_hurt_who_stands_in_them_and_the_thorn_floor_slows()
    {
        start_run();
        enter("attack1_caoyuan");
        foreach (enemy e in Object.FindObjectsOfType<enemy>()) Object.Destroy(e.gameObject);
        // The player is moved onto the object looked up by that name in the room.
        GameObject.Find("player").transform.position = GameObject.Find("地刺").transform.position;
        float hp = p.this_player.hp;
        // 16 frames is expected to deal exactly one hit of 5, scaled by the player's physical
        // shield.
        commands.frames(16);
        Assert.Equal(hp - 5 * shield.shield_find_element_num(p.this_player.shield_list, elements.physical), p.this_player.hp, 3);
        GameObject.Find("player").transform.position = new Vector3(0, 0, 0);
        commands.frames(2);
        // Two frames after stepping off, the hurt buff is gone.
        Assert.False(buff.exist_buff(p.this_player.buff_list, buff_type.ground_thorn_hurt));

        float speed = p.this_zengyi.movespeed;
        GameObject.Find("player").transform.position = GameObject.Find("荆棘地面").transform.position;
        commands.frames(2);
        // Standing on the other named object lowers move speed by exactly 0.5.
        Assert.Equal(speed - 0.5f, p.this_zengyi.movespeed, 3);
    }

    [Fact]
    public void a_cask_struck_by_the_axe_blows_up_and_hurts_who_walks_into_it()
    {
        start_run(4, arm_types.axe, seed: 11);
        enter("attack1_duanjianshanzhuang");
        foreach (enemy e in Object.FindObjectsOfType<enemy>()) Object.Destroy(e.gameObject);
        GameObject cask = GameObject.Find("酒桶");
        GameObject.Find("player").transform.position = cask.transform.position;
        commands.frames(2);
        Input.set_mouse(960, 540, true);
        press("player/attack_button", "OnPointerDown");
        Input.set_mouse(960, 540, false);
        // One axe swing at the cask while the player stands on it.
        press("player/attack_button", "OnPointerUp");
        commands.frames(5);
        // The player steps off before the hp is sampled and then steps back on, so the only hurt
        // measured is from walking into the cask.
        GameObject.Find("player").transform.position = new Vector3(0, 0, 0);
        commands.frames(2);
        float hp = p.this_player.hp;
        GameObject.Find("player").transform.position = cask.transform.position;
        commands.frames(2);
        Assert.Equal(hp - 5 * shield.shield_find_element_num(p.this_player.shield_list, elements.physical), p.this_player.hp, 3);
        commands.frames(40);
        // Forty frames later the cask object has been destroyed.
        Assert.True(cask == null);
    }

    [Fact]
    public void with_talent_34_an_axe_skill_kill_throws_a_new_axe_at_the_enemy_nearest_the_killed_one()
    {
        start_run(4, arm_types.axe);
        // The first enemy at (3, −8) also clears the room; two more come at (3, 0) and (3, 4).
        target(3, 3, -8);
        commands.spawn(3, 3, 0);
        commands.spawn(3, 3, 4);
        enemy killed = null;
        foreach (enemy e in Object.FindObjectsOfType<enemy>())
        {
            e.GetComponent<Pathfinding.AIPath>().maxSpeed = 0;
            // The one at y near 0 is the kill. Its hp of 10 lets the skill kill it.
            if (Mathf.Abs(e.transform.position.y) < 1) killed = e;
        }
        killed.this_enemy.hp = 10;
        skill.instance.select_deskills.Add(34);
        press("player/Canvas/skill_button");
        commands.frames(20);
        Assert.True(killed == null);
        // the one 4 above, not the one 8 below
        Assert.Contains(Object.FindObjectsOfType<skill_object>(), a => a.id == 4 && Mathf.Abs(a.transform.eulerAngles.z - 90) < 1);
    }

    [Fact]
    public void the_glacier_ice_box_breaks_into_six_shards_once_however_often_it_is_shot()
    {
        start_run(5, arm_types.magic_stone, seed: 17);
        enter("attack1_bingchuan");
        foreach (enemy e in Object.FindObjectsOfType<enemy>()) Object.Destroy(e.gameObject);
        GameObject box = GameObject.Find("冰箱");
        // the player faces left: the stones fly into the box, several within its last second
        GameObject.Find("player").transform.position = box.transform.position + new Vector3(3, 0, 0);
        commands.frames(2);
        HashSet<launcher> shards = new HashSet<launcher>();
        Input.set_mouse(960, 540, true);
        commands.click("player/attack_button", "OnPointerDown", null);
        for (int i = 0; i < 40; i++)
        {
            commands.frames(1);
            // Launchers with id 999 are collected into a set over 40 frames, so a shard seen on
            // many frames counts once.
            shards.UnionWith(System.Array.FindAll(Object.FindObjectsOfType<launcher>(), l => l.this_launcher.id == 999));
        }
        Input.set_mouse(960, 540, false);
        commands.click("player/attack_button", "OnPointerUp", null);
        Assert.Equal(6, shards.Count);
    }

    [Fact]
    public void shenjis_gang_air_takes_hits_first_and_the_summoned_stones_shoot_until_the_cooldown_ends()
    {
        start_run(5, arm_types.magic_stone);
        float life = p.this_player.hp;
        launcherclass.all_pain(GameObject.Find("player"), 5, elements.physical);
        // A hit of 5 leaves 15 gang air, so it started at 20; hp is untouched.
        Assert.Equal(15, p.this_player.gang_air, 3);
        Assert.Equal(life, p.this_player.hp);
        launcherclass.all_pain(GameObject.Find("player"), 20, elements.physical);
        // A hit of 20 takes the remaining 15 from gang air, so 5 reaches hp, scaled by the shield.
        Assert.Equal(life - 5 * shield.shield_find_element_num(p.this_player.shield_list, elements.physical), p.this_player.hp, 3);
        // the spent gang air holds no debt: a hit straight after takes only its own damage
        launcherclass.all_pain(GameObject.Find("player"), 5, elements.physical);
        Assert.Equal(life - 10 * shield.shield_find_element_num(p.this_player.shield_list, elements.physical), p.this_player.hp, 3);

        enemy e = target(3, 5, 0);
        float hp = e.this_enemy.hp;
        press("player/Canvas/skill_button");
        // The skill summons two stones; the first hit from them must be 1.5.
        Assert.Equal(2, Object.FindObjectsOfType<summon>().Length);
        float damage = first_hit(e, hp, 60);
        Assert.Equal(1.5f, damage, 3);
        press("player/Canvas/skill_button");
        // A second press during the cooldown adds no stones.
        Assert.Equal(2, Object.FindObjectsOfType<summon>().Length);
        // After 520 frames the stones are gone; 500 more frames let the skill be used again.
        commands.frames(520);
        Assert.Empty(Object.FindObjectsOfType<summon>());
        commands.frames(500);
        press("player/Canvas/skill_button");
        Assert.Equal(2, Object.FindObjectsOfType<summon>().Length);
    }

    [Fact]
    public void a_huodou_summon_holds_still_through_its_attack_and_then_moves_again()
    {
        start_run();
        // Summon 3 is expected to be a huodou; the cast below fails if it is not.
        summon.summon_creat(3);
        commands.frames(80);
        huodou_summon h = (huodou_summon)Object.FindObjectOfType<summon>().this_summon;
        Assert.True(h.can_move);
        target(3, 5, 0);
        // The attack is made due at once. The huodou must not move while the attack plays and must
        // move again 40 frames later.
        h.attackspeed_time = h.attackspeed;
        commands.frames(5);
        Assert.True(h.creature_gameobject.GetComponent<Animator>().GetBool("attack"));
        Assert.False(h.can_move);
        commands.frames(40);
        Assert.True(h.can_move);
    }

    [Fact]
    public void kui_dashes_on_space_untouchable_and_wanhuas_skill_spends_life_power_on_every_enemy()
    {
        start_run(7, arm_types.fast_sword);
        Vector3 from = p.transform.position;
        // Space starts the dash. The player is invincible 2 frames later and no longer 20 frames
        // after that, having moved more than 3.
        Input.press(KeyCode.Space);
        commands.frames(2);
        Assert.True(p.this_player.invincible);
        commands.frames(20);
        Assert.False(p.this_player.invincible);
        Assert.True(Vector3.Distance(from, p.transform.position) > 3);
        // the dash cools down 4 s: Space again before then does nothing
        Input.press(KeyCode.Space);
        commands.frames(2);
        Assert.False(p.this_player.invincible);

        // A second run in the same test, now as wanhua. The extra enemy at (−5, 0) makes two
        // enemies for the skill to reach.
        start_run(2, arm_types.magic_plant);
        enemy e = target(3, 5, 0);
        commands.spawn(17, -5, 0);
        float hp = e.this_enemy.hp;
        press("player/Canvas/skill_button");
        // After the skill, wanhua_lifepower reads 70, each enemy has lost 10 hp and the skill
        // button is disabled.
        Assert.Equal(70, skill.instance.wanhua_lifepower);
        Assert.Equal(hp - 10, e.this_enemy.hp, 3);
        Assert.False(skill.instance.skill_button.enabled);
    }

    [Fact]
    public void kuis_skill_kill_with_talents_153_155_163_costs_a_fifth_of_max_life_and_its_huodou_lives_its_bonus_and_heals_once()
    {
        start_run(7, arm_types.fast_sword);
        enemy e = target(3, 2, 0);
        e.this_enemy.hp = 10;
        skill.instance.select_deskills.AddRange(new[] { 153, 155, 163 });
        p.player_summonzengyi.lifetime_value = 5;
        // Effective max life is base × (1 + percent bonus) + flat bonus. A cost of a fifth of it
        // leaves 0.8, so 150 becomes 120.
        float max_life = p.this_player.maxhp * (1 + p.this_zengyi.maxhp) + p.this_zengyi.maxhp_value;
        int huodous = huodou_summon.summon_num;
        press("player/Canvas/skill_button");
        commands.frames(40);
        Assert.Equal(max_life * 0.8f, p.this_player.maxhp * (1 + p.this_zengyi.maxhp) + p.this_zengyi.maxhp_value, 3);

        // huodou lives 40 s and the bonus 5 more; its last 4/3 s play its death
        summon huodou = Object.FindObjectOfType<summon>();
        Assert.Equal(huodous + 1, huodou_summon.summon_num);
        // At 39 s it is still short of its 45 s total, so the death animation has not started.
        huodou.life_time = 39;
        commands.frames(2);
        Assert.False(huodou.this_summon.creature_gameobject.GetComponent<Animator>().GetBool("dead"));
        p.this_player.hp = 50;
        // Killing the huodou at player hp 50 heals 5 once, to 55, and lowers summon_num back to
        // its earlier count.
        huodou.this_summon.hp = 0;
        commands.frames(3);
        Assert.Equal(huodous, huodou_summon.summon_num);
        Assert.Equal(55, p.this_player.hp, 3);
    }

    [Fact]
    public void a_death_revives_once_with_talent_89_then_shows_the_dead_panel_and_pays_souls_durability_and_achievements()
    {
        start_run(2, arm_types.magic_plant);
        p.now_guanqia = 5;
        press("player/player_model2(Clone)", "start_iron_comeover");
        commands.frames(40);
        // Picks 0, 2 and then 0 over the three rounds; together these include talent 89.
        press("player/Canvas/select_deskill_plane/can_select_skill_plane/0");
        press("player/Canvas/select_deskill_plane/sure_button");
        press("player/Canvas/select_deskill_plane/can_select_skill_plane/2");
        press("player/Canvas/select_deskill_plane/sure_button");
        press("player/Canvas/select_deskill_plane/can_select_skill_plane/0");
        press("player/Canvas/select_deskill_plane/sure_button");
        Assert.Contains(89, skill.instance.select_deskills);
        player_data before = player_data.load_player_data();

        launcherclass.all_pain(GameObject.Find("player"), 999, elements.physical);
        commands.frames(2);
        // The first lethal hit revives the player at 10% of max hp.
        Assert.Equal(p.this_player.maxhp * 0.1f, p.this_player.hp, 3);
        // a revival is no death: the run's save stays and the death music does not play
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(data_dir, "game_data", "last_game_data.bin")));
        Assert.NotEqual(GameObject.Find("data_transf").GetComponent<player_music>().dead_music, GameObject.Find("data_transf").GetComponent<AudioSource>().clip);
        p.money = 7;
        // Money and an item in the bag are set up so the soul total is known: money plus num ×
        // price of every item.
        de_prop.get_de_prop(10);
        int souls = p.money;
        foreach (item i in p.real_bag.bag_item) souls += i.num * i.price;
        launcherclass.all_pain(GameObject.Find("player"), 999, elements.physical);
        commands.frames(2);

        Assert.Null(GameObject.Find("player"));
        // The dead panel's text is its prefix followed by the soul total, compared after trimming.
        Assert.Equal("灵魂碎片为:" + souls, GameObject.Find("dead_reward_text").GetComponent<UnityEngine.UI.Text>().text.Trim());
        player_data after = player_data.load_player_data();
        Assert.Equal(before.fragment_souls + souls, after.fragment_souls);
        // The death also costs 5 durability and sets achievement 8's progress to 1.
        Assert.Equal(before.wanhua_durability - 5, after.wanhua_durability);
        Assert.Equal(1, achievement_data.load_achievement()[8].now_progress);
    }

    [Fact]
    public void only_wanhua_gains_strength_by_standing_still()
    {
        foreach (int id in new[] { 1, 2 })
        {
            start_run(id, id == 1 ? arm_types.bow : arm_types.magic_plant);
            // Five frames of movement, then the axis is released. The attack is read while
            // standing and checked again after 160 frames of standing still.
            Input.set_axes(1, 0);
            commands.frames(5);
            Input.set_axes(0, 0);
            float attack = arm.instance.this_zengyi.attack;
            commands.frames(160);
            // Only id 2 gains 0.15 attack; id 1's attack must be unchanged.
            Assert.Equal(id == 2 ? attack + 0.15f : attack, arm.instance.this_zengyi.attack, 3);
        }
    }
}
