// Scene 2, "Home": the hub. player_role and the objects its scripts find by name (the NPCs, the box, the workbench,
// the crystal, the fox, the basket, the gates), the hub's panels on the Canvas, the text assets of data/hub/,
// cover_display on the NPCs, the clouds of background, and the reward-code server stand-in the code box talks to.
//
// Layout (world units; the player, 1x1, starts at 0,0 and walks 13 a second):
//   y = 0: xiangzi 4, 工具台 8, 大妖水晶 12, 小狐妖 16, 鱼篓 20; 幻术妖境大门 at -6,0; pass_door at 0,-6
//   y = 4: 焚谷 4, 万华 8, 神机 12, 葵 16, 主角 20
//   the pond (layer "fish") at -6,6, 4x1: standing at x -8..-4, y 4..5 puts the rod's box over it
using UnityEngine;
using UnityEngine.UI;

public static partial class world
{
    /// <summary>The codes the reward-code server stand-in knows (code, id, num as gameobjects.reward_code).</summary>
    const string reward_codes = "[{\"code\":\"HUBCODE1\",\"id\":1,\"num\":2},{\"code\":\"HUBCODE2\",\"id\":2,\"num\":5}]";
    /// <summary>
    /// Created on the first hub build and reused by later builds, so every build hands the player
    /// the same server address.
    /// </summary>
    static reward_server codes_server;

