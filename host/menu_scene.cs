// Scene 0, the menu: the objects its scripts look up (data_transf, the anti-addiction gate, the Canvas with UI_script).
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static partial class world
{
    /// <summary>
    /// Builds scene 0. It creates a tagged main camera, the data_transf hub, the gate object over a
    /// black canvas image, and the Canvas. The Canvas holds the five menu buttons and three hidden
    /// panels (name entry, delete confirmation, about), all wired to UI_script handlers.
    /// </summary>
    static void build_menu()
    {
        GameObject camera = obj("Main Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        build_data_transf();

        GameObject black_canvas = obj("black_canvas", null, typeof(Image));
        fangchenmi_coll gate = obj("fangchenmi", null).AddComponent<fangchenmi_coll>();
        gate.is_test = false;
        gate.black_canvas = black_canvas;

        GameObject canvas = obj("Canvas", null);
        UI_script ui = canvas.AddComponent<UI_script>();
        ui.collier_button = obj("装饰", canvas, typeof(Image));
        button("开始游戏", canvas, "开始游戏", ui.button_entergame);
        button("继续游戏", canvas, "继续游戏", ui.continue_game);
        button("删除存档", canvas, "删除存档", ui.delete_save_UI);
        button("关于游戏", canvas, "关于游戏", ui.button_aboutus);
        button("退出游戏", canvas, "退出游戏", ui.exit_game);

        GameObject name_panel = hidden(obj("自定义名称", canvas, typeof(Image)));
        text("提示", name_panel, "请输入你的名字");
        obj("输入名字框", name_panel, typeof(Image)).AddComponent<InputField>();
        // The lambda looks up datatransf_script.instance only when pressed, so it acts on
        // whichever hub is live at that moment.
        button("确定", name_panel, "确定", () => datatransf_script.instance.player_name_set());

        GameObject delete_panel = hidden(obj("删除存档弹窗", canvas, typeof(Image)));
        text("提示", delete_panel, "确定删除存档吗？");
        button("确定", delete_panel, "确定", ui.delete_save);
        // Cancel calls delete_save_UI, the same handler as the menu's "删除存档" button.
        button("取消", delete_panel, "取消", ui.delete_save_UI);

        GameObject about_panel = hidden(obj("关于游戏面板", canvas, typeof(Image)));
        text("更新面板", about_panel, "更新计划");
        GameObject music_panel = obj("音乐面板", about_panel);
        Slider volume = obj("音量", music_panel).AddComponent<Slider>();
        // The slider runs from -80 to 0, the same range the in-run settings give volume_slider.
        // Each change goes straight to the hub's player_music.change_volume.
        volume.minValue = -80f;
        volume.maxValue = 0f;
        volume.onValueChanged.AddListener(v => datatransf_script.instance.GetComponent<player_music>().change_volume(v));
        button("更新", about_panel, "更新", ui.update_plan_display);
        button("音乐", about_panel, "音乐", ui.music_plan_display);
        button("关闭", about_panel, "关闭", ui.close_about);
    }

    /// <summary>The carried-over hub: settings, tips, FPS, the effect sounds, the object pools and the music.</summary>
    static void build_data_transf()
    {
        // The music AudioSource sits on the hub object itself, apart from the four effect sources
        // added below.
        GameObject data = obj("data_transf", null, typeof(AudioSource));
        data.GetComponent<AudioSource>().loop = true; // the music source loops, as its inspector has it
        data.tag = "data_transf";
        datatransf_script transf = data.AddComponent<datatransf_script>();
        transf.FPS_text = text("FPS", data);
        transf.tips_plan = hidden(obj("tips_plan", data, typeof(Image)));
        transf.tips_ui = text("tips_text", transf.tips_plan);
        transf.can_close_tips_plan = hidden(obj("can_close_tips_plan", data, typeof(Image)));
        transf.can_close_tips_plan_title_text = text("title", transf.can_close_tips_plan);
        transf.can_close_tips_plan_text = text("text", transf.can_close_tips_plan);
        button("关闭", transf.can_close_tips_plan, "关闭", transf.can_close_tips_plan_hide);
        // Each of the four effect sources is its own child, so up to four effect sounds can play
        // at once beside the looping music.
        transf.effect_audios = new AudioSource[4];
        for (int i = 0; i < transf.effect_audios.Length; i++) transf.effect_audios[i] = obj("effect_audio" + i, data).AddComponent<AudioSource>();
        // The damage-number template launcher.pain_UI copies under the Canvas.
        transf.pain_text = Engine.make_prefab(obj("pain_text", null, typeof(Text), typeof(pain_num)));

        // The pool sits on the hub, so its three templates go wherever the hub goes.
        object_pool pool = data.AddComponent<object_pool>();
        pool.phantom_object_perfab = pooled_prefab("phantom_object", gameobjects.object_type.phantom);
        pool.melt_object_perfab = pooled_prefab("melt_object", gameobjects.object_type.melt);
        pool.laser_object_perfab = pooled_prefab("laser_object", gameobjects.object_type.laser);

        wire(data.AddComponent<player_music>());
    }

    /// <summary>
    /// Every pooled kind gets the same four components whatever its type, so object_perfab can
    /// reach each reference without checking first. Only the collider setup and the tag depend on
    /// the type.
    /// </summary>
    static GameObject pooled_prefab(string name, gameobjects.object_type type)
    {
        GameObject g = obj(name, null, typeof(SpriteRenderer), typeof(Animator), typeof(BoxCollider2D), typeof(LineRenderer));
        object_perfab p = g.AddComponent<object_perfab>();
        p.this_object_type = type;
        p.this_sprite_renderer = g.GetComponent<SpriteRenderer>();
        p.this_animator = g.GetComponent<Animator>();
        p.this_boxcollider2d = g.GetComponent<BoxCollider2D>();
        // The collider is always a trigger but starts enabled only for the laser. For example, a
        // phantom or melt template is built with its collider off, and a laser with it on.
        p.this_boxcollider2d.isTrigger = true;
        p.this_boxcollider2d.enabled = type == gameobjects.object_type.laser;
        // The laser is a beam that shots pass through (a tag of launcherclass.no_collision_tag_list), as they pass halos.
        if (type == gameobjects.object_type.laser) g.tag = "halo";
        // The object built here becomes a template, and the pool's perfab fields hold that
        // returned template.
        return Engine.make_prefab(g);
    }
}
