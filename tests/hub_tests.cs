/*
 * Plays the hub scene's jobs end to end. Each test seeds the save files, calls enter_hub to load
 * scene 2 as scene 1 leaves it, and moves the player by holding the move axes for a counted number
 * of frames. It then clicks named UI paths and checks both the text on screen and what was written
 * back to the save files. Save edits go through saved_player or the data classes' load and save
 * before enter_hub, so the hub opens on that state. The base class gives each test its own empty
 * save folder, and the assembly attribute runs the tests one at a time.
 */
using System.Linq;
using gameobjects;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The hub's jobs, played from scene 2 as the host builds it (layout: host/hub_scene.cs).</summary>
public class hub_tests : game_test
{
    /// <summary>Scene 2 as scene 1 leaves it: the menu's name saved, a character and weapon chosen, an ordinary game.</summary>
    static player_role enter_hub(int id = 1, bool intro_seen = true, int skin_id = 0)
    {
        // The global flags are written to the save folder before the world starts. intro_seen
        // becomes is_first_plot, which the intro test sets to false to get the opening dialogue.
        global_data g = global_data.load_global_data();
        g.is_new_player = false;
        g.player_name = "阿青";
        g.is_first_plot = intro_seen;
        global_data.save_global_data(g);
        world.start();
        commands.frames(2);
        // These hand-off fields carry scene 1's choices into scene 2. The first test uses id 2
        // with skin 1 and expects zhujue to get that skin's animator controller.
        datatransf_script.instance.id = id;
        datatransf_script.instance.first_arm = arm_types.bow;
        datatransf_script.instance.skin_id = skin_id;
        datatransf_script.instance.game_mode = game_modes.ordinary;
        // Scene 2 gets two frames to build, and the load must log no engine errors before the test
        // goes on.
        SceneManager.LoadScene(2);
        commands.frames(2);
        Assert.Empty(Engine.errors);
        return Object.FindObjectOfType<player_role>();
    }

    /// <summary>Holds the move axes for some frames (0.26 units a frame), then lets go.</summary>
    static void walk(int h, int v, int frames)
    {
        // At 0.26 units a frame, 12 frames move about 3.1 units. One more frame runs with the axes
        // back at zero before the caller checks anything.
        commands.run("axis " + h + " " + v);
        commands.frames(frames);
        commands.run("axis 0 0");
        commands.frames(1);
    }

    static void click(string path) => commands.run("click " + path);
    static string text(string path) => commands.find(path).GetComponent<Text>().text;
    static bool shown(string path) => commands.find(path).activeInHierarchy;
    static string tip => datatransf_script.instance.tips_ui.text;

    /// <summary>Presses the dialogue box until it closes; returns the first line shown.</summary>
    static string read_dialogue()
    {
        string first = text("Canvas/talk_text_box/talk_string");
        // The loop is capped at 20 clicks so a box that never closes ends the loop instead of
        // hanging the test. The first line is read before any click advances the dialogue.
        for (int i = 0; i < 20 && shown("Canvas/talk_text_box"); i++) click("Canvas/talk_text_box");
        return first;
    }

    /// <summary>
    /// Loads, edits and saves the player save in one step. Tests call it before enter_hub so the
    /// hub opens on the edited values.
    /// </summary>
    static player_data saved_player(System.Action<player_data> change)
    {
        player_data data = player_data.load_player_data();
        change(data);
        player_data.save_player_data(data);
        return data;
    }

