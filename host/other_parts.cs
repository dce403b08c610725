// The rest of the game: the tutorial rooms' contents, the 幻术妖境 waves, and on the player prefab the settings panel,
// the HUD (life, tips, popups, enemy arrows, play timer), the run-clear reward panel, the encyclopedia (伏魔录) and
// the test panel; the test room "测试场" and the bug house "bug小屋".
using System.Collections.Generic;
using gameobjects;
using UnityEngine;
using UnityEngine.UI;

public static partial class world
{
    /// <summary>
    /// The tutorial's rooms (the remains to pick up before the blacksmith, the souls and the healing charm by the
    /// shop) and the 幻术妖境 rooms' wave holder.
    /// </summary>
    static partial void other_room_parts(string name, map_manager manager)
    {
        if (name == "first_player_deskill_select_caoyuan")
        {
            // 铁矿 x2 and 玉石: what the blacksmith's third accessory takes.
            lay(player_s.instance.makings_perfab[1], -3, -3);
            lay(player_s.instance.makings_perfab[1], -2, -3);
            lay(player_s.instance.makings_perfab[4], -1, -3);
        }
        if (name == "first_player_shop_caoyuan")
        {
            lay(money_prefab(), -3, -3).GetComponent<this_item>().money_num = 50;
            lay(player_s.instance.props_perfab[1], 3, -3);
        }
        if (name.StartsWith("huanshuyaojing_")) wave_holder();
    }

