// The run: scene 5 ("wait_room", where a run starts) and the tutorial's first room hold the player prefab, the camera
// and the map holder "selectmap"; the room scenes the map names hold their map_manager, doors, landing points and enemies.
using System.Collections.Generic;
using gameobjects;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;

public static partial class world
{
    /// <summary>The biomes and the room scenes of one stage, as select_map names them.</summary>
    static readonly string[] biomes = { "caoyuan", "huangye", "duanjianshanzhuang", "huoshan", "senlin", "bingchuan", "shenshe" };
    static readonly string[] bosses = { "bailangwang", "huodou", "yezhuwang", "jingjishizhe", "wannianshuyao" };
    /// <summary>Enemy ids placed in a biome's rooms: huanshuyaojing_creat_enemy_manager's pools (shenshe has none there).</summary>
    static readonly Dictionary<string, int[]> biome_enemies = new Dictionary<string, int[]>
    {
        { "senlin", new[] { 32, 33, 34, 3 } },
        { "duanjianshanzhuang", new[] { 30, 31, 28, 29 } },
        { "bingchuan", new[] { 13, 11, 14, 3 } },
        { "huoshan", new[] { 18, 23, 24, 25, 26, 27 } },
        { "huangye", new[] { 35, 36, 37, 17 } },
        { "caoyuan", new[] { 17, 19, 20, 21 } },
        { "shenshe", new[] { 6, 7, 42, 43 } },
    };
    /// <summary>The enemy id of each boss name (enemy.object_set).</summary>
    static readonly Dictionary<string, int> boss_ids = new Dictionary<string, int>
    {
        { "bailangwang", 12 }, { "huodou", 5 }, { "yezhuwang", 4 }, { "jingjishizhe", 15 }, { "wannianshuyao", 41 },
    };

    static void register_run_scenes()
    {
        Engine.register_scene(3, "iron_room", () => build_room("iron_room"));
        Engine.register_scene(4, "通关房", () => build_room("通关房"));
        Engine.register_scene(5, "wait_room", build_wait_room);
        int index = 6;
        List<string> names = new List<string>();
        foreach (string b in biomes)
        {
            names.AddRange(new[] { "start_" + b, "attack1_" + b, "attack2_" + b, "attack3_" + b, "attack4_" + b, "chest_" + b, "shop_" + b });
            if (b != "shenshe") names.Add("huanshuyaojing_" + b);
        }
        foreach (string boss in bosses) names.Add("boss_" + boss);
        names.AddRange(new[] { "dead_flower_sea_challenge", "nightmare_tomb_challenge", "event_spider", "power_broke_out" });
        names.AddRange(new[] { "first_player_attack1_caoyuan", "first_player_deskill_select_caoyuan", "first_player_iron_caoyuan", "first_player_shop_caoyuan", "first_player_boss_caoyuan" });
        foreach (string name in names)
        {
            string room = name;
            Engine.register_scene(index++, room, () => build_room(room));
        }
        Engine.register_scene(index, "first_player_caoyuan", build_tutorial_start);
    }

    // ---- scenes that hold the player ----
    static void build_wait_room()
    {
        make_player();
    }

    static void build_tutorial_start()
    {
        make_player();
        build_room_content("first_player_caoyuan");
    }

