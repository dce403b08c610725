/*
 * Exercises the rest of the game end to end through four helpers. press clicks a UI path and waits
 * two frames. stand teleports the player and waits long enough for a door or trigger to act.
 * kill_all zeroes every enemy's hp, and close_talk clicks through an open dialogue. Most tests
 * begin from the inherited start_run, or from world.start() plus a direct scene load. They then
 * read the player_s, select_map and datatransf_script singletons, save files under data_dir, and
 * Engine.errors. The save checks reload records with the load_* methods, so they see what reached
 * disk rather than the live objects.
 */
using System.IO;
using gameobjects;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The rest of the game: tutorial, run clear, 幻术妖境 waves, settings, music, HUD, death, saves, encyclopedia, test rooms.</summary>
public class other_tests : run_test
{
    /// <summary>
    /// The player singleton is read again on each access, so it follows whichever player_s is
    /// current after a scene load.
    /// </summary>
    static player_s p => player_s.instance;
    static string scene_name => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Passes the path, method and arg on to commands.click, then runs two frames so the click's
    /// effects land before the caller asserts.
    /// </summary>
    static void press(string path, string method = null, string arg = null)
    {
        commands.click(path, method, arg);
        commands.frames(2);
    }

    /// <summary>The player set down by a door (or in one) until the game moves on.</summary>
    static void stand(float x, float y, int frames)
    {
        // Setting the transform skips walking. The frame count is how long the player stays for
        // the door or trigger to act.
        GameObject.Find("player").transform.position = new Vector3(x, y, 0);
        commands.frames(frames);
    }

    static void kill_all()
    {
        // Zero hp lets the game's own death handling remove the enemies. The five frames give it
        // time to update room state.
        foreach (enemy e in Object.FindObjectsOfType<enemy>()) e.this_enemy.hp = 0;
        commands.frames(5);
    }

    static void close_talk()
    {
        // Continue is clicked at most four times and stops once the dialogue hides. A short
        // dialogue costs no extra clicks, and one that never closes cannot loop forever.
        for (int i = 0; i < 4 && select_map.instance.talk_text.activeSelf; i++) press("player/talk_text/继续");
    }

    /// <summary>
    /// Per-run save files sit in the game_data subfolder of the test's data directory.
    /// </summary>
    string save_file(string name) => Path.Combine(data_dir, "game_data", name);