    static void build_hub()
    {
        // The MainCamera tag is what lets Camera.main find this camera.
        GameObject camera = obj("Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        codes_server ??= new reward_server(reward_codes);

        GameObject player = obj("player_role", null, typeof(Rigidbody2D), typeof(BoxCollider2D));
        // No gravity and no rotation: the player moves only where its script pushes it, staying
        // upright.
        player.GetComponent<Rigidbody2D>().gravityScale = 0f;
        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        player_role role = player.AddComponent<player_role>();
        // The reward-code box sends its codes to this server's address.
        role.reward_code_server_url = codes_server.address;
        obj("zhujue", player, typeof(SpriteRenderer), typeof(Animator));
        role.fishing_rod = obj("fishing_rod", player, typeof(SpriteRenderer), typeof(Animator));
        role.can_fish_range_object = obj("can_fish_range_object", player);
        // The fishing check box is 1x1 and sits one unit above the player's origin. From the
        // pond's layout, a player at y 5 puts the box at y 5.5 to 6.5, over the pond's rows.
        role.can_fish_range_object.transform.localPosition = new Vector3(0f, 1f, 0f);
        role.can_fish_range = new Vector2(1f, 1f);
        // The fishing check only sees colliders on the "fish" layer. The pond below is put on that
        // same layer, so the two must change together.
        role.fish = 1 << LayerMask.NameToLayer("fish");
        role.fish_tips_gameobject = hidden(obj("fish_tips_gameobject", player, typeof(SpriteRenderer)));
        // Four placeholder controllers, one for each of indexes 0 to 3 in the array.
        role.player_roles_animator_controller = new RuntimeAnimatorController[4];
        for (int i = 0; i < 4; i++) role.player_roles_animator_controller[i] = placeholder<RuntimeAnimatorController>("player_role_controller" + i);
        // A single skin controller, at index 0.
        role.skin_animator_controller = new[] { placeholder<RuntimeAnimatorController>("wanhua_skin1_xianzi_controller") };

        GameObject pond = obj("池塘", null, typeof(BoxCollider2D));
        pond.layer = LayerMask.NameToLayer("fish");
        pond.transform.position = new Vector3(-6f, 6f, 0f);
        // A 4x1 box centred at -6,6 covers x -8 to -4 and y 5.5 to 6.5.
        pond.GetComponent<BoxCollider2D>().size = new Vector2(4f, 1f);
        // The box, workbench, fox and basket get prompt bubbles. The crystal, the gate and
        // pass_door do not, so they have no "tips" child.
        touchable("xiangzi", 4, 0, true);
        touchable("工具台", 8, 0, true);
        touchable("大妖水晶", 12, 0, false);
        touchable("小狐妖", 16, 0, true);
        touchable("鱼篓", 20, 0, true);
        touchable("幻术妖境大门", -6, 0, false);
        touchable("pass_door", 0, -6, false);
        // The five NPCs stand on the y 4 row, 4 units apart. Each gets a bubble and a
        // cover_display.
        foreach (var (name, x) in new[] { ("焚谷", 4), ("万华", 8), ("神机", 12), ("葵", 16), ("主角", 20) })
            touchable(name, x, 4, true).AddComponent<cover_display>();

        background sky = obj("background", null).AddComponent<background>();
        sky.start_creat_cloud = obj("start_creat_cloud", sky.gameObject);
        // Clouds start from this point, at x -30 and y 12.
        sky.start_creat_cloud.transform.position = new Vector3(-30f, 12f, 0f);
        // Two cloud prefabs, each given a placeholder sprite of its own name.
        sky.cloud_gameobjects = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject cloud = obj("cloud" + i, null, typeof(SpriteRenderer));
            cloud.GetComponent<SpriteRenderer>().sprite = placeholder<Sprite>("cloud" + i);
            sky.cloud_gameobjects[i] = Engine.make_prefab(cloud);
        }

        // 剧情与成就的文本
        role.fengu_polt_textassets = new TextAsset[4];
        // Four files, fengu_polt_0 to fengu_polt_3, filled in index order.
        for (int i = 0; i < 4; i++) role.fengu_polt_textassets[i] = data("hub/fengu_polt_" + i + ".txt");
        role.polt_canzhang_name_textasset = data("hub/polt_canzhang_name.txt");
        role.polt_canzhang_info_textasset = data("hub/polt_canzhang_info.txt");
        role.achievement_name_textasset = data("hub/achievement_name.txt");
        role.achievement_info_textasset = data("hub/achievement_info.txt");
        role.achievement_reward_textasset = data("hub/achievement_reward.txt");
        // Seven fish sprites in one array.
        role.all_fishs = sprites("fish", 7);
        role.all_music = new AudioClip[3];
        // Three placeholder music clips, indexes 0 to 2.
        for (int i = 0; i < 3; i++) role.all_music[i] = placeholder<AudioClip>("hub_music" + i);

        GameObject canvas = obj("Canvas", null);
        // The joystick gets a "background" child holding a "handle", each an Image.
        role.lefthandle = obj("lefthandle", canvas).AddComponent<Joystick>();
        obj("handle", obj("background", role.lefthandle.gameObject, typeof(Image)), typeof(Image));
        // Every panel builder fills fields on role and parents its objects to the Canvas.
        build_hub_prompts(role, canvas);
        build_hub_talk(role, canvas);
        build_hub_fishing(role, canvas);
        build_hub_exchange(role, canvas);
        build_hub_memory_cards(role, canvas);
        build_hub_small_panels(role, canvas);
        // wire runs last, after every field of role is set.
        wire(role);
    }

    /// <summary>An object the player touches: a 1x1 solid box; with a prompt, child 0 is its bubble (bg, name).</summary>
    static GameObject touchable(string name, float x, float y, bool prompt)
    {
        GameObject g = obj(name, null, typeof(SpriteRenderer), typeof(BoxCollider2D));
        g.transform.position = new Vector3(x, y, 0f);
        g.GetComponent<SpriteRenderer>().sprite = placeholder<Sprite>(name);
        if (prompt)
        {
            // The bubble is the first child made, which is why it is child 0. It starts hidden.
            GameObject bubble = hidden(obj("tips", g));
            obj("bg", bubble, typeof(Image));
            text("name", bubble);
        }
        return g;
    }

