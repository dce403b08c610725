// A run's fighting: the hazards of the room kinds (water.cs by special_map_tag); on the player prefab the skill button and
// dash, the talent panels and their data, the skill objects and summons, the buff icons, the dead panel and the pet.
using gameobjects;
using UnityEngine;
using UnityEngine.UI;

public static partial class world
{
    /// <summary>
    /// The terrain of a biome's fighting rooms: the grassland's thorns and slowing floor, the glacier's ice trap and ice
    /// box, the broken-sword villa's broken sword (it calls down thunder) and cask. Floors let shots pass (tag "water").
    /// </summary>
    static partial void fight_room_parts(string name, map_manager manager)
    {
        if (!name.Contains("attack")) return;
        if (name.Contains("caoyuan"))
        {
            floor(place(hazard("地刺", special_map_tag.caoyuan_ground_thorn), -5, -3));
            floor(place(hazard("荆棘地面", special_map_tag.caoyuan_jingjidimian), 5, -3));
        }
        if (name.Contains("bingchuan"))
        {
            GameObject trap = hazard("碎冰陷阱", special_map_tag.bingchuan_ice_trap);
            trap.GetComponent<water>().ice_trap_create_gameobject = Engine.make_prefab(obj("碎冰", null, typeof(SpriteRenderer)));
            floor(place(trap, -5, -3));
            GameObject box = hazard("冰箱", special_map_tag.bingchuan_ice_box);
            box.GetComponent<water>().ice_box_break_launcher = projectile("碎冰片");
            place(box, 5, -3);
        }
        if (name.Contains("duanjianshanzhuang"))
        {
            GameObject sword = hazard("断剑", special_map_tag.duanjianshanzhuang_brokensword);
            sword.GetComponent<water>().duanjianshanzhuang_thunder = hazard("断剑雷", special_map_tag.duanjianshanzhuang_thunder);
            place(sword, -5, -3);
            place(hazard("酒桶", special_map_tag.cask), 5, -3);
        }
    }

    static GameObject place(GameObject prefab, float x, float y)
    {
        GameObject g = Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
        g.name = prefab.name;
        return g;
    }

    static GameObject floor(GameObject g)
    {
        g.tag = "water";
        g.GetComponent<BoxCollider2D>().size = new Vector2(3, 3);
        return g;
    }

    /// <summary>
    /// The fighting parts of the player, as the inspector has them: the skill button (skill.click_skill), kui's dash
    /// button, the life power bar, the talent choice and talent view panels with the talent data (data/talents), the buff
    /// icons, the skill objects and the summon, the fire bomb, the kui model's skill area with its clips, the dead panel
    /// and the holder of the chosen pet.
    /// </summary>
    static partial void fight_player_parts(GameObject player, player_s script, skill skill_script, arm arm_script)
    {
        GameObject canvas = player.transform.Find("Canvas").gameObject;
        obj("buff", canvas);
        script.a_buff = Engine.make_prefab(obj("a_buff", null, typeof(Image), typeof(this_buff)));
        script.dead_text = dead_panel();

        skill_script.skill_button = button("skill_button", canvas, null, skill_script.click_skill);
        skill_script.kui_miss_button = button("kui_miss_button", canvas, null, skill_script.kui_miss_skill).gameObject;
        skill_script.life_power = hidden(obj("life_power", canvas, typeof(Slider)));
        skill_script.life_power_num = text("life_power_num", skill_script.life_power);
        talent_panels(canvas, skill_script);

        skill_script.map_layer = 1 << LayerMask.NameToLayer("map");
        // The fengu skill multiplies the stored charge bonus by this and divides it back: 1 leaves it as it is.
        skill_script.fengu_skill_attack_zengyi = 1;
        skill_script.shenji_attackgameobject = projectile("shenji_skill_launcher");
        skill_script.fengu_axe_skillobject = skill_thing("fengu_axe_skill");
        skill_script.fengu_axe_derivative_skillobject = Engine.make_prefab(obj("fengu_axe_derivative", null, typeof(SpriteRenderer)));
        skill_script.wanhua_jingjikillheart_effect = skill_thing("wanhua_jingjikillheart_effect");
        skill_script.summon_object = summon_prefab();
        arm_script.baoyan_attack_bomb_perfab = hazard("baoyan_attack_bomb", special_map_tag.baoyan_attack_bomb);
        kui_model(script.player_gameobjects[7]);
        pet_holder();
    }