    [Fact]
    public void the_tutorial_leads_through_its_rooms_to_the_clear_room_and_marks_the_player_not_new()
    {
        world.start();
        commands.frames(3);
        press("Canvas/开始游戏");
        // Sixty frames let the tutorial's first scene load after the start click.
        commands.frames(60);
        Assert.Equal("first_player_caoyuan", scene_name);
        close_talk();
        // The point (11.2,0) is where the east door sits. It leads on only once the talk is closed
        // and, in fight rooms, the enemies are dead.
        stand(11.2f, 0, 40);
        Assert.Equal("first_player_attack1_caoyuan", scene_name);
        kill_all();
        close_talk();
        stand(11.2f, 0, 40);

        Assert.Equal("first_player_deskill_select_caoyuan", scene_name);
        close_talk();
        // Three rounds of picking the first offered skill and confirming leave three skills
        // selected.
        for (int round = 0; round < 3; round++)
        {
            press("player/Canvas/select_deskill_plane/can_select_skill_plane/0");
            press("player/Canvas/select_deskill_plane/sure_button");
        }
        Assert.Equal(3, skill.instance.select_deskills.Count);
        // The player stands at (-2,-3) to reach the room's pickups. After three pick presses the
        // player holds two of makings[1].
        stand(-2, -3, 3);
        for (int i = 0; i < 3; i++) press("player/Canvas/pick_sys_UI/pick");
        Assert.Equal(2, p.makings[1].num);
        stand(11.2f, 0, 40);

        Assert.Equal("first_player_iron_caoyuan", scene_name);
        // Arriving in the iron room has given 200 money and put accessorys[3] in the bag.
        Assert.Equal(200, p.money);
        Assert.Contains(p.accessorys[3], p.real_bag.bag_item);
        close_talk();
        stand(11.2f, 0, 40);
        Assert.Equal("first_player_shop_caoyuan", scene_name);
        close_talk();
        stand(11.2f, 0, 40);

        Assert.Equal("first_player_boss_caoyuan", scene_name);
        Assert.IsType<huodou>(Object.FindObjectOfType<enemy>().this_enemy);
        close_talk();
        kill_all();
        // After the boss dies, standing at (0,6) for 120 frames takes the exit to 通关房.
        stand(0, 6, 120);
        Assert.Equal("通关房", scene_name);
        Assert.Equal(game_modes.ordinary, datatransf_script.instance.game_mode);
        // Finishing the tutorial clears is_new_player in the global save and switches the mode to
        // ordinary.
        Assert.False(global_data.load_global_data().is_new_player);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void clearing_the_last_stage_sells_the_bag_for_souls_and_a_proof_then_the_iron_door_leads_to_the_menu()
    {
        start_run();
        // Stage 6 is set so that killing the boss counts as clearing the last stage.
        p.now_guanqia = 6;
        p.money = 40;
        bag.add_item_to_bag(p.real_bag.bag_item, 2, p.makings[1]);
        // The bag is worth two of makings[1] at its price. The souls must cover this on top of the
        // 40 coins already held.
        int bag_value = 2 * p.makings[1].price;
        enter("boss");
        kill_all();
        stand(0, 6, 120);

        Assert.Equal("通关房", scene_name);
        Assert.True(p.reward_UI_gameobject.activeSelf);
        // the coins of the boss are picked up on the way
        Assert.True(p.money >= 40 + bag_value);
        // The reward text begins with the soul total, and that total equals the final money after
        // the bag's sale.
        Assert.StartsWith("灵魂碎片为:" + p.money, p.reward_text.text);
        player_data data = player_data.load_player_data();
        // The saved record holds those souls and one proof, and the sale has emptied the bag.
        Assert.Equal(p.money, data.fragment_souls);
        Assert.Equal(1, data.evidence_of_tiandi);
        Assert.Empty(p.real_bag.bag_item);
        press("player/Canvas/reward_UI_gameobject/确定");
        // Confirming the reward and standing on the iron door returns to menu scene 0, and the
        // run's player object is gone.
        stand(0, 6, 120);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(GameObject.Find("player"));
        Assert.Empty(Engine.errors);
    }

    /// <summary>A run started from the hub's 幻术妖境 gate: scene 5 in world_of_magic_sprite mode until its one room is loaded.</summary>
    void start_magic_run()
    {
        world.start();
        // Seeding Random right after world.start fixes which realm room and which enemies the run
        // picks.
        Random.InitState(3);
        commands.frames(2);
        // Sets the fields that the hub fills in before the gate: character 1 with the bow in
        // world_of_magic_sprite mode.
        datatransf_script.instance.id = 1;
        datatransf_script.instance.first_arm = arm_types.bow;
        datatransf_script.instance.game_mode = game_modes.world_of_magic_sprite;
        Engine.load_scene_now(5);
        commands.frames(200);
    }

    [Fact]
    public void the_magic_realm_spawns_eleven_waves_then_its_boss_opens_the_door_and_the_fragments_are_saved()
    {
        start_magic_run();
        Assert.StartsWith("huanshuyaojing_", scene_name);
        // The realm's button starts the waves, and 30 frames let the first wave spawn.
        press("player/Canvas/huanshuyaojing_button");
        commands.frames(30);
        // Waves 1 to 11 each show wave/12 on the counter, have enemies present and keep the
        // transform door hidden. Thirty frames after each clear the next wave appears.
        for (int wave = 1; wave <= 11; wave++)
        {
            Assert.Equal(wave + "/12", p.huanshuyaojing_add_text.text);
            Assert.NotEmpty(Object.FindObjectsOfType<enemy>());
            Assert.False(GameObject.Find("huanshuyaojing_map_manager").GetComponent<huanshuyaojing_map_manager>().transform_door.activeSelf);
            kill_all();
            commands.frames(30);
        }
        // The twelfth wave holds the boss. Its class name with underscores removed must appear in
        // select_map's boss_name.
        enemy boss = Object.FindObjectOfType<enemy>();
        Assert.Equal(enemy_types.boss, boss.this_enemy.enemy_type);
        Assert.Contains(boss.this_enemy.GetType().Name.Replace("_", ""), select_map.instance.boss_name);
        kill_all();
        Assert.Equal("12/12", p.huanshuyaojing_add_text.text);
        Assert.True(GameObject.Find("transform_door").activeSelf);
        Assert.Empty(Engine.errors);

        // Leaving through the kill-self button on the settings' 其他 tab still saves the realm's
        // fragment, so the saved count is 1.
        press("player/Canvas/setting_button");
        press("player/Canvas/setting_plan/tabs/其他");
        press("player/Canvas/setting_plan/其他/kill_self_button");
        Assert.Equal(1, player_data.load_player_data().huanshuyaojing_fragment);
    }

    [Fact]
    public void each_setting_takes_effect_is_saved_and_is_back_after_a_restart()
    {
        start_run();
        press("player/Canvas/setting_button");
        // Opening settings pauses the game with timeScale 0. continue_game later restores it to 1.
        Assert.Equal(0, Time.timeScale);
        // These commands set values on named widgets. After continue and 60 frames, each value is
        // checked on its live effect: the mixer's main_volume, the FPS text, the pick panel alpha,
        // the left handle scale and the help line colour and width.
        commands.run("slide player/Canvas/setting_plan/声音/volume_slider -30");
        commands.run("toggle player/Canvas/setting_plan/显示/FPS_toggle on");
        commands.run("slide player/Canvas/setting_plan/显示/slider_change_pick_system_color_a 0.5");
        press("player/Canvas/setting_plan/tabs/显示");
        // A click on the alpha slider must not leave its is_pressed flag set.
        press("player/Canvas/setting_plan/显示/slider_change_pick_system_color_a");
        Assert.False(p.slider_change_pick_system_color_a.is_pressed);
        press("player/Canvas/setting_plan/显示/open_play_time_button");
        commands.run("toggle player/Canvas/setting_plan/操作/auto_aim_toggle off");
        commands.run("toggle player/Canvas/setting_plan/操作/reverse_bow_toggle on");
        commands.run("slide player/Canvas/setting_plan/操作/slider_change_left_handle 1.2");
        commands.run("slide player/Canvas/setting_plan/辅助线/green_slider 0.5");
        commands.run("slide player/Canvas/setting_plan/辅助线/helpline_length_slider 30");
        commands.run("slide player/Canvas/setting_plan/辅助线/helpline_width_slider 0.2");
        commands.run("toggle player/Canvas/setting_plan/辅助线/helpheart_toggle on");
        press("player/Canvas/setting_plan/continue_game");
        commands.frames(60);

        datatransf_script.instance.GetComponent<player_music>().global_mixer.GetFloat("main_volume", out float volume);
        Assert.Equal(-30, volume);
        Assert.True(datatransf_script.instance.FPS_text.gameObject.activeSelf);
        Assert.StartsWith("FPS:", datatransf_script.instance.FPS_text.text);
        Assert.Equal(0.5f, p.pick_sys_UI.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color.a);
        Assert.True(p.displayer_play_time_text.gameObject.activeSelf);
        Assert.False(datatransf_script.instance.is_auto_aim);
        Assert.False(p.attack_button.gameObject.activeSelf);
        Assert.Equal(1.2f, p.left_handle.transform.GetChild(0).localScale.x, 3);
        LineRenderer line = GameObject.Find("help_line").GetComponent<LineRenderer>();
        Assert.Equal(0.5f, line.startColor.g, 3);
        Assert.Equal(0.2f, line.startWidth, 3);
        Assert.False(p.helpline_toggle.isOn);
        Assert.Equal(1, Time.timeScale);

        // A second world.start rebuilds the menu, so the settings must come back from disk. They
        // are checked first on the saved record and the mixer, then on the player's widgets once
        // scene 5 loads.
        world.start();
        commands.frames(2);
        user_settings_data saved = user_settings_data.load_user_settings_data();
        Assert.Equal(-30, saved.music_volume);
        datatransf_script.instance.GetComponent<player_music>().global_mixer.GetFloat("main_volume", out volume);
        Assert.Equal(-30, volume);
        datatransf_script.instance.id = 1;
        datatransf_script.instance.first_arm = arm_types.bow;
        datatransf_script.instance.game_mode = game_modes.ordinary;
        Engine.load_scene_now(5);
        commands.frames(5);
        Assert.True(p.FPS_toggle.isOn);
        Assert.False(p.auto_aim_toggle.isOn);
        Assert.True(p.reverse_bow_toggle.isOn);
        Assert.True(p.helpheart_toggle.isOn);
        Assert.False(p.helpline_toggle.isOn);
        Assert.Equal(0.5f, p.green_slider.value, 3);
        Assert.Equal(30, p.helpline_length_slider.value, 3);
        Assert.Equal(0.2f, p.helpline_width_slider.value, 3);
        Assert.Equal(1.2f, p.slider_change_left_handle.value, 3);
        Assert.Equal(0.5f, p.slider_change_pick_system_color_a.value, 3);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void the_music_follows_the_room_and_the_boss_and_each_hit_sounds_on_a_free_source()
    {
        start_run(seed: 3);
        AudioSource music = datatransf_script.instance.GetComponent<AudioSource>();
        // Ordinary rooms play the clip named after the map's first biome plus _music. The boss
        // room switches to boss_music, and returning to attack1 restores the biome clip.
        string biome = select_map.instance.map_type_read[0];
        Assert.Equal(biome + "_music", music.clip.name);
        Assert.True(music.isPlaying);
        enter("boss");
        commands.frames(3);
        Assert.Equal("boss_music", music.clip.name);

        enter("attack1");
        commands.frames(30);
        // Four shots a second apart must leave deattack_clip on one of the effect sources. After
        // another 60 frames none of the sources is still playing.
        for (int i = 0; i < 4; i++)
        {
            shoot(20);
            commands.frames(60);
        }
        Assert.Contains(datatransf_script.instance.effect_audios, a => a.clip == p.deattack_clip);
        commands.frames(60);
        Assert.DoesNotContain(datatransf_script.instance.effect_audios, a => a.isPlaying);
        Assert.Equal(biome + "_music", music.clip.name);
    }

    [Fact]
    public void the_hud_shows_life_tips_popups_and_an_arrow_for_each_enemy_out_of_sight()
    {
        start_run();
        // At full life of 150 the hearts show specific sprites and slot 8 is fully transparent.
        // Dropping hp to 45 redraws hearts 2 and 3 and fills in a tip.
        Assert.Equal("150", p.hp_text.text);
        Assert.Equal(p.fengu_hert_images[4], p.hp_UI_heart[6].sprite);
        Assert.Equal(p.fengu_hert_images[2], p.hp_UI_heart[7].sprite);
        Assert.Equal(0, p.hp_UI_heart[8].color.a);
        p.this_player.hp = 45;
        commands.frames(2);
        Assert.Equal(p.fengu_hert_images[1], p.hp_UI_heart[2].sprite);
        Assert.Equal(p.fengu_hert_images[0], p.hp_UI_heart[3].sprite);
        Assert.NotEqual("", p.tip_text.text);

        // A prop spawned at the player's position can be picked at once. The popup then names
        // props[1].
        Object.Instantiate(p.props_perfab[1], GameObject.Find("player").transform.position, Quaternion.identity);
        commands.frames(3);
        press("player/Canvas/pick_sys_UI/pick");
        commands.frames(20);
        Assert.True(p.tanchuang_animator.gameObject.activeSelf);
        Assert.Equal("获得一个" + p.props[1].name, p.tanchuang_text.text);

        enter("attack1");
        commands.frames(30);
        Assert.Empty(p.enemy_UI_position_arrow);
        // From (-9,-30) the room's enemies are out of sight, so there is one arrow per enemy. Back
        // at (0,2) the list empties again.
        stand(-9, -30, 40);
        int enemies = Object.FindObjectsOfType<enemy>().Length;
        Assert.Equal(enemies, p.enemy_UI_position_arrow.Count);
        stand(0, 2, 40);
        Assert.Empty(p.enemy_UI_position_arrow);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void a_death_deletes_the_runs_save_and_the_dead_panel_and_the_back_buttons_lead_to_the_menu()
    {
        start_run();
        // start_run has written last_game_data.bin, and death deletes it within three frames.
        Assert.True(File.Exists(save_file("last_game_data.bin")));
        p.this_player.hp = 0;
        commands.frames(3);
        Assert.False(File.Exists(save_file("last_game_data.bin")));
        // The dead panel's 返回 button is pressed with its dead_start method, which leads back to
        // scene 0.
        press("dead_text(Clone)/返回", "dead_start");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        start_run();
        press("player/Canvas/setting_button");
        press("player/Canvas/setting_plan/tabs/其他");
        // back_menu from the paused settings returns to scene 0 with timeScale reset to 1 and the
        // player removed.
        press("player/Canvas/setting_plan/其他/back_menu");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("player"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void each_stage_start_saves_the_run_and_the_menus_continue_stays_disabled()
    {
        start_run();
        bag.add_item_to_bag(p.real_bag.bag_item, 3, p.makings[2]);
        bag.add_item_to_bag(p.de_prop_bag.bag_item, 2, p.de_props[9]);
        p.money = 12;
        // Stage 2 and scene 3 are set up so that standing on the exit at (0,6) starts a stage,
        // which writes last_game_data.
        p.now_guanqia = 2;
        Engine.load_scene_now(3);
        commands.frames(5);
        stand(0, 6, 120);

        last_game_data saved = last_game_data.load_last_game_data();
        Assert.Equal(1, saved.id);
        Assert.Equal(2, saved.now_guanqia);
        Assert.Equal(12, saved.money);
        // The bag is stored as parallel id and count arrays, so three of makings[2] become id 2
        // with count 3.
        Assert.Equal(new[] { 2 }, saved.real_bag_id);
        Assert.Equal(new[] { 3 }, saved.real_bag_num);
        Assert.Equal(select_map.instance.map_rooms.Count, saved.map_rooms_name.Length);
        Assert.Equal(select_map.instance.map_rooms[0].name, saved.map_rooms_name[0]);
        Assert.Equal(arm.instance.this_armobject.id, saved.this_armobject_id);
        Assert.Equal(select_map.instance.now_event, saved.now_event);
        // Loading the record back restores the de_prop bag to de_props[9] with a count of 2.
        last_game_data.load_data_to_player(saved);
        Assert.Equal(new item[] { p.de_props[9] }, p.de_prop_bag.bag_item);
        Assert.Equal(2, p.de_props[9].num);

        world.start();
        commands.frames(3);
        // The menu's continue button keeps the player in scene 0 and shows a tip instead of
        // resuming the saved run.
        press("Canvas/继续游戏");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("由于系统的变化该功能暂时无法使用", datatransf_script.instance.tips_ui.text);
    }

    [Fact]
    public void the_encyclopedias_tabs_switch_pages_and_its_handbook_lists_every_enemy_with_its_kind()
    {
        start_run();
        press("player/Canvas/setting_button");
        press("player/Canvas/setting_plan/tabs/伏魔录");
        GameObject book = GameObject.Find("baike_canvas");
        // Opening the 伏魔录 tab hides the settings panel. Closing the book brings the panel back
        // with time running.
        Assert.False(p.setting_plan.activeSelf);
        press("player/Canvas/baike_canvas/地图_tab");
        Assert.True(book.transform.Find("地图").gameObject.activeSelf);
        press("player/Canvas/baike_canvas/妖物图鉴_tab");
        Assert.False(book.transform.Find("地图").gameObject.activeSelf);
        Transform list = book.transform.Find("妖物图鉴/list");
        // The handbook lists 46 enemies. Entries 4 and 2 end their info text with two different
        // kind labels.
        Assert.Equal(46, list.childCount);
        press("player/Canvas/baike_canvas/妖物图鉴/list/4");
        Assert.EndsWith("(大妖/妖王)", book.transform.Find("妖物图鉴/enemy_info").GetComponent<UnityEngine.UI.Text>().text);
        press("player/Canvas/baike_canvas/妖物图鉴/list/2");
        Assert.EndsWith("(小妖)", book.transform.Find("妖物图鉴/enemy_info").GetComponent<UnityEngine.UI.Text>().text);
        press("player/Canvas/baike_canvas/关闭");
        Assert.True(p.setting_plan.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void the_test_panels_cheats_work_in_the_test_room_and_the_bug_king_talks_in_its_house()
    {
        world.start();
        commands.frames(2);
        // The test room is loaded by name just after the menu, outside any run.
        SceneManager.LoadScene("测试场");
        commands.frames(30);
        Assert.Equal("测试场", scene_name);
        Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("player").transform.position);
        press("player/Canvas/测试按钮");
        Assert.True(p.test_canvans.activeSelf);
        // commands.spawn adds an enemy. all_enemy_dead then removes it and counts one ordinary
        // kill.
        commands.spawn(3, 4, 0);
        press("player/Canvas/test_canvans/all_enemy_dead");
        commands.frames(3);
        Assert.Empty(Object.FindObjectsOfType<enemy>());
        Assert.Equal(1, p.kill_ordinary_num);
        press("player/Canvas/test_canvans/add_item_button");
        press("player/Canvas/test_canvans/add_item_plan/making");
        // The add-item panel takes a typed code and a slider count: M-3 with 2 gives two of
        // makings[3].
        commands.run("type player/Canvas/test_canvans/add_item_plan/additem_text M-3");
        commands.run("slide player/Canvas/test_canvans/add_item_plan/add_item_num_slider 2");
        press("player/Canvas/test_canvans/add_item_plan/add_item");
        Assert.Equal(2, p.makings[3].num);
        press("player/Canvas/test_canvans/max_evdience_of_tiandi");
        Assert.Equal(9999, player_data.load_player_data().evidence_of_tiandi);
        press("player/Canvas/test_canvans/hide_test_UI");
        Assert.False(commands.find("player/Canvas/测试按钮").activeSelf);

        SceneManager.LoadScene("bug小屋");
        // 260 frames let the bug house's king show its text and let the camera take it as its
        // target.
        commands.frames(260);
        GameObject king = GameObject.Find("bossbug王");
        Assert.NotEqual("", king.GetComponentInChildren<UnityEngine.UI.Text>().text);
        Assert.Equal(king.transform, Camera.main.GetComponent<camera_fllower>().trage_transform);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void the_test_panels_boss_room_button_takes_a_run_to_its_boss()
    {
        start_run();
        press("player/Canvas/测试按钮");
        // go_to_testroom during a run loads the current map's boss room and sets now_position to
        // that room's cell.
        press("player/Canvas/test_canvans/go_to_testroom");
        Assert.StartsWith("boss_", scene_name);
        Assert.Equal(rooms.find_bossroom(select_map.instance.map_rooms).position, p.now_position);
    }

    [Fact]
    public void the_test_room_loaded_during_a_run_keeps_the_runs_player()
    {
        start_run();
        player_s kept = p;
        // Loading the test room in the middle of a run must not make a second player. The same
        // player_s stays the singleton, and its skill, arm and select_map components stay the
        // instances.
        commands.load("测试场");
        commands.frames(30);
        Assert.Same(kept, player_s.instance);
        Assert.Same(kept, datatransf_script.instance.this_player);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player_s"));
        Assert.Same(kept.GetComponent<skill>(), skill.instance);
        Assert.Same(kept.GetComponentInChildren<arm>(), arm.instance);
        Assert.Same(kept.GetComponentInChildren<select_map>(), select_map.instance);
        Assert.Empty(Engine.errors);
    }
}