    /// <summary>
    /// Every hub panel is an Image on the given parent, hidden until something opens it.
    /// </summary>
    static GameObject hub_panel(string name, GameObject parent) => hidden(obj(name, parent, typeof(Image)));

    /// <summary>The buttons that show while the player touches something (hidden at first).</summary>
    static void build_hub_prompts(player_role role, GameObject canvas)
    {
        // Each prompt button is made with its handler and then hidden.
        role.xiangzi_button = hidden(button("xiangzi_button", canvas, "箱子", role.xiangzibutton).gameObject);
        role.repair_button = hidden(button("repair_button", canvas, "修复", role.repairbutton).gameObject);
        role.big_spirit_button = hidden(button("big_spirit_button", canvas, "大妖水晶", role.big_spiritbutton).gameObject);
        role.select_reward_button = hidden(button("select_reward_button", canvas, "兑换", role.selectreward_button).gameObject);
        // The basket's button is made without a handler here.
        role.fish_reward_button = hidden(button("fish_reward_button", canvas, "鱼篓").gameObject);
        role.world_of_magic_sprite_button = hidden(button("world_of_magic_sprite_button", canvas, "幻术妖境", role.to_world_of_magic_sprite).gameObject);
        // Each talk button calls the same method with its NPC's key, from "fengu" to "zhujue".
        role.fengu_talk_button = hidden(button("fengu_talk_button", canvas, "对话", () => role.talk_button("fengu")).gameObject);
        role.wanhua_talk_button = hidden(button("wanhua_talk_button", canvas, "对话", () => role.talk_button("wanhua")).gameObject);
        role.shenji_talk_button = hidden(button("shenji_talk_button", canvas, "对话", () => role.talk_button("shenji")).gameObject);
        role.kui_talk_button = hidden(button("kui_talk_button", canvas, "对话", () => role.talk_button("kui")).gameObject);
        role.zhujue_talk_button = hidden(button("zhujue_talk_button", canvas, "对话", () => role.talk_button("zhujue")).gameObject);
    }

    /// <summary>The dialogue box (a press shows the next line), the intro's black cover, the hero's panel.</summary>
    static void build_hub_talk(player_role role, GameObject canvas)
    {
        role.first_plot_black_plane = hub_panel("first_plot_black_plane", canvas);
        // The dialogue box is itself a hidden button, so pressing anywhere on it calls
        // display_talkstring_button.
        role.talk_text_box = hidden(button("talk_text_box", canvas, null, role.display_talkstring_button).gameObject);
        role.talk_head_image = obj("talk_head_image", role.talk_text_box).AddComponent<Image>();
        // The line's text uses my_text rather than Text.
        role.talk_string = styled_text("talk_string", role.talk_text_box);
        role.zhujue_plane = hub_panel("zhujue_plane", canvas);
        // These two buttons get no handler here.
        role.zhujue_memory_card_main_plane_open_button = button("zhujue_memory_card_main_plane_open_button", role.zhujue_plane, "记忆卡");
        role.zhujue_plane_close = button("zhujue_plane_close", role.zhujue_plane, "关闭");
    }

    static my_text styled_text(string name, GameObject parent)
    {
        GameObject g = obj(name, parent);
        // asset_package with its font is added before my_text, so it is already on the object when
        // my_text arrives.
        g.AddComponent<asset_package>().system_font = placeholder<Font>("system_font");
        return g.AddComponent<my_text>();
    }