    static GameObject lay(GameObject prefab, float x, float y)
    {
        return Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    /// <summary>
    /// "huanshuyaojing_map_manager" (player_s and enemy find it by name): the exit door it opens after the last wave,
    /// the enemy prefab for the boss, and eleven wave groups (it draws eleven without repeats): each a
    /// huanshuyaojing_creat_enemy_manager whose children are the spawn points.
    /// </summary>
    static void wave_holder()
    {
        huanshuyaojing_map_manager waves = obj("huanshuyaojing_map_manager", null).AddComponent<huanshuyaojing_map_manager>();
        waves.transform_door = special_door("transform_door", "iron_door", new Vector3(0, 6, 0));
        waves.enemy_perfab = enemy_prefab();
        waves.all_creat_enemy_gameobjects = new List<GameObject>();
        GameObject effect = Engine.make_prefab(obj("creat_enemy_effect", null, typeof(SpriteRenderer), typeof(Animator)));
        for (int i = 0; i < 11; i++)
        {
            GameObject group = obj("wave" + i, null);
            huanshuyaojing_creat_enemy_manager spawner = group.AddComponent<huanshuyaojing_creat_enemy_manager>();
            spawner.enemy_perfab = enemy_prefab();
            spawner.creat_enemy_effect = effect;
            int count = 2 + i % 3;
            for (int p = 0; p < count; p++)
            {
                float angle = p * 2 * Mathf.PI / count;
                obj("point" + p, group).transform.localPosition = new Vector3(6 * Mathf.Cos(angle), 6 * Mathf.Sin(angle), 0);
            }
            waves.all_creat_enemy_gameobjects.Add(Engine.make_prefab(group));
        }
    }

    /// <summary>The player's settings, HUD, reward, 幻术妖境, encyclopedia and test parts, as the inspector has them.</summary>
    static partial void other_player_parts(GameObject player, player_s script, skill skill_script, arm arm_script)
    {
        GameObject canvas = player.transform.Find("Canvas").gameObject;
        skill_script.thisplayer_s = script;
        hud(canvas, script);
        settings_panel(canvas, script);
        reward_panel(canvas, script);
        wave_panel(canvas, script);
        encyclopedia(canvas, script.setting_plan);
        test_panel(canvas, script);
    }

    /// <summary>Life (the hp number and head), the rotating tip, the popup, the off-screen enemy arrow, money, the play timer and the first-start aim question.</summary>
    static void hud(GameObject canvas, player_s script)
    {
        script.hp_text = text("hp_text", canvas);
        script.hp_UI_head_image = obj("hp_UI_head_image", canvas).AddComponent<Image>();
        script.tip_text = text("tip_text", canvas);
        GameObject popup = hidden(obj("tanchuang", canvas, typeof(Image)));
        script.tanchuang_animator = popup.AddComponent<Animator>();
        script.tanchuang_text = text("tanchuang_text", popup);
        GameObject arrow = obj("UI_arrow", null);
        arrow.AddComponent<Image>().sprite = placeholder<Sprite>("UI_arrow");
        script.UI_arrow_perfab = Engine.make_prefab(arrow);
        if (script.money_num == null) script.money_num = text("money_num", canvas);
        script.displayer_play_time_text = hidden(text("displayer_play_time_text", canvas).gameObject).GetComponent<Text>();
        script.first_aim_tips = hidden(obj("first_aim_tips", canvas, typeof(Image)));
        text("Text", script.first_aim_tips, "是否使用自动瞄准？");
        script.use_aim_button = button("use_aim_button", script.first_aim_tips, "使用");
        script.no_use_aim_button = button("no_use_aim_button", script.first_aim_tips, "不使用");
    }

    /// <summary>
    /// The settings: the button that opens it (player_s.setting_button) and its panel: child 0 the tab bar (five tabs
    /// and 伏魔录), the five small panels (sound; display; controls; aim help; other: kill self, reset positions,
    /// back to the menu, quit), continue.
    /// </summary>
    static void settings_panel(GameObject canvas, player_s script)
    {
        button("setting_button", canvas, "设置", script.setting_button);
        GameObject plan = script.setting_plan = hidden(obj("setting_plan", canvas, typeof(Image)));
        GameObject tabs = obj("tabs", plan, typeof(Image));
        string[] names = { "声音", "显示", "操作", "辅助线", "其他" };
        script.setting_small_plan = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            int tab = i;
            button(names[i], tabs, names[i], () => script.small_setting_plan_display(tab));
            script.setting_small_plan[i] = hidden(obj(names[i], plan));
        }
        GameObject sound = script.setting_small_plan[0], display = script.setting_small_plan[1], controls = script.setting_small_plan[2];
        GameObject aim = script.setting_small_plan[3], other = script.setting_small_plan[4];
        script.volume_slider = range<Slider>("volume_slider", sound, -80, 0);
        script.FPS_toggle = obj("FPS_toggle", display).AddComponent<Toggle>();
        script.open_play_time_button = button("open_play_time_button", display, "显示计时");
        script.slider_change_pick_system_color_a = range<my_slider>("slider_change_pick_system_color_a", display, 0, 1);
        script.auto_aim_toggle = obj("auto_aim_toggle", controls).AddComponent<Toggle>();
        script.reverse_bow_toggle = obj("reverse_bow_toggle", controls).AddComponent<Toggle>();
        script.slider_change_left_handle = range<my_slider>("slider_change_left_handle", controls, 0.5f, 1.5f);
        script.slider_change_right_handle = range<my_slider>("slider_change_right_handle", controls, 0.5f, 1.5f);
        script.helpline_toggle = obj("helpline_toggle", aim).AddComponent<Toggle>();
        script.red_slider = range<Slider>("red_slider", aim, 0, 1);
        script.green_slider = range<Slider>("green_slider", aim, 0, 1);
        script.blue_slider = range<Slider>("blue_slider", aim, 0, 1);
        script.helpline_length_slider = range<Slider>("helpline_length_slider", aim, 0, 50);
        script.helpline_width_slider = range<Slider>("helpline_width_slider", aim, 0, 1);
        script.helpheart_toggle = obj("helpheart_toggle", aim).AddComponent<Toggle>();
        script.helpheart_length_slider = range<Slider>("helpheart_length_slider", aim, 0, 10);
        script.kill_self_button = button("kill_self_button", other, "自尽");
        script.enemy_reset_position_button = button("enemy_reset_position_button", other, "重置敌人位置");
        script.player_reset_position_button = button("player_reset_position_button", other, "重置人物位置");
        button("back_menu", other, "返回菜单", script.back_menu);
        button("close_game", other, "退出游戏", script.close_game);
        button("continue_game", plan, "继续游戏", script.continue_game);
    }

    static T range<T>(string name, GameObject parent, float min, float max) where T : Slider
    {
        T s = obj(name, parent).AddComponent<T>();
        s.minValue = min;
        s.maxValue = max;
        return s;
    }

