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
        { "shenshe", new[] { 6, 8, 39, 44 } },
    };
    /// <summary>The enemy id of each boss name (enemy.object_set).</summary>
    static readonly Dictionary<string, int> boss_ids = new Dictionary<string, int>
    {
        { "bailangwang", 12 }, { "huodou", 5 }, { "yezhuwang", 4 }, { "jingjishizhe", 15 }, { "wannianshuyao", 41 },
        { "first_player_boss", 5 }, // the tutorial's weakened 祸斗 (map_manager.talk_about_first_player)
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
        make_camera();
    }

    static void build_tutorial_start()
    {
        make_player();
        build_room_content("first_player_caoyuan");
    }

    /// <summary>Each scene's camera, made last so the room's enemies start before it (its Start follows the player, tints the background and starts the room's weather) and light.</summary>
    static void make_camera()
    {
        GameObject camera = obj("Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera_fllower follower = wire(camera.AddComponent<camera_fllower>());
        follower.trage_transform = null; // unset in the inspector: Start picks the boss bug or the player
        obj("Global Light 2D", null).AddComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>();
    }

    // ---- the room scenes ----
    static void build_room(string name)
    {
        build_room_content(name);
    }

    /// <summary>
    /// A room: its tile grid (layer "map"), map_manager, the four doors with their landing points, and what its kind holds:
    /// enemies of the biome (three in an ordinary or challenge room), the boss and the iron door, the chest, the shop,
    /// the event object, the blacksmith and the pass door of the iron room.
    /// </summary>
    static void build_room_content(string name)
    {
        GameObject grid = obj("Grid", null);
        obj("Tilemap", grid).AddComponent<UnityEngine.Tilemaps.Tilemap>();
        map_manager manager = obj("map_manager", null).AddComponent<map_manager>();
        manager.talk_boards_perfab = talk_board();
        manager.room_active_width = 30;
        manager.room_active_high = 20;
        if (name == "iron_room" || name == "通关房")
        {
            if (name == "iron_room") special_door("pass_door", "pass_door", new Vector3(0, 6, 0));
            else special_door("iron_door", "iron_door", new Vector3(0, 6, 0));
            room_parts(name, manager);
            wire(manager);
            make_camera();
            return;
        }
        door("上门", 0, 8);
        door("下门", 0, -8);
        door("左门", -12, 0);
        door("右门", 12, 0);
        int[] pool = null;
        foreach (var biome in biome_enemies) if (name.Contains(biome.Key)) pool = biome.Value;
        if (pool == null) pool = biome_enemies["caoyuan"];
        if (name.StartsWith("attack") || name.Contains("challenge") || name.StartsWith("first_player_attack"))
        {
            for (int i = 0; i < 3; i++) place_enemy(pool[i % pool.Length], new Vector3(-4 + 4 * i, 4, 0));
        }
        if (name.Contains("chest"))
        {
            GameObject chest = obj("宝箱", null, typeof(SpriteRenderer), typeof(BoxCollider2D));
            chest.transform.position = new Vector3(0, 3, 0);
        }
        if (name.Contains("shop"))
        {
            GameObject seller = obj("奸商", null);
            seller.transform.position = new Vector3(0, 3, 0);
            for (int i = 0; i < 7; i++)
            {
                GameObject stand = obj("goods" + i, seller, typeof(SpriteRenderer), typeof(BoxCollider2D));
                stand.transform.localPosition = new Vector3(-9 + 3 * i, 0, 0);
                shop_item goods = stand.AddComponent<shop_item>();
                goods.item_image = obj("item_image", stand).AddComponent<SpriteRenderer>();
                goods.ge_num = obj("ge_num", stand).AddComponent<SpriteRenderer>();
                goods.shi_num = obj("shi_num", stand).AddComponent<SpriteRenderer>();
            }
            obj("商品区域", null);
        }
        if (name.Contains("challenge"))
        {
            manager.reward_point = obj("reward_point", null);
        }
        if (name == "event_spider" || name == "power_broke_out")
        {
            obj("event_mapmanager", null).AddComponent<event_mapmanager>();
            GameObject thing = obj(name == "event_spider" ? "茧" : "妖力爆发妖王水晶", null, typeof(SpriteRenderer), typeof(BoxCollider2D));
            thing.transform.position = new Vector3(0, 3, 0);
            thing.AddComponent<eventthing_script>();
        }
        if (name.Contains("boss"))
        {
            int boss = 12;
            foreach (var b in boss_ids) if (name.Contains(b.Key)) boss = b.Value;
            place_enemy(boss, new Vector3(0, 4, 0));
            // the thorn messenger wakes the dormant tree demons of its room at half hp
            if (boss == 15) for (int i = 0; i < 3; i++) place_enemy(16, new Vector3(-6 + 6 * i, 7, 0));
            for (int i = 0; i < 4; i++)
            {
                GameObject point = obj("enemy_summon_point" + i, null);
                point.tag = "enemy_summon_point";
                point.transform.position = new Vector3(-6 + 4 * i, 2, 0);
            }
            manager.iron_door = special_door("iron_door", "iron_door", new Vector3(0, 6, 0));
        }
        room_parts(name, manager);
        wire(manager);
        make_camera();
    }

    /// <summary>What each part of the game adds to a room (hazards, fighting; items, shop, blacksmith; tutorial, waves, test rooms), before map_manager is wired.</summary>
    static void room_parts(string name, map_manager manager)
    {
        fight_room_parts(name, manager);
        item_room_parts(name, manager);
        other_room_parts(name, manager);
    }

    static partial void fight_room_parts(string name, map_manager manager);
    static partial void item_room_parts(string name, map_manager manager);
    static partial void other_room_parts(string name, map_manager manager);
    /// <summary>What each part of the game adds to the player prefab before its scripts are wired.</summary>
    static partial void fight_player_parts(GameObject player, player_s script, skill skill_script, arm arm_script);
    static partial void item_player_parts(GameObject player, player_s script, skill skill_script, arm arm_script);
    static partial void other_player_parts(GameObject player, player_s script, skill skill_script, arm arm_script);

    static void door(string name, float x, float y)
    {
        GameObject d = obj(name, null, typeof(BoxCollider2D), typeof(SpriteRenderer));
        d.tag = "door";
        d.transform.position = new Vector3(x, y, 0);
        door script = wire(d.AddComponent<door>());
        script.caoyuan_door_walls = new[] { obj(name + "_wall0", d, typeof(SpriteRenderer)), obj(name + "_wall1", d, typeof(SpriteRenderer)) };
        script.Wall = Engine.make_prefab(obj("Wall", null, typeof(BoxCollider2D), typeof(SpriteRenderer)));
        GameObject point = obj(name + "_传送点", null);
        point.transform.position = new Vector3(x * 0.75f, y * 0.75f, 0);
    }

    /// <summary>The iron door (on to the blacksmith, or out at the run's end) and the pass door (on to the next stage): triggers the player stands in.</summary>
    static GameObject special_door(string name, string tag, Vector3 position)
    {
        GameObject d = obj(name, null, typeof(SpriteRenderer), typeof(Animator));
        d.tag = tag;
        d.transform.position = position;
        BoxCollider2D trigger = d.AddComponent<BoxCollider2D>();
        trigger.isTrigger = true;
        trigger.size = new Vector2(2, 2);
        wire(d.AddComponent<door>());
        return d;
    }

    /// <summary>The warning board set before a challenge room: its canvas shows tips_text to the player who touches it.</summary>
    static GameObject talk_board()
    {
        GameObject board = obj("talk_boards", null, typeof(SpriteRenderer));
        board.AddComponent<BoxCollider2D>().isTrigger = true;
        talk_boards script = board.AddComponent<talk_boards>();
        script.talk_canvas = hidden(obj("talk_canvas", board));
        text("Text", script.talk_canvas);
        return Engine.make_prefab(board);
    }

    static GameObject place_enemy(int id, Vector3 position)
    {
        GameObject e = UnityEngine.Object.Instantiate(enemy_prefab(), position, Quaternion.identity);
        e.GetComponent<enemy>().id = id;
        return e;
    }

    static GameObject enemy_template;

    /// <summary>
    /// The enemy prefab: root tagged "enemy" with enemy, the pathfinding trio and its body; the creature prefabs by id
    /// (tagged "Enemy": collider, Animator, art, enemy_childobject) and the projectiles the enemy classes fire.
    /// </summary>
    public static GameObject enemy_prefab()
    {
        if (enemy_template != null) return enemy_template;
        GameObject root = obj("enemy", null, typeof(AIPath), typeof(Seeker), typeof(AIDestinationSetter));
        root.tag = "enemy";
        Rigidbody2D body = root.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        body.constraints = RigidbodyConstraints2D.FreezeRotation;
        enemy script = root.AddComponent<enemy>();
        script.enemy_gameobjects = new GameObject[47];
        script.enemy_launchergameobjects = new GameObject[47];
        for (int id = 1; id < 47; id++)
        {
            GameObject creature = obj("enemy_creature" + id, null, typeof(SpriteRenderer), typeof(Animator), typeof(BoxCollider2D));
            creature.tag = "Enemy";
            creature.GetComponent<SpriteRenderer>().sprite = placeholder<Sprite>("enemy" + id); // its art (the encyclopedia shows it)
            enemy_childobject child = creature.AddComponent<enemy_childobject>();
            if (id == 45) creature.AddComponent<CapsuleCollider2D>().enabled = false;
            if (id == 4)
            {
                event_clip.add(creature, "yezhuwang_behaviour_code", 3f, null, null, 0);
                event_clip.add(creature, "yezhuwang_down_attack", 1.5f, null, "behivaviour_code", 3);
            }
            if (id == 16)
            {
                event_clip.add(creature, "shuyao_attack_set", 0.5f, "attack_bool", null, 0);
                event_clip.add(creature, "shuyao_skill_end", 1f, "longattack_bool", null, 0);
            }
            if (id == 19)
            {
                event_clip.add(creature, "lvyaowa_move_start", 0.3f, "move", null, 0);
                event_clip.add(creature, "lvyaowa_move_reset", 0.9f, "move", null, 0);
            }
            if (id == 7) obj("huangyuanlieshou_bow", creature, typeof(SpriteRenderer), typeof(Animator));
            if (id == 40)
            {
                child.renoushu_childrens = new GameObject[9];
                for (int i = 0; i < 9; i++) child.renoushu_childrens[i] = obj("renou" + i, creature, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D));
            }
            script.enemy_gameobjects[id] = Engine.make_prefab(creature);
            script.enemy_launchergameobjects[id] = projectile("enemy_launcher" + id);
        }
        for (int id = 1; id < 47; id++) script.enemy_gameobjects[id].name = script.object_set(id).name;
        script.enemy_launchergameobjects[40].GetComponent<launcher>().renoushu_thunder = hazard("renoushu_thunder", special_map_tag.renoushu_thunder);
        script.ordinary_launcher_yellow = new[] { projectile("ordinary_launcher_yellow0"), projectile("ordinary_launcher_yellow1") };
        script.ordinary_launcher_red = new[] { projectile("ordinary_launcher_red0"), projectile("ordinary_launcher_red1") };
        script.huayao_attack_launchers = new GameObject[4];
        for (int i = 0; i < 4; i++) script.huayao_attack_launchers[i] = projectile("huayao_attack_launcher" + i);
        script.huoshantuteng_attack_launcher = hazard("huoshantuteng_attack_launcher", special_map_tag.huoshantuteng_baofa);
        script.huoshantuteng_attack_launcher.GetComponent<water>().huoshantuteng_create_gameobject = Engine.make_prefab(obj("huoshantuteng_eruption", null, typeof(SpriteRenderer)));
        script.shuyao_skill_attack_gameobject = projectile("shuyao_skill_attack");
        script.yezhuwang_attack_wava = projectile("yezhuwang_attack_wava");
        script.yezhuwang_attack_wava.GetComponent<launcher>().start_during_time = 2; // outlives the 13/12 s yezhu_wang gives each wave
        script.huoshan_bomb_effect = hazard("huoshan_bomb_effect", special_map_tag.huoshan_bomb);
        script.tianzhi_object = hazard("tianzhi_object", special_map_tag.yangyun_tianzhi);
        script.jiangshi_poison_pool = hazard("jiangshi_poison_pool", special_map_tag.jiangshi_poison_pool);
        script.jingji_skill_attack_gameobject = skill_thing("jingji_skill_attack");
        GameObject thorn = skill_thing("jingji_thorn");
        obj("thorn_art", thorn, typeof(SpriteRenderer));
        GameObject spike = UnityEngine.Object.Instantiate(projectile("thorn_launcher"), thorn.transform);
        spike.name = "thorn_launcher";
        script.jingji_skill_attack_gameobject.GetComponent<skill_object>().jingji_skill_attack_object = thorn;
        script.money_gameobject = money_prefab();
        script.buff_parent = obj("enemy_buff", root).transform;
        script.a_buff = Engine.make_prefab(obj("a_buff", null, typeof(SpriteRenderer), typeof(this_enemybuff)));
        for (int i = 0; i < 6; i++) obj("extra_pain" + i, root);
        script.extra_pain_UI_position = new GameObject[6];
        for (int i = 0; i < 6; i++) script.extra_pain_UI_position[i] = root.transform.GetChild(i + 1).gameObject;
        wire(script);
        script.map_layer = 1 << LayerMask.NameToLayer("map");
        enemy_template = Engine.make_prefab(root);
        return enemy_template;
    }

    /// <summary>A skill object (skill_object: the thorn messenger's spikes, the axe skill): a trigger with its Animator and blank art. The thorn (id 14) holds its art as child 0 and its launcher as child 1.</summary>
    public static GameObject skill_thing(string name)
    {
        GameObject g = obj(name, null, typeof(SpriteRenderer), typeof(Animator));
        g.AddComponent<BoxCollider2D>().isTrigger = true;
        g.AddComponent<skill_object>();
        return Engine.make_prefab(g);
    }

    /// <summary>A map hazard (water.cs) of the given kind: a trigger with its Animator and blank art.</summary>
    public static GameObject hazard(string name, special_map_tag kind)
    {
        GameObject g = obj(name, null, typeof(SpriteRenderer), typeof(Animator));
        g.AddComponent<BoxCollider2D>().isTrigger = true;
        water w = g.AddComponent<water>();
        w.this_special_map_tag = kind;
        w.this_animator = g.GetComponent<Animator>();
        return Engine.make_prefab(g);
    }

    /// <summary>A coin: tagged "money", a trigger, this_item holding its amount.</summary>
    static GameObject money_prefab()
    {
        GameObject coin = obj("money", null, typeof(SpriteRenderer));
        coin.tag = "money";
        coin.AddComponent<BoxCollider2D>().isTrigger = true;
        coin.AddComponent<this_item>();
        return Engine.make_prefab(coin);
    }

    // ---- the player prefab ----
    /// <summary>
    /// The player: root "player" (tag Player_s) with player_s, skill and its body; its collider with player_coll on the child
    /// "player_coll" (shots pass it by name); "arm" with arm; "selectmap" with select_map and the talk box; the camera; the
    /// aim line; the pick-up range; the character models by id (tag "Player", with player); its UI, wired.
    /// </summary>
    static GameObject make_player()
    {
        GameObject player = obj("player", null, typeof(AudioSource));
        player.tag = "Player_s";
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        player_s script = player.AddComponent<player_s>();
        skill skill_script = player.AddComponent<skill>();
        obj("player_coll", player, typeof(BoxCollider2D), typeof(player_coll));
        GameObject arm_object = obj("arm", player, typeof(AudioSource), typeof(Animator));
        arm arm_script = arm_object.AddComponent<arm>();
        GameObject selectmap = obj("selectmap", player);
        select_map map = selectmap.AddComponent<select_map>();
        map.talk_text = hidden(obj("talk_text", player, typeof(Image)));
        text_talk talk = map.talk_text.AddComponent<text_talk>();
        talk.talk_string = obj("talk_string", map.talk_text).AddComponent<my_text>();
        talk.talk_head_image = obj("talk_head_image", map.talk_text).AddComponent<Image>();
        button("继续", map.talk_text, "继续", talk.display_talkstring_button);
        map.event_spider_text = data("event_spider.txt");
        map.power_broke_out_text = data("power_broke_out.txt");
        GameObject canvas = obj("Canvas", player);
        GameObject pick_range = obj("pack_up", player);
        pick_range.tag = "pack_up";
        BoxCollider2D range = pick_range.AddComponent<BoxCollider2D>();
        range.isTrigger = true;
        range.size = new Vector2(4, 4);
        GameObject helpline = obj("help_line", player, typeof(LineRenderer));
        helpline.tag = "helpline";
        help_line line = helpline.AddComponent<help_line>();
        line.this_line = helpline.GetComponent<LineRenderer>();
        wire(line);
        with(line.help_line_end, typeof(SpriteRenderer));

        script.player_gameobjects = new GameObject[8];
        for (int i = 1; i < 8; i++) script.player_gameobjects[i] = player_model(i);
        items(script);
        script.enemy_perfab = enemy_prefab();
        script.real_bag = ScriptableObject.CreateInstance<bag>();
        script.de_prop_bag = ScriptableObject.CreateInstance<bag>();
        arm_script.armobjects = weapons();
        pickups(script);
        script.hp_UI_heart = new Image[20];
        for (int i = 0; i < 20; i++) script.hp_UI_heart[i] = obj("heart" + i, canvas).AddComponent<Image>();
        script.bag_item_perfab = bag_slot("bag_item", null);
        script.ui__map = obj("ui__map", canvas);
        script.small_map = obj("small_map", script.ui__map);
        script.small_map_block = Engine.make_prefab(obj("small_map_block", null, typeof(Image)));
        for (int i = 0; i < 5; i++) hidden(obj("way" + i, script.small_map_block, typeof(Image))).SetActive(i == 4);
        script.porp_bag_item = bag_slot("porp_bag_item", canvas);
        script.no_point_porp_bag_item = bag_slot("no_point_porp_bag_item", canvas);
        fight_player_parts(player, script, skill_script, arm_script);
        item_player_parts(player, script, skill_script, arm_script);
        other_player_parts(player, script, skill_script, arm_script);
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

/// <summary>
/// Not Unity: a clip of an enemy's animations with the animation event the scripts rest on, since the engine plays no
/// clips. While its Animator's bool <c>when_bool</c> is on (and its int <c>when_int</c> equals <c>int_value</c>), or always
/// when neither is named, the clip plays and ends every <c>length</c> seconds with its event: the named method of the
/// creature's enemy_childobject.
/// </summary>
public class event_clip : MonoBehaviour
{
    public string method;
    public float length;
    public string when_bool;
    public string when_int;
    public int int_value;
    float played;

    public static void add(GameObject creature, string method, float length, string when_bool, string when_int, int int_value)
    {
        event_clip clip = creature.AddComponent<event_clip>();
        clip.method = method;
        clip.length = length;
        clip.when_bool = when_bool;
        clip.when_int = when_int;
        clip.int_value = int_value;
    }

    void FixedUpdate()
    {
        Animator animator = GetComponent<Animator>();
        bool plays = (string.IsNullOrEmpty(when_bool) || animator.GetBool(when_bool)) && (string.IsNullOrEmpty(when_int) || animator.GetInteger(when_int) == int_value);
        if (!plays || GetComponentInParent<enemy>().this_enemy == null)
        {
            played = 0;
            return;
        }
        played += Time.fixedDeltaTime;
        if (played < length) return;
        played = 0;
        Engine.call(GetComponent<enemy_childobject>(), typeof(enemy_childobject).GetMethod(method), null);
    }
}