    /// <summary>Fishing (the cast's price, the bite, the timing bar, the catch) and the basket.</summary>
    static void build_hub_fishing(player_role role, GameObject canvas)
    {
        // The Button component is read back after the object is hidden, since role.fish_button
        // holds the Button.
        role.fish_button = hidden(button("fish_button", canvas, "钓鱼").gameObject).GetComponent<Button>();
        role.fish_line_ui = hub_panel("fish_line_ui", canvas);
        role.yellow_fish_line = obj("yellow_fish_line", role.fish_line_ui, typeof(Image));
        role.red_fish_line = obj("red_fish_line", role.fish_line_ui, typeof(Image));

        role.fish_plane = hub_panel("fish_plane", canvas);
        // A fixed prompt line on the cast panel.
        text("text", role.fish_plane, "花费50灵魂碎片钓鱼？");
        role.sure_fish_button = button("sure_fish_button", role.fish_plane, "确定");
        role.fish_plane_close_button = button("fish_plane_close_button", role.fish_plane, "取消");
        // The toggle is added to an empty child of the cast panel.
        role.sure_auto_remove_soul_frament_toggle = obj("sure_auto_remove_soul_frament_toggle", role.fish_plane).AddComponent<Toggle>();

        role.get_fish_plane = hub_panel("get_fish_plane", canvas);
        role.get_fish_image = obj("get_fish_image", role.get_fish_plane).AddComponent<Image>();
        role.get_fish_text = text("get_fish_text", role.get_fish_plane);
        // The sell button starts hidden inside the catch panel.
        role.sale_fish_reward_button = hidden(button("sale_fish_reward_button", role.get_fish_plane, "出售").gameObject);
        role.get_fish_plane_close_button = button("get_fish_plane_close_button", role.get_fish_plane, "关闭");

        role.fish_reward_plane = hub_panel("fish_reward_plane", canvas);
        role.fish_reward_plane_transform = obj("fish_reward_plane_transform", role.fish_reward_plane);
        role.fish_reward_close_plane = button("fish_reward_close_plane", role.fish_reward_plane, "关闭");
        // A button with no parent and no label, given an "image" child and saved as the prefab for
        // basket entries.
        Button fish_stack = button("ordinary_button_addimage", null, null);
        obj("image", fish_stack.gameObject, typeof(Image));
        role.ordinary_button_addimage = Engine.make_prefab(fish_stack.gameObject);
    }

    /// <summary>小狐妖's exchange: the pass rewards and the 幻术妖境 upgrades.</summary>
    static void build_hub_exchange(player_role role, GameObject canvas)
    {
        role.select_reward_plan = hub_panel("select_reward_plan", canvas);
        // The close button calls selectreward_button, the same method as the fox's prompt.
        button("getpassreward", role.select_reward_plan, "兑换通关奖励", role.getpassreward_button);
        button("gethuanshuyaojingreward", role.select_reward_plan, "幻术妖境奖励", role.gethuanshuyaojingreward_button);
        button("close", role.select_reward_plan, "关闭", role.selectreward_button);

        role.get_pass_reward_plan = hub_panel("get_pass_reward_plan", canvas);
        // Seven reward items. Each button passes its position plus one, so the two identical
        // labels get ids 5 and 6.
        string[] items = { "飞猪", "小蛇", "幽灵骨", "仙紫", "记忆碎片", "记忆碎片", "小爆竹" };
        for (int i = 0; i < items.Length; i++)
        {
            // A fresh local for each pass, so each lambda keeps its own id; a lambda reading i
            // would see its final value, 7, and pass 8.
            int item = i + 1;
            button("reward_item" + item, role.get_pass_reward_plan, items[i], () => role.reward_item_button(item));
        }
        role.reward_info_text = styled_text("reward_info_text", role.get_pass_reward_plan);
        button("sure_reward", role.get_pass_reward_plan, "兑换", role.sure_reward);
        // Close calls getpassreward_button, the same method as the open button above.
        button("close", role.get_pass_reward_plan, "关闭", role.getpassreward_button);

        role.get_huanshuyaojing_reward_plan = hub_panel("get_huanshuyaojing_reward_plan", canvas);
        button("currency", role.get_huanshuyaojing_reward_plan, "人偶", role.get_huanshuyaojing_reward_currency_small_button);
        button("character", role.get_huanshuyaojing_reward_plan, "角色", role.get_huanshuyaojing_reward_character_small_button);
        role.now_huanshuyaojing_fargment_num = text("now_huanshuyaojing_fargment_num", role.get_huanshuyaojing_reward_plan);
        // The currency rows start shown and the character rows start hidden.
        role.get_huanshuyaojing_reward_currency_small_plan = obj("get_huanshuyaojing_reward_currency_small_plan", role.get_huanshuyaojing_reward_plan);
        role.get_huanshuyaojing_reward_character_small_plan = hidden(obj("get_huanshuyaojing_reward_character_small_plan", role.get_huanshuyaojing_reward_plan));
        // Five currency rows and four character rows; each Text array follows the order of its
        // tags.
        role.display_huanshuyaojing_currency_reward_texts = upgrade_rows(role, role.get_huanshuyaojing_reward_currency_small_plan, "hp", "attack", "movespeed", "attackspeed", "ballspeed");
        role.display_huanshuyaojing_character_reward_texts = upgrade_rows(role, role.get_huanshuyaojing_reward_character_small_plan, "wanhua_life_power", "launcher_count", "launcher_recovery_speed", "gang_air");
        button("close", role.get_huanshuyaojing_reward_plan, "关闭", role.gethuanshuyaojingreward_button);
    }