    /// <summary>
    /// The talent choice panel (title, the offered talents under "can_select_skill_plane", the chosen one's text, the
    /// confirm button) and the owned talents panel with its button; the talent texts and pools of data/talents.
    /// </summary>
    static void talent_panels(GameObject canvas, skill s)
    {
        s.select_deskill_plane = hidden(obj("select_deskill_plane", canvas, typeof(Image)));
        s.select_deskill_plane_title = text("title", s.select_deskill_plane);
        s.can_select_skill_plane = obj("can_select_skill_plane", s.select_deskill_plane);
        s.select_deskill_plane_info = text("info", s.select_deskill_plane);
        s.sure_button = button("sure_button", s.select_deskill_plane, "确定");
        s.have_deskill_plane_button = button("have_deskill_plane_button", canvas, "天赋");
        s.have_deskill_plane = hidden(obj("have_deskill_plane", canvas, typeof(Image)));
        s.have_skill_deskill_plane = obj("have_skill_deskill_plane", s.have_deskill_plane);
        s.have_player_deskill_plane = obj("have_player_deskill_plane", s.have_deskill_plane);
        s.have_arm_deskill_plane = obj("have_arm_deskill_plane", s.have_deskill_plane);
        s.have_deskill_plane_info = text("info", s.have_deskill_plane);
        s.ordinary_button_no_text = Engine.make_prefab(obj("ordinary_button_no_text", null, typeof(Image), typeof(Button)));
        s.all_deskill_name = data("talents/all_deskill_name.txt");
        s.all_deskill_info = data("talents/all_deskill_info.txt");
        s.all_deskill_type = data("talents/all_deskill_type.txt");
        s.player_deskill_pool = new TextAsset[8];
        for (int i = 0; i < s.player_deskill_pool.Length; i++) s.player_deskill_pool[i] = data("talents/player_deskill_pool_" + i + ".txt");
    }

    /// <summary>The death panel: the reward text dead_reward fills and the button back to the menu (UI_script.dead_start).</summary>
    static GameObject dead_panel()
    {
        GameObject panel = obj("dead_text", null, typeof(Image));
        text("title", panel, "你死了");
        text("dead_reward_text", panel);
        Button back = button("返回", panel, "返回");
        back.onClick.AddPersistentListener(back.gameObject.AddComponent<UI_script>(), "dead_start");
        return Engine.make_prefab(panel);
    }

    /// <summary>A summon: summon with its body, the creature and projectile of each summon id (1 derived stone, 2 little tree demon, 3 huodou).</summary>
    static GameObject summon_prefab()
    {
        GameObject g = obj("summon", null);
        g.tag = "summon";
        g.AddComponent<Rigidbody2D>().gravityScale = 0;
        summon s = g.AddComponent<summon>();
        s.summon_gameobjects = new GameObject[4];
        s.summon_launchergameobjects = new GameObject[4];
        for (int id = 1; id < 4; id++)
        {
            s.summon_gameobjects[id] = Engine.make_prefab(obj("summon_creature" + id, null, typeof(SpriteRenderer), typeof(Animator)));
            s.summon_launchergameobjects[id] = projectile("summon_launcher" + id);
        }
        return Engine.make_prefab(g);
    }

    /// <summary>
    /// Kui's model: the area of its skill (water kui_skill, off) and its clips: an "attack" swing ends with the combo event,
    /// the "skill" clip turns the area on for the skill's 38 steps and ends with the same event.
    /// </summary>
    static void kui_model(GameObject model)
    {
        GameObject area = obj("kui_skill", model);
        BoxCollider2D box = area.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(6, 2);
        box.offset = new Vector2(2.5f, 0);
        box.enabled = false;
        area.AddComponent<water>().this_special_map_tag = special_map_tag.kui_skill;
        swing_clip swing = model.AddComponent<swing_clip>();
        swing.trigger = "attack";
        swing.combo_event = true;
        swing_clip skill_clip = model.AddComponent<swing_clip>();
        skill_clip.trigger = "skill";
        skill_clip.length = 0.76f;
        skill_clip.part = box;
        skill_clip.combo_event = true;
    }

    /// <summary>The holder of the pet chosen at the character select (datatransf_script.follower_pet_id, 1-5; 0 none).</summary>
    static void pet_holder()
    {
        GameObject holder = obj("follower_pet", null);
        holder.tag = "follower_pet";
        fllower_pet_script pets = holder.AddComponent<fllower_pet_script>();
        pets.follower_pets = new GameObject[6];
        for (int i = 1; i < pets.follower_pets.Length; i++)
            pets.follower_pets[i] = Engine.make_prefab(obj("pet" + i, null, typeof(SpriteRenderer), typeof(Animator)));
    }
}
