// A run's items and special rooms: the player's bag, pick list, props, shop panel, blacksmith, chest and event
// buttons and the blade upgrade panel; the blacksmith "铁匠" of the iron rooms; the weapons' upgrade lists.
using UnityEngine;
using UnityEngine.UI;

public static partial class world
{
    /// <summary>
    /// The shop's stands on the layer "shop" (see item_player_parts); the blacksmith in the iron room (and the
    /// tutorial's): a body the player bumps into, tagged "blacksmith", with its anvil sound. The iron room also holds
    /// one red material (makings 5-12), which every weapon upgrade spends and nothing else in a run gives.
    /// </summary>
    static partial void item_room_parts(string name, map_manager manager)
    {
        if (name.Contains("shop"))
            foreach (Transform stand in Engine.find("奸商").transform) stand.gameObject.layer = LayerMask.NameToLayer("shop");
        if (name != "iron_room" && name != "first_player_iron_caoyuan") return;
        GameObject smith = obj("铁匠", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AudioSource));
        smith.tag = "blacksmith";
        smith.transform.position = new Vector3(4, 0, 0);
        if (name == "iron_room")
            UnityEngine.Object.Instantiate(player_s.instance.makings_perfab[UnityEngine.Random.Range(5, 13)], new Vector3(-3, 0, 0), Quaternion.identity);
    }

    /// <summary>The item panels of the player's canvas (and the weapon and event tips), each control wired to its handler as the inspector has it.</summary>
    static partial void item_player_parts(GameObject player, player_s script, skill skill_script, arm arm_script)
    {
        GameObject canvas = player.transform.Find("Canvas").gameObject;
        // Only the player's body (player_coll) bumps into a stand, so one touch binds the buy button once.
        foreach (GameObject model in script.player_gameobjects) if (model != null) model.layer = LayerMask.NameToLayer("player");
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("player"), LayerMask.NameToLayer("shop"));
        weapon_upgrades(arm_script.armobjects);
        script.money_gameobject = money_prefab();
        script.recovery_effects = Engine.make_prefab(obj("recovery_effects", null, typeof(SpriteRenderer)));
        script.use_prop_effects = Engine.make_prefab(obj("use_prop_effects", null, typeof(SpriteRenderer)));
        foreach (GameObject slot in new[] { script.bag_item_perfab, script.porp_bag_item, script.no_point_porp_bag_item }) slot_parts(slot);
        bag_panel(canvas, script);
        pick_panel(canvas, script);
        shop_panel(canvas, script);
        blacksmith_panel(canvas, script);
        blade_panel(canvas, script);
        script.investigation_button = hidden(button("investigation_button", canvas, "调查", script.investigation).gameObject);
        script.tips_arm_image = button("tips_arm_button", canvas, null, script.tips_arm_button).GetComponent<Image>();
        script.tips_arm = hidden(obj("tips_arm", canvas));
        script.tips_armtext_text = text("tips_armtext_text", script.tips_arm);
    }

    /// <summary>A bag slot's icon and count digits (children 0-2), as the slot prefab has them set.</summary>
    static void slot_parts(GameObject slot)
    {
        bag_item s = slot.GetComponent<bag_item>();
        s.item_image = slot.transform.GetChild(0).GetComponent<Image>();
        s.ge_num = slot.transform.GetChild(1).GetComponent<Image>();
        s.shi_num = slot.transform.GetChild(2).GetComponent<Image>();
    }

    /// <summary>
    /// The bag: its button, the panel "背包" with the item grid ("装备栏" child 0/0), the weapon and its two accessories
    /// ("背包当前武器配件"), the name and info of the pressed item ("介绍名称", "介绍"), the sell button and price,
    /// the stats text, the passive props panel and the close button.
    /// </summary>
    static void bag_panel(GameObject canvas, player_s script)
    {
        button("bag_button", canvas, "背包", script.bag_button);
        GameObject panel = obj("背包", canvas);
        obj("格子", obj("视口", obj("装备栏", panel)));
        obj("背包当前武器配件", panel);
        text("介绍名称", panel);
        text("介绍", panel);
        script.salt_button = hidden(button("salt_button", panel, "出售", script.salt_item).gameObject);
        script.item_price = hidden(children(obj("item_price", panel), 2, typeof(Image)));
        script.player_num_text = text("player_num_text", panel);
        script.de_prop_bag_image = button("de_prop_bag_button", panel, "被动道具", script.de_prop_bag_button).GetComponent<Image>();
        script.de_prop_bag_plan = hidden(obj("de_prop_bag_plan", panel));
        obj("格子", obj("视口", script.de_prop_bag_plan));
        button("关闭", panel, "关闭", script.bagclose);
    }

    /// <summary>The pick list: last, next and pick buttons and a backdrop (children 0-3), and the text of the item in view.</summary>
    static void pick_panel(GameObject canvas, player_s script)
    {
        script.pick_sys_UI = obj("pick_sys_UI", canvas);
        script.pick_sys_last_button = button("last", script.pick_sys_UI, "<", script.last_item_in_pick_system).gameObject;
        script.pick_sys_next_button = button("next", script.pick_sys_UI, ">", script.next_item_in_pick_system).gameObject;
        button("pick", script.pick_sys_UI, "拾取", script.pick_sys_item_pickbutton);
        obj("底", script.pick_sys_UI, typeof(Image));
        script.pick_sys_UI_info_text = text("pick_sys_UI_info_text", script.pick_sys_UI);
    }

    /// <summary>The shop's goods panel (good_info two levels down, as shop_item shows and hides it) with the buy button.</summary>
    static void shop_panel(GameObject canvas, player_s script)
    {
        GameObject panel = hidden(obj("商品面板", canvas));
        script.good_info = text("good_info", obj("框", panel));
        script.buy_item_button = button("buy_item_button", panel, "购买");
    }

    /// <summary>
    /// The blacksmith: the button shown at the blacksmith, and its panel: the upgrade and craft tabs, the choices
    /// (blacksmith_able_plane), two material slots, the red material button and its choices, name and info, confirm.
    /// </summary>
    static void blacksmith_panel(GameObject canvas, player_s script)
    {
        script.blacksmith_collider = hidden(button("blacksmith_collider", canvas, "铁匠", script.blacksmith_button).gameObject);
        GameObject panel = script.blacksmith_plane = hidden(obj("blacksmith_plane", canvas));
        script.arm_small_button = button("arm_small_button", panel, "升级武器", script.arm_small_button_click).GetComponent<Image>();
        button("accessory_small_button", panel, "打造配件", script.accessory_small_button_click);
        script.blacksmith_able_plane = obj("blacksmith_able_plane", panel).transform;
        script.material1_image = smith_slot("材料1", panel).item_image;
        script.material1_num_text = text("material1_num_text", panel);
        script.material2_image = smith_slot("材料2", panel).item_image;
        script.material2_num_text = text("material2_num_text", panel);
        script.red_material_button = button("red_material_button", panel, null);
        obj("icon", script.red_material_button.gameObject, typeof(Image));
        script.red_material_plane = hidden(obj("red_material_plane", panel));
        script.red_material_able_button = Engine.make_prefab(button("red_material_able_button", null, null).gameObject);
        script.black_smith_item = Engine.make_prefab(smith_slot("black_smith_item", null).gameObject);
        script.black_smith_name = obj("black_smith_name", panel).AddComponent<my_text>();
        script.black_smith_info = obj("black_smith_info", panel).AddComponent<my_text>();
        script.sure_compose_button = button("sure_compose_button", panel, "确定");
        button("关闭", panel, "关闭", script.blacksmith_button);
    }

    /// <summary>A blacksmith slot: blacksmith_item with its icon as child 0.</summary>
    static blacksmith_item smith_slot(string name, GameObject parent)
    {
        GameObject slot = obj(name, parent, typeof(Image));
        blacksmith_item s = slot.AddComponent<blacksmith_item>();
        s.item_image = obj("icon", slot).AddComponent<Image>();
        return s;
    }

    /// <summary>The boomerang blade's kill power and upgrade: its button and panel (the blade now, up to five upgrades, kill power, info, confirm).</summary>
    static void blade_panel(GameObject canvas, player_s script)
    {
        script.kill_power_UI = obj("kill_power_UI", canvas);
        script.kill_power_text = text("kill_power_text", script.kill_power_UI);
        script.update_boomerang_blade_button = button("update_boomerang_blade_button", canvas, "升级旋刃", script.hide_display_update_boomerang_blade_plan).gameObject;
        GameObject panel = script.update_boomerang_blade_plan = hidden(obj("update_boomerang_blade_plan", canvas));
        script.now_boomerang_blade_button = blade_choice(panel, "now_boomerang_blade_button", 0, script);
        script.can_update_boomerang_blades = new GameObject[5];
        for (int i = 0; i < 5; i++) script.can_update_boomerang_blades[i] = hidden(blade_choice(panel, "can_update_boomerang_blade" + i, i + 1, script));
        script.kill_power_text_in_update = text("kill_power_text_in_update", panel);
        script.display_boomer_blade_info_text = text("display_boomer_blade_info_text", panel);
        script.sure_update_boomerang_blade_button = button("sure_update_boomerang_blade_button", panel, "确定", script.sure_update_boomerang_blade).gameObject;
    }

    static GameObject blade_choice(GameObject panel, string name, int value, player_s script)
    {
        GameObject choice = button(name, panel, null, () => script.boomerang_blade_button(value)).gameObject;
        obj("icon", choice, typeof(Image));
        return choice;
    }
}