    /// <summary>A row a tag: its text (TAG_text) and its buy button (TAG).</summary>
    static Text[] upgrade_rows(player_role role, GameObject plan, params string[] tags)
    {
        Text[] texts = new Text[tags.Length];
        for (int i = 0; i < tags.Length; i++)
        {
            // The tag is copied so each "+" button's lambda keeps its own tag.
            string tag = tags[i];
            texts[i] = text(tag + "_text", plan);
            // Each "+" passes its row's tag, for example "hp", to one shared handler.
            button(tag, plan, "+", () => role.get_huanshuyaojing_reward_add_button(tag));
        }
        return texts;
    }

    /// <summary>The memory cards (chapters and side stories) and the achievements.</summary>
    static void build_hub_memory_cards(player_role role, GameObject canvas)
    {
        role.memory_card_main_plane = hub_panel("memory_card_main_plane", canvas);
        role.zhujue_memory_card_name_text = text("zhujue_memory_card_name_text", role.memory_card_main_plane);
        // Six buttons: the five characters and 残章, each passing its key to
        // memory_card_plane_polt_button.
        foreach (var (who, label) in new[] { ("fengu", "焚谷"), ("wanhua", "万华"), ("shenji", "神机"), ("kui", "葵"), ("zhujue", "主角"), ("canzhang", "残章") })
            button(who, role.memory_card_main_plane, label, () => role.memory_card_plane_polt_button(who));
        role.memory_card_main_plane_close_button = button("memory_card_main_plane_close_button", role.memory_card_main_plane, "关闭");
        role.memory_card_child_plane = hub_panel("memory_card_child_plane", canvas);
        // Name buttons and unlock buttons get separate parents inside the child panel.
        role.polt_name_buttons_parent = obj("polt_name_buttons_parent", role.memory_card_child_plane).transform;
        role.polt_info_unlockbutton_parent = obj("polt_info_unlockbutton_parent", role.memory_card_child_plane).transform;
        role.close_memory_card_child_plane = button("close_memory_card_child_plane", role.memory_card_child_plane, "关闭");
        // Three parentless prefabs, for plot name buttons, unlock buttons and plot texts.
        role.polt_name_button = Engine.make_prefab(button("polt_name_button", null, "").gameObject);
        role.polt_info_unlock_button = Engine.make_prefab(button("polt_info_unlock_button", null, "解锁").gameObject);
        role.polt_info_text = Engine.make_prefab(text("polt_info_text", null).gameObject);

        role.achievement_button = button("achievement_button", canvas, "成就");
        role.achievement_plane = hub_panel("achievement_plane", canvas);
        role.achievement_button_transform = obj("achievement_button_transform", role.achievement_plane);
        role.achievement_name_text = text("achievement_name_text", role.achievement_plane);
        role.achievement_info_text = text("achievement_info_text", role.achievement_plane);
        role.achievement_reward_text = text("achievement_reward_text", role.achievement_plane);
        role.achievement_process_text = text("achievement_process_text", role.achievement_plane);
        role.complete_button = button("complete_button", role.achievement_plane, "领取");
        // The claim button starts disabled.
        role.complete_button.interactable = false;
        role.achievement_close_button = button("achievement_close_button", role.achievement_plane, "关闭");
        // The prefab for each achievement's entry button, made with an empty label.
        role.achievement_button_perfab = Engine.make_prefab(button("achievement_button_perfab", null, "").gameObject);
    }