    [Fact]
    public void walking_to_an_npc_shows_its_prompt_and_walking_away_hides_it()
    {
        // Character 2 with skin 1 leaves the 万华 object inactive.
        enter_hub(id: 2, skin_id: 1);

        Assert.False(commands.find("万华").activeSelf);
        Assert.Equal("wanhua_skin1_xianzi_controller", GameObject.Find("zhujue").GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.False(shown("Canvas/xiangzi_button"));
        // 12 frames right (about 3.1 units) bring the box into range, shown by its button and
        // tips. 8 more frames (20 in all, about 5.2 units) take the player out of range, and x > 5
        // confirms the distance.
        walk(1, 0, 12);
        Assert.True(shown("Canvas/xiangzi_button"));
        Assert.True(shown("xiangzi/tips"));
        walk(1, 0, 8);
        Assert.False(shown("Canvas/xiangzi_button"));
        Assert.False(shown("xiangzi/tips"));
        Assert.True(GameObject.Find("player_role").transform.position.x > 5f);
    }

    [Fact]
    public void the_intro_plays_once_and_its_last_line_lifts_the_black_cover()
    {
        // intro_seen false saves is_first_plot as false, so the black cover and the opening
        // dialogue show.
        enter_hub(intro_seen: false);

        Assert.True(shown("Canvas/first_plot_black_plane"));
        Assert.Contains("元嘉十年", read_dialogue());
        Assert.False(shown("Canvas/first_plot_black_plane"));
        // Reading the dialogue to its end saves is_first_plot as true, and reloading scene 2
        // afterwards shows no dialogue box.
        Assert.True(global_data.load_global_data().is_first_plot);

        SceneManager.LoadScene(2);
        commands.frames(2);
        Assert.False(shown("Canvas/talk_text_box"));
    }

    [Fact]
    public void talking_to_fengu_shows_each_unused_line_once_with_the_plot_line_polt_data_opens()
    {
        // Setting fengu_polt_process[0] to 1 before entering opens the plot line that the last
        // assert looks for.
        polt_data polt = polt_data.load_polt_data();
        polt.fengu_polt_process[0] = 1;
        polt_data.save_polt_data(polt);
        enter_hub(id: 3);
        // Walking right then up, 12 frames each, puts the player where 焚谷's talk button is
        // clicked.
        walk(1, 0, 12);
        walk(0, 1, 12);

        // Six talks in a row are expected to give six distinct lines, so no line repeats within
        // six. Each line starts with the coloured speaker tag, and one of them is the opened plot
        // line.
        var lines = Enumerable.Range(0, 6).Select(_ => { click("Canvas/fengu_talk_button"); return read_dialogue(); }).ToList();

        Assert.Equal(6, lines.Distinct().Count());
        Assert.All(lines, l => Assert.StartsWith("<color=#fc5e5e>焚谷</color>", l));
        Assert.Contains(lines, l => l.Contains("阳云，那个背叛我的人"));
    }

    [Fact]
    public void a_memory_card_section_and_a_side_story_each_cost_a_memory_fragment()
    {
        // Three fragments pay for the three unlocks that succeed below: 焚谷 section 0, then 残章
        // sections 2 and 0. The refused 焚谷 section 1 leaves the count alone, so it ends at 0.
        saved_player(d => d.memory_fragment = 3);
        enter_hub();
        // The walk is 77 frames right and 12 up. The main character's dialogue is read out before
        // the panel's memory-card button is clicked.
        walk(1, 0, 77);
        walk(0, 1, 12);
        click("Canvas/zhujue_talk_button");
        read_dialogue();
        click("Canvas/zhujue_plane/zhujue_memory_card_main_plane_open_button");

        click("Canvas/memory_card_main_plane/fengu");
        // Section 1 is refused while section 0 is still locked. Once section 0 is unlocked, its
        // button's text becomes the section's own text.
        click("Canvas/memory_card_child_plane/polt_name_buttons_parent/1");
        click("Canvas/memory_card_child_plane/polt_info_unlockbutton_parent/0");
        Assert.Equal("需要解锁完前一章才能解锁该章节", tip);
        click("Canvas/memory_card_child_plane/polt_name_buttons_parent/0");
        click("Canvas/memory_card_child_plane/polt_info_unlockbutton_parent/0");
        Assert.Equal("　　阳云·第一节。", text("Canvas/memory_card_child_plane/polt_info_unlockbutton_parent/0"));
        click("Canvas/memory_card_main_plane/canzhang");
        click("Canvas/memory_card_child_plane/polt_name_buttons_parent/2");
        click("Canvas/memory_card_child_plane/polt_info_unlockbutton_parent/0");

        Assert.Equal("　　残章三的记忆。", text("Canvas/memory_card_child_plane/polt_info_unlockbutton_parent/0"));
        click("Canvas/memory_card_child_plane/polt_name_buttons_parent/0");
        click("Canvas/memory_card_child_plane/polt_info_unlockbutton_parent/0");
        Assert.Equal("解锁葵对话", tip);
        // The expected end state is 焚谷 progress 1, 残章 progress {3, 1} and no fragments left.
        Assert.Equal(1, polt_data.load_polt_data().fengu_polt_process[0]);
        Assert.Equal(new[] { 3, 1 }, polt_data.load_polt_data().canzhang_polt_process);
        Assert.Equal(0, player_data.load_player_data().memory_fragment);
    }

    [Fact]
    public void a_finished_achievement_is_claimed_once_for_its_reward()
    {
        // Entry 5's progress is set to 10, the 10/10 the panel shows. The test expects button
        // child 4 to show that entry as 成就五 with a reward of one memory fragment.
        var list = achievement_data.load_achievement();
        list[5].now_progress = 10;
        achievement_data.save_achievement(list);
        enter_hub();

        click("Canvas/achievement_button");
        click("Canvas/achievement_plane/achievement_button_transform/4");
        Assert.Equal("成就五", text("Canvas/achievement_plane/achievement_name_text"));
        Assert.Equal("记忆碎片*1", text("Canvas/achievement_plane/achievement_reward_text"));
        Assert.Equal("进度10/10", text("Canvas/achievement_plane/achievement_process_text"));
        // The entry is claimed, reopened and claimed again. It is marked complete, and
        // memory_fragment ends at 1, not 2.
        click("Canvas/achievement_plane/complete_button");
        click("Canvas/achievement_plane/achievement_button_transform/4");
        click("Canvas/achievement_plane/complete_button");

        Assert.True(achievement_data.load_achievement()[5].is_complete);
        Assert.Equal(1, player_data.load_player_data().memory_fragment);
    }

    [Fact]
    public void the_workbench_restores_durability_for_ten_souls_a_point()
    {
        // Worked numbers: 焚谷's durability of 32 needs 180 souls at ten a point. That buys 18
        // points, bringing it to 50 and leaving 20 souls. The second button's repair then fails
        // with only 20 souls, so 万华 stays at 45.
        saved_player(d => { d.fengu_durability = 32; d.wanhua_durability = 45; d.fragment_souls = 200; });
        enter_hub();
        // 28 frames right, about 7.3 units, reach the workbench's repair button.
        walk(1, 0, 28);

        click("Canvas/repair_button");
        Assert.Equal("当前需要灵魂碎片：180", text("Canvas/repair_plan/need_"));
        click("Canvas/repair_plan/soul_repair");
        Assert.Equal("修复成功", tip);
        click("Canvas/repair_plan/soul_button2");
        click("Canvas/repair_plan/soul_repair");
        Assert.Equal("灵魂碎片不足", tip);

        player_data data = player_data.load_player_data();
        Assert.Equal(50, data.fengu_durability);
        Assert.Equal(45, data.wanhua_durability);
        Assert.Equal(20, data.fragment_souls);
    }

    [Fact]
    public void the_fox_exchanges_evidence_of_tiandi_and_souls_for_pets_and_fragments()
    {
        // Three evidence and 4000 souls: the flying pig takes two evidence (3 → 1). Item 6 takes
        // all 4000 souls for one memory fragment. Item 3 then fails for lack of evidence, so
        // bone_head stays false.
        saved_player(d => { d.evidence_of_tiandi = 3; d.fragment_souls = 4000; });
        enter_hub();
        walk(1, 0, 58);

        click("Canvas/select_reward_button");
        click("Canvas/select_reward_plan/getpassreward");
        click("Canvas/get_pass_reward_plan/reward_item1");
        Assert.Equal("随行宠物：飞猪\n需要两个天地之证兑换", text("Canvas/get_pass_reward_plan/reward_info_text"));
        click("Canvas/get_pass_reward_plan/sure_reward");
        click("Canvas/get_pass_reward_plan/reward_item6");
        click("Canvas/get_pass_reward_plan/sure_reward");
        click("Canvas/get_pass_reward_plan/reward_item3");
        click("Canvas/get_pass_reward_plan/sure_reward");
        Assert.Equal("天地之证不足", text("Canvas/get_pass_reward_plan/reward_info_text"));

        player_data data = player_data.load_player_data();
        Assert.True(data.fly_pig);
        Assert.False(data.bone_head);
        Assert.Equal(1, data.evidence_of_tiandi);
        Assert.Equal(0, data.fragment_souls);
        Assert.Equal(1, data.memory_fragment);
    }

    [Fact]
    public void reward_codes_the_local_one_once_and_a_known_server_code_for_its_fragments()
    {
        // ADKSJDNS is redeemed, then refused as already redeemed. HUBCODE1 adds 2 fragments, and
        // an unknown code fails. The totals on a fresh save (5 fragments, 1000 souls) mean the
        // first code gave 3 fragments and 1000 souls, and only its index 0 lands in reward_list.
        enter_hub();
        click("Canvas/setting_button");
        click("Canvas/setting_plan/reward_code");

        commands.run("type Canvas/reward_plane/reward_input ADKSJDNS");
        click("Canvas/reward_plane/up_reward_code_button");
        click("Canvas/reward_plane/up_reward_code_button");
        Assert.Equal("兑换失败，你已经兑换过该奖励了", tip);
        commands.run("type Canvas/reward_plane/reward_input HUBCODE1");
        click("Canvas/reward_plane/up_reward_code_button");
        Assert.Equal("兑换成功  获得2故事碎片", tip);
        commands.run("type Canvas/reward_plane/reward_input NOSUCHCODE");
        click("Canvas/reward_plane/up_reward_code_button");
        Assert.Equal("兑换失败", tip);

        player_data data = player_data.load_player_data();
        Assert.Equal(5, data.memory_fragment);
        Assert.Equal(1000, data.fragment_souls);
        Assert.Equal(new[] { 0 }, data.reward_list);
    }

    [Fact]
    public void fishing_a_cast_costs_souls_a_timed_press_lands_a_fish_and_the_basket_sells_it()
    {
        // A cast costs 50 of the 100 souls, which the save shows right after.
        saved_player(d => d.fragment_souls = 100);
        enter_hub();
        walk(0, 1, 16);
        walk(-1, 0, 23);
        click("Canvas/fish_button");
        click("Canvas/fish_plane/sure_fish_button");
        Assert.Equal(50, player_data.load_player_data().fragment_souls);

        // Waits up to 700 frames for the bite tip over the player; the next press starts the
        // timing bar.
        for (int i = 0; i < 700 && !shown("player_role/fish_tips_gameobject"); i++) commands.frames(1);
        click("Canvas/fish_button");
        // The bar's yellow and red lines mark the window: a press between them lands the fish.
        float start = 2.39f + commands.find("Canvas/fish_line_ui/yellow_fish_line").GetComponent<RectTransform>().offsetMax.y;
        float end = 2.39f + commands.find("Canvas/fish_line_ui/red_fish_line").GetComponent<RectTransform>().offsetMax.y;
        // The wait is the midpoint of the two line values, halved, divided by 0.02, minus one. For
        // example, start 1.0 and end 1.4 give 2.4 / 4 = 0.6, and 0.6 / 0.02 = 30, so 29 frames.
        commands.frames(Mathf.RoundToInt((start + end) / 4f / 0.02f) - 1);
        click("Canvas/fish_button");
        commands.frames(15);

        Assert.StartsWith("钓到了一条 ", text("Canvas/get_fish_plane/get_fish_text"));
        player_data caught = player_data.load_player_data();
        // Exactly one fish of the six kinds is expected. Its index in this array picks its price
        // from the table below, which uses the same order.
        int[] fish = { caught.lingli, caught.zhushayu, caught.heidaiyu, caught.changyu, caught.mujingyu, caught.landianyu };
        Assert.Equal(1, fish.Sum());

        click("Canvas/get_fish_plane/get_fish_plane_close_button");
        // Retraces the path (right 23, down 16), then goes 74 frames right to the basket.
        walk(1, 0, 23);
        walk(0, -1, 16);
        walk(1, 0, 74);
        click("Canvas/fish_reward_button");
        click("Canvas/fish_reward_plane/fish_reward_plane_transform/0");
        click("Canvas/get_fish_plane/sale_fish_reward_button");

        // For example, a caught zhushayu is index 1, price 120. Selling it is expected to leave
        // the basket empty and raise the souls from 50 to 170.
        int price = new[] { 35, 120, 80, 45, 170, 200 }[System.Array.IndexOf(fish, 1)];
        Assert.Equal("获得了" + price + "灵魂碎片", tip);
        Assert.Equal(50 + price, player_data.load_player_data().fragment_souls);
        Assert.Equal(0, commands.find("Canvas/fish_reward_plane/fish_reward_plane_transform").transform.childCount);
    }

    [Fact]
    public void the_magic_realm_gate_loads_scene_5_in_world_of_magic_sprite_mode()
    {
        enter_hub();
        // 20 frames left reach the gate's button. Two frames after the click let scene 5 become
        // active in the magic sprite mode.
        walk(-1, 0, 20);

        click("Canvas/world_of_magic_sprite_button");
        commands.frames(2);

        Assert.Equal(game_modes.world_of_magic_sprite, datatransf_script.instance.game_mode);
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void magic_realm_upgrades_are_bought_with_fragments()
    {
        // Five fragments: hp level 1 and 万华 life power level 1 together use all five. gang_air is
        // refused between those two purchases, so its level stays 0.
        saved_player(d => d.huanshuyaojing_fragment = 5);
        enter_hub();
        walk(1, 0, 58);
        click("Canvas/select_reward_button");
        click("Canvas/select_reward_plan/gethuanshuyaojingreward");

        click("Canvas/get_huanshuyaojing_reward_plan/get_huanshuyaojing_reward_currency_small_plan/hp");
        Assert.StartsWith("人偶生命强化LV1", text("Canvas/get_huanshuyaojing_reward_plan/get_huanshuyaojing_reward_currency_small_plan/hp_text"));
        click("Canvas/get_huanshuyaojing_reward_plan/character");
        click("Canvas/get_huanshuyaojing_reward_plan/get_huanshuyaojing_reward_character_small_plan/gang_air");
        Assert.Equal("幻术碎片数量不足", tip);
        click("Canvas/get_huanshuyaojing_reward_plan/get_huanshuyaojing_reward_character_small_plan/wanhua_life_power");

        Assert.Equal("幻术碎片：0", text("Canvas/get_huanshuyaojing_reward_plan/now_huanshuyaojing_fargment_num"));
        player_data data = player_data.load_player_data();
        Assert.Equal(1, data.hp_lv);
        Assert.Equal(1, data.wanhua_lifepower_lv);
        Assert.Equal(0, data.gang_air_remove_attack_lv);
    }

    [Fact]
    public void small_panels_the_box_the_jukebox_the_settings_and_closing_the_game()
    {
        // The box's text must show these 123 souls. A volume of -20 set on the slider must reach
        // the user settings save.
        saved_player(d => d.fragment_souls = 123);
        enter_hub();
        walk(1, 0, 12);

        click("Canvas/xiangzi_button");
        Assert.StartsWith("灵魂碎片为:123\n", text("Canvas/xiangzi_plan/xiangzi_text"));
        click("Canvas/music_button");
        click("Canvas/music_plane/music_transform/1");
        Assert.Equal("hub_music1", datatransf_script.instance.GetComponent<AudioSource>().clip.name);
        click("Canvas/setting_button");
        click("Canvas/setting_plan/continue_game");
        click("Canvas/setting_button");
        Assert.True(shown("Canvas/setting_plan"));
        commands.run("slide Canvas/setting_plan/volume_slider -20");
        Assert.Equal(-20f, user_settings_data.load_user_settings_data().music_volume);
        click("Canvas/setting_plan/close_game");

        // Closing the game is checked through Engine.quit_requested.
        Assert.True(Engine.quit_requested);
    }

    [Fact]
    public void the_pass_door_leaves_the_hub_for_scene_5()
    {
        enter_hub();
        // Walking down for 20 frames reaches the pass door; two more frames let scene 5 become the
        // active scene.
        walk(0, -1, 20);
        commands.frames(2);

        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
    }
}