    /// <summary>The main camera rides with the player across rooms (only the player and data_transf outlive a load).</summary>
    static void make_camera(GameObject player)
    {
        GameObject camera = obj("Camera", player, typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera_fllower follower = wire(camera.AddComponent<camera_fllower>());
        obj("Global Light 2D", player).AddComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>();
    }

    // ---- the room scenes ----
    static void build_room(string name)
    {
        build_room_content(name);
    }

    static void build_room_content(string name)
    {
        GameObject grid = obj("Grid", null);
        obj("Tilemap", grid).AddComponent<UnityEngine.Tilemaps.Tilemap>();
        grid.layer = LayerMask.NameToLayer("map");
        map_manager manager = wire(obj("map_manager", null).AddComponent<map_manager>());
        manager.room_active_width = 30;
        manager.room_active_high = 20;
        door("上门", 0, 8);
        door("下门", 0, -8);
        door("左门", -12, 0);
        door("右门", 12, 0);
    }

    static void door(string name, float x, float y)
    {
        GameObject d = obj(name, null, typeof(BoxCollider2D), typeof(SpriteRenderer));
        d.tag = "door";
        d.transform.position = new Vector3(x, y, 0);
        GameObject point = obj(name + "_传送点", null);
        point.transform.position = new Vector3(x * 0.75f, y * 0.75f, 0);
    }

    // ---- the player prefab ----
    static GameObject make_player()
    {
        GameObject player = obj("player", null, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource));
        player.tag = "Player_s";
        player_s script = player.AddComponent<player_s>();
        skill skill_script = player.AddComponent<skill>();
        player.AddComponent<player_coll>();
        GameObject arm_object = obj("arm", player, typeof(AudioSource), typeof(Animator));
        arm arm_script = arm_object.AddComponent<arm>();
        GameObject selectmap = obj("selectmap", player);
        select_map map = selectmap.AddComponent<select_map>();
        map.talk_text = obj("talk_text", player);
        GameObject canvas = obj("Canvas", player);
        make_camera(player);
        GameObject helpline = obj("help_line", player, typeof(LineRenderer));
        helpline.tag = "helpline";
        help_line line = wire(helpline.AddComponent<help_line>());
        line.this_line = helpline.GetComponent<LineRenderer>();
        with(line.help_line_end, typeof(SpriteRenderer));

        script.player_gameobjects = new GameObject[8];
        for (int i = 1; i < 8; i++) script.player_gameobjects[i] = player_model(i);
        items(script);
        script.real_bag = ScriptableObject.CreateInstance<bag>();
        script.de_prop_bag = ScriptableObject.CreateInstance<bag>();
        arm_script.armobjects = weapons();
        script.hp_UI_heart = new Image[20];
        for (int i = 0; i < 20; i++) script.hp_UI_heart[i] = obj("heart" + i, canvas).AddComponent<Image>();
        script.bag_item_perfab = bag_slot("bag_item", null);
        script.small_map_block = Engine.make_prefab(obj("small_map_block", null, typeof(Image)));
        for (int i = 0; i < 5; i++) hidden(obj("way" + i, script.small_map_block, typeof(Image))).SetActive(i == 4);
        script.porp_bag_item = bag_slot("porp_bag_item", canvas);
        script.no_point_porp_bag_item = bag_slot("no_point_porp_bag_item", canvas);
        wire(script);
        wire(skill_script);
        wire(arm_script);
        arm_script.play_s_script = script;
        line.thisplayer_script = script;
        with(script.setting_plan, typeof(Image));
        children(children(script.setting_plan, 1, typeof(Image)).transform.GetChild(0).gameObject, 6, typeof(Image));
        with(script.sure_update_boomerang_blade_button, typeof(Button));
        with(script.update_boomerang_blade_button, typeof(Image));
        with(skill_script.kui_miss_button, typeof(Button));
        with(skill_script.life_power, typeof(Slider));
        with(skill_script.skill_button.gameObject, typeof(Animator));
        foreach (Joystick stick in new[] { script.left_handle, script.right_handle })
            children(children(stick.gameObject, 1, typeof(Image)).transform.GetChild(0).gameObject, 1, typeof(Image));
        children(script.pick_sys_UI, 3, typeof(Image));
        children(script.fold_small_map_button.gameObject, 1, typeof(Text));
        children(script.red_material_button.gameObject, 1, typeof(Image));
        return player;
    }

    /// <summary>A bag slot: bag_item with its icon and two count digits as children 0-2 (bag_item.Start).</summary>
    static GameObject bag_slot(string name, GameObject parent)
    {
        GameObject slot = obj(name, parent, typeof(Image));
        children(slot, 3, typeof(Image));
        slot.AddComponent<bag_item>();
        return parent == null ? Engine.make_prefab(slot) : slot;
    }

    /// <summary>A character model: tagged "Player", with its Animator, art, collider and the player script; child 0 holds the bow's charge slider.</summary>
    static GameObject player_model(int id)
    {
        GameObject model = obj("player_model" + id, null, typeof(SpriteRenderer), typeof(Animator), typeof(BoxCollider2D));
        model.tag = "Player";
        model.AddComponent<player>();
        GameObject bar = obj("bow_bar", model);
        obj("Slider", bar).AddComponent<Slider>();
        return Engine.make_prefab(model);
    }
}