    /// <summary>The box, the workbench's repair, the crystal, the jukebox, the settings and the reward-code box.</summary>
    static void build_hub_small_panels(player_role role, GameObject canvas)
    {
        role.xiangzi_plan = hub_panel("xiangzi_plan", canvas);
        role.xiangzi_text = text("xiangzi_text", role.xiangzi_plan);
        // The box panel's close button calls xiangziclose.
        button("close", role.xiangzi_plan, "关闭", role.xiangziclose);

        role.repair_plan = hub_panel("repair_plan", canvas);
        // Four repair buttons, soul_button1 to soul_button4, each with its own handler.
        button("soul_button1", role.repair_plan, "焚谷", role.soul_button1);
        button("soul_button2", role.repair_plan, "万华", role.soul_button2);
        button("soul_button3", role.repair_plan, "神机", role.soul_button3);
        button("soul_button4", role.repair_plan, "葵", role.soul_button4);
        role.soulname = text("soulname", role.repair_plan);
        role.souldurability = text("souldurability", role.repair_plan);
        role.desouldurability = text("desouldurability", role.repair_plan);
        // Texts for the soul's name, its durability and what a repair needs.
        role.need_ = text("need_", role.repair_plan);
        button("soul_repair", role.repair_plan, "修复", role.soul_repair);
        button("close", role.repair_plan, "关闭", role.repair_close);

        role.big_spirit_plan = hub_panel("big_spirit_plan", canvas);
        text("text", role.big_spirit_plan, "大妖水晶");
        button("close", role.big_spirit_plan, "关闭", role.big_spiritclose);

        role.music_button = button("music_button", canvas, "音乐");
        role.music_plane = hub_panel("music_plane", canvas);
        role.music_transform = obj("music_transform", role.music_plane);
        role.music_close_button = button("music_close_button", role.music_plane, "关闭");
        // A parentless text button kept as a prefab for the music list.
        role.ordinary_button_text = Engine.make_prefab(button("ordinary_button_text", null, "").gameObject);

        button("setting_button", canvas, "设置", role.setting_button);
        role.setting_plan = hub_panel("setting_plan", canvas);
        role.volume_slider = obj("volume_slider", role.setting_plan).AddComponent<Slider>();
        // The volume slider runs from -80 up to 0.
        role.volume_slider.minValue = -80f;
        role.volume_slider.maxValue = 0f;
        button("continue_game", role.setting_plan, "继续游戏", role.continue_game);
        // The code box's open button calls close_reward_code, the same method as its close button.
        button("reward_code", role.setting_plan, "兑换码", role.close_reward_code);
        button("close_game", role.setting_plan, "退出游戏", role.close_game);

        role.reward_plane = hub_panel("reward_plane", canvas);
        // The input field sits on its own Image inside the code panel.
        role.reward_input = obj("reward_input", role.reward_plane, typeof(Image)).AddComponent<InputField>();
        // The submit button gets no handler here.
        role.up_reward_code_button = button("up_reward_code_button", role.reward_plane, "兑换");
        button("close", role.reward_plane, "关闭", role.close_reward_code);
    }
}