    /// <summary>The panel get_reward fills at the run's end (the souls, the proof of heaven and earth), closed by reward_boolbutton.</summary>
    static void reward_panel(GameObject canvas, player_s script)
    {
        script.reward_UI_gameobject = hidden(obj("reward_UI_gameobject", canvas, typeof(Image)));
        script.reward_text = text("reward_text", script.reward_UI_gameobject);
        button("确定", script.reward_UI_gameobject, "确定", script.reward_boolbutton);
    }

    /// <summary>The 幻术妖境 wave count (fill image and "n/12") and the button that starts the waves; both shown by the wave room.</summary>
    static void wave_panel(GameObject canvas, player_s script)
    {
        script.huanshuyaojing_add_object = hidden(obj("huanshuyaojing_add_object", canvas));
        script.huanshuyaojing_add_image = obj("huanshuyaojing_add_image", script.huanshuyaojing_add_object).AddComponent<Image>();
        script.huanshuyaojing_add_text = text("huanshuyaojing_add_text", script.huanshuyaojing_add_object);
        script.huanshuyaojing_button = hidden(button("huanshuyaojing_button", canvas, "开始", script.start_huashuyaojing_wave).gameObject);
    }

    /// <summary>
    /// 伏魔录 (baike_canvas, opened from the settings' tab bar, which it hides while shown): seven tab pages, the kill
    /// count, and in the enemy handbook (page 3) the list of the enemy prefab's creatures, the picture and the kind.
    /// </summary>
    static void encyclopedia(GameObject canvas, GameObject settings)
    {
        GameObject book = hidden(obj("baike_canvas", canvas, typeof(Image)));
        UI_script shown = book.AddComponent<UI_script>();
        shown.collier_button = settings;
        baike_script baike = book.AddComponent<baike_script>();
        button("伏魔录", settings.transform.GetChild(0).gameObject, "伏魔录", shown.display_thisobject);
        string[] pages = { "人偶", "武器", "天赋", "妖物图鉴", "地图", "妖物", "系统" };
        System.Action[] tabs = { baike.fumolu_renou_button, baike.fumolu_arm_button, baike.fumolu_deskill_button, baike.fumolu_handbook_button,
            baike.fumolu_map_button, baike.fumolu_monster_button, baike.fumolu_system_button };
        baike.fumolu_small_tag_scroll = new GameObject[pages.Length];
        for (int i = 0; i < pages.Length; i++)
        {
            button(pages[i] + "_tab", book, pages[i], tabs[i]);
            baike.fumolu_small_tag_scroll[i] = hidden(obj(pages[i], book));
            text("title", baike.fumolu_small_tag_scroll[i], pages[i]);
        }
        GameObject handbook = baike.fumolu_small_tag_scroll[3];
        baike.sprite_handbook_pantent = obj("list", handbook).transform;
        Button entry = button("ordinary_text", null, "");
        baike.ordinary_text = Engine.make_prefab(entry.gameObject);
        baike.enemy_image = obj("enemy_image", handbook).AddComponent<Image>();
        baike.enemy_info = text("enemy_info", handbook);
        baike.test_enemy = enemy_prefab().GetComponent<enemy>();
        baike.kill_monster_num_text = text("kill_monster_num_text", book);
        button("关闭", book, "关闭", shown.hide_thisobject);
        wire(baike);
    }

    /// <summary>
    /// The test button ("测试按钮", player_s.test_button) and its panel (test_UI): kill all, the weapon's upgrades, items
    /// by type and number, the next stages' biome, the pets, kill power, the currencies, the boss room, hide.
    /// </summary>
    static void test_panel(GameObject canvas, player_s script)
    {
        button("测试按钮", canvas, "测试", script.test_button);
        GameObject panel = script.test_canvans = hidden(obj("test_canvans", canvas, typeof(Image)));
        test_UI test = panel.AddComponent<test_UI>();
        button("all_enemy_dead", panel, "敌人全灭", test.all_enemy_dead);
        button("update_thisarm", panel, "升级武器", test.update_thisarm);
        test.select_update_arm_plan = hidden(obj("select_update_arm_plan", panel));
        test.update_arm_buttons = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            int choice = i;
            test.update_arm_buttons[i] = button("update_arm" + i, test.select_update_arm_plan, "", () => test.update_arm_button(choice)).gameObject;
        }
        button("add_item_button", panel, "添加物品", test.add_item_button);
        test.add_item_plan = obj("add_item_plan", panel);
        button("prop", test.add_item_plan, "道具", test.prop_button);
        button("no_point_prop", test.add_item_plan, "无点数道具", test.no_point_prop_button);
        button("de_prop", test.add_item_plan, "被动道具", test.de_prop_button);
        button("making", test.add_item_plan, "材料", test.making_button);
        button("accessory", test.add_item_plan, "配件", test.accessory_button);
        test.item_text_list = styled_text("item_text_list", test.add_item_plan);
        test.additem_text = obj("additem_text", test.add_item_plan, typeof(Image)).AddComponent<InputField>();
        test.add_item_num_slider = range<Slider>("add_item_num_slider", test.add_item_plan, 1, 10);
        test.add_item_num_slider.wholeNumbers = true;
        test.add_item_num_slider.value = 1;
        test.add_item_num_text = text("add_item_num_text", test.add_item_plan, "1");
        button("add_item", test.add_item_plan, "添加", test.add_item);
        button("next_map_plan_display", panel, "下层地形", test.next_map_plan_display);
        test.next_map_plan = obj("next_map_plan", panel);
        string[] biome_names = { "森林", "草原", "冰川", "荒野", "断剑山庄", "火山", "神社" };
        for (int i = 0; i < biome_names.Length; i++)
        {
            int value = i + 1;
            button(biome_names[i], test.next_map_plan, biome_names[i], () => test.next_map_select(value));
        }
        button("all_follow_pet_get", panel, "全部伙伴", test.all_follow_pet_get);
        button("max_kill_power", panel, "满击杀力", test.max_kill_power);
        button("max_evdience_of_tiandi", panel, "满天地之证", test.max_evdience_of_tiandi);
        button("max_memory_fragment", panel, "满记忆碎片", test.max_memory_fragment);
        button("max_huanshuyaojing_fragment", panel, "满幻术碎片", test.max_huanshuyaojing_fragment);
        button("go_to_testroom", panel, "去首领房", test.go_to_testroom);
        button("special_button", panel, "特殊", test.special_button);
        button("deskill_all_open", panel, "全部天赋", test.deskill_all_open);
        button("hide_test_UI", panel, "隐藏", test.hide_test_UI);
    }

    // ---- the test room and the bug house ----
    static partial void register_other_scenes()
    {
        // No script loads these two by index; they follow the run's scenes.
        Engine.register_scene(100, "测试场", build_test_room);
        Engine.register_scene(101, "bug小屋", build_bug_house);
    }

    /// <summary>"测试场": the player on an empty floor with its map_manager (which skips doors and landing points there); enemies come by spawn.</summary>
    static void build_test_room()
    {
        // what the scene's inspector holds for a start straight into it: a character, its weapon, an ordinary game
        datatransf_script chosen = datatransf_script.instance;
        if (chosen.id == 0)
        {
            chosen.id = 1;
            chosen.first_arm = arm_types.bow;
            chosen.game_mode = game_modes.ordinary;
        }
        make_player();
        GameObject grid = obj("Grid", null);
        obj("Tilemap", grid).AddComponent<UnityEngine.Tilemaps.Tilemap>();
        map_manager manager = obj("map_manager", null).AddComponent<map_manager>();
        manager.talk_boards_perfab = talk_board();
        wire(manager);
        make_camera();
    }

    /// <summary>"bug小屋": its own camera, which follows "bossbug王" (bug_king: it wanders and talks in its text box every 5 s).</summary>
    static void build_bug_house()
    {
        GameObject camera = obj("Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        wire(camera.AddComponent<camera_fllower>()).trage_transform = null;
        GameObject grid = obj("Grid", null);
        GameObject king = obj("bossbug王", null, typeof(SpriteRenderer), typeof(BoxCollider2D));
        king.AddComponent<Rigidbody2D>().gravityScale = 0;
        bug_king script = king.AddComponent<bug_king>();
        script.left_tilemap = obj("left_tilemap", grid).AddComponent<UnityEngine.Tilemaps.Tilemap>();
        script.up_tilemap = obj("up_tilemap", grid).AddComponent<UnityEngine.Tilemaps.Tilemap>();
        script.down_tilemap = obj("down_tilemap", grid).AddComponent<UnityEngine.Tilemaps.Tilemap>();
        script.talk_box = text("talk_box", obj("Canvas", king));
    }
}
