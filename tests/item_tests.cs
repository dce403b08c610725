/*
 * Drives a run's items, shops, crafting and special rooms the way a player would. Each test starts
 * a run and enters rooms by name. It makes pickups appear at the player with give and collects
 * them with pick. It triggers things by touch, key commands or pressed buttons. Fixed frame counts
 * follow each action so the scene can react. The tests then check the player singleton's bag,
 * money and props, the weapon's state and the map's flags, and most end by requiring no engine
 * errors.
 */
using gameobjects;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>A run's items and special rooms, as the player drives them: walking into things, keys and the panels' buttons.</summary>
public class item_tests : run_test
{
    static player_s p => player_s.instance;
    static string tip => datatransf_script.instance.tips_ui.text;

    /// <summary>What the test panel's add item does (test_UI.add_item): the pickup made at the player.</summary>
    static void give(GameObject[] pickups, int id)
    {
        // Copies pickup prefab number id at the player's position; three frames pass before the
        // caller picks it.
        Object.Instantiate(pickups[id], GameObject.Find("player").transform.position, Quaternion.identity);
        commands.frames(3);
    }

    static void press(string path, string method = null)
    {
        // method is only given where a handler other than the plain click is needed, as
        // OnPointerDown is for the crafting list.
        commands.click(path, method, null);
        commands.frames(2);
    }

    static void pick(int count)
    {
        // Each press takes one item from the pick panel, so count is how many items to take.
        for (int i = 0; i < count; i++) press("player/Canvas/pick_sys_UI/pick");
    }

    /// <summary>The player stepped away, then set down just above a thing, so its body touches it in the next step.</summary>
    static void touch(GameObject thing)
    {
        // Moving to (0, -20) first ends any current contact, so setting the player 0.5 above the
        // thing gives a fresh touch in the following frames.
        GameObject.Find("player").transform.position = new Vector3(0, -20, 0);
        commands.frames(2);
        GameObject.Find("player").transform.position = thing.transform.position + new Vector3(0, 0.5f, 0);
        commands.frames(3);
    }

    static void walk(float h, float v, int frames)
    {
        // The axes are held for the given frames, then released, with 30 frames after so a room
        // change can finish.
        Input.set_axes(h, v);
        commands.frames(frames);
        Input.set_axes(0, 0);
        commands.frames(30);
    }

    [Fact]
    public void a_chest_opens_once_a_stage_and_what_it_drops_stays_in_its_room()
    {
        // Opening the chest is expected to pay money, add one making to the bag and leave exactly
        // one item on the floor to pick.
        start_run();
        enter("chest");
        touch(GameObject.Find("宝箱"));
        press("player/Canvas/investigation_button");
        commands.frames(60);

        Assert.True(p.money > 0);
        Assert.Contains(p.real_bag.bag_item, i => i is making && i.num == 1);
        Assert.Single(p.can_pick_item_list);
        // An accessory dropped here must still be in the room after leaving and coming back. The
        // walk goes up or down by the sign of the player's map row, and the active scene must no
        // longer be the chest room. On the second visit the chest offers no investigation.
        give(p.accessorys_perfab, 1);
        walk(0, player_s.instance.now_position.y < 0 ? 1 : -1, 80);
        Assert.DoesNotContain("chest", SceneManager.GetActiveScene().name);
        enter("chest");
        Assert.NotNull(GameObject.Find(p.accessorys[1].itemname + "(Clone)"));
        touch(GameObject.Find("宝箱"));
        Assert.False(p.investigation_button.activeSelf);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void an_accessory_is_equipped_by_a_double_press_in_the_bag_and_cannot_be_sold()
    {
        start_run();
        give(p.accessorys_perfab, 3);
        give(p.accessorys_perfab, 3);
        give(p.makings_perfab, 1);
        pick(2);
        commands.run("key B");
        Transform grid = GameObject.Find("装备栏").transform.GetChild(0).GetChild(0);
        // The bag's first slot may hold either the accessory or the making. stone is 0 when slot 0
        // holds accessory 3 and 1 otherwise, so 1 - stone is the other slot.
        int stone = grid.GetChild(0).GetComponent<bag_item>().this_item == p.accessorys[3] ? 0 : 1;
        float attack = arm.instance.this_zengyi.attack;

        // Two presses on the same slot equip it: accessory1 becomes 3, attack gains 0.1 and the
        // bag count drops from 2 to 1.
        press("player/Canvas/背包/装备栏/0/0/" + stone);
        press("player/Canvas/背包/装备栏/0/0/" + stone);
        Assert.Equal(3, arm.instance.accessory1);
        Assert.Equal(attack + 0.1f, arm.instance.this_zengyi.attack, 4);
        Assert.Equal(1, p.accessorys[3].num);
        // Selling an accessory is refused with a tip. The making sells next, and money is expected
        // to equal half its price.
        press("player/Canvas/背包/salt_button");
        Assert.Equal("我对这些配件并不感兴趣", tip);
        press("player/Canvas/背包/装备栏/0/0/" + (1 - stone));
        press("player/Canvas/背包/salt_button");
        Assert.Equal(p.makings[1].price / 2, p.money);

        // Double-pressing the weapon's accessory slot 1 takes the accessory off, restoring the old
        // attack and a count of 2.
        press("player/Canvas/背包/背包当前武器配件/1");
        press("player/Canvas/背包/背包当前武器配件/1");
        Assert.Equal(0, arm.instance.accessory1);
        Assert.Equal(attack, arm.instance.this_zengyi.attack, 4);
        Assert.Equal(2, p.accessorys[3].num);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void a_bag_slot_shows_the_tens_digit_once_its_count_reaches_ten()
    {
        start_run();
        // Nine of making 2 go straight into the bag, so the slot's tens digit is transparent. One
        // more pickup brings the count to 10 and the digit's alpha to 1.
        bag.add_item_to_bag(p.real_bag.bag_item, 9, p.makings[2]);
        commands.run("key B");
        commands.frames(2);
        bag_item slot = GameObject.Find("装备栏").transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<bag_item>();
        Assert.Equal(0f, slot.shi_num.color.a);

        give(p.makings_perfab, 2);
        pick(1);
        Assert.Equal(10, p.makings[2].num);
        Assert.Equal(1f, slot.shi_num.color.a);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void the_execute_prop_kills_the_nearest_enemy_that_is_not_one_person_and_recharges_by_a_kill()
    {
        start_run();
        enter("attack1");
        give(p.props_perfab, 3);
        pick(1);
        enemy[] all = Object.FindObjectsOfType<enemy>();
        // Enemies are sorted by distance to the player, and the nearest is made one_person. The
        // prop must skip it and kill the second nearest, so the room needs at least two enemies. A
        // destroyed Unity object compares equal to null, which the check relies on.
        System.Array.Sort(all, (a, b) => Vector2.Distance(a.transform.position, p.transform.position).CompareTo(Vector2.Distance(b.transform.position, p.transform.position)));
        all[0].this_enemy.enemy_type = enemy_types.one_person;

        commands.run("key Q");
        commands.frames(2);
        Assert.True(all[0] != null && all[1] == null);
        // Using the prop empties its charge, so a second Q only shows the no-charge tip.
        Assert.Equal(0, p.now_prop.charge_point);
        commands.run("key Q");
        Assert.Equal("当前道具没有充能了", tip);

        for (int i = 0; i < 2; i++)
        {
            // Two kills give back one point: each pass spawns enemy 13 at (8, 0) and sets its hp
            // to 0.
            commands.spawn(13, 8, 0);
            foreach (enemy e in Object.FindObjectsOfType<enemy>()) if (e.id == 13) e.this_enemy.hp = 0;
            commands.frames(3);
        }
        Assert.Equal(1, p.now_prop.charge_point);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void e_switches_to_the_no_point_prop_and_firing_spends_it_on_an_enemy()
    {
        start_run();
        enter("attack1");
        give(p.no_point_props_perfab, 1);
        pick(1);
        // The no-point prop starts with 10 uses. E switches to it, and holding the mouse pressed
        // at (960, 900) for 30 frames spends two uses while the enemies' total hp falls.
        Assert.Equal(10, p.now_no_point_prop.now_count);
        float hp = 0;
        foreach (enemy e in Object.FindObjectsOfType<enemy>()) hp += e.this_enemy.hp;

        commands.run("key E");
        Assert.True(p.is_use_no_point_prop);
        Input.set_mouse(960, 900, true);
        commands.frames(30);
        Input.set_mouse(960, 900, false);
        commands.frames(30);

        Assert.Equal(8, p.now_no_point_prop.now_count);
        float after = 0;
        foreach (enemy e in Object.FindObjectsOfType<enemy>()) after += e.this_enemy.hp;
        Assert.True(after < hp);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void every_passive_prop_is_picked_and_applied()
    {
        start_run();
        // Ids 1 to 20 are each given and picked, so the passive bag holds 20 entries; the three
        // field asserts sample their effects.
        for (int id = 1; id <= 20; id++)
        {
            give(p.de_props_perfab, id);
            pick(1);
        }

        Assert.Equal(20, p.de_prop_bag.bag_item.Count);
        Assert.True(p.huodou_yaohunshi_bool);
        Assert.Equal(10, p.player_summonzengyi.lifetime_value);
        Assert.Equal(1, p.this_player.maxhp);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void a_stand_binds_the_buy_button_once_buying_pays_and_rerolling_pays_once()
    {
        start_run();
        enter("shop");
        // With 100 money, touching the seller's child 6 shows the reroll text, and buying there
        // costs 5.
        p.money = 100;
        GameObject seller = GameObject.Find("奸商");
        touch(seller.transform.GetChild(6).gameObject);
        Assert.Equal("刷新商品", p.good_info.text);
        press("player/Canvas/商品面板/buy_item_button");
        Assert.Equal(95, p.money);

        // Child 0 is a goods stand. Buying pays its price, makes its item the current prop and
        // leaves the stand empty.
        shop_item stand = seller.transform.GetChild(0).GetComponent<shop_item>();
        item goods = stand.this_item;
        touch(stand.gameObject);
        press("player/Canvas/商品面板/buy_item_button");
        Assert.Equal(95 - goods.price, p.money);
        Assert.Equal(goods, p.now_prop);
        Assert.Null(stand.this_item);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void the_blacksmith_crafts_an_accessory_and_upgrades_the_weapon_when_the_materials_suffice()
    {
        start_run();
        // iron_room is loaded directly. One accessory 3 and makings 1, 1, 4 and 5 are the stock.
        SceneManager.LoadScene("iron_room");
        commands.frames(2);
        give(p.accessorys_perfab, 3);
        pick(1);
        foreach (int id in new[] { 1, 1, 4, 5 }) give(p.makings_perfab, id);
        touch(GameObject.Find("铁匠"));
        press("player/Canvas/blacksmith_collider");
        string panel = "player/Canvas/blacksmith_plane/";
        // Weapon recipe 0 with red material 0 is refused while only one accessory 3 is held, and
        // the weapon stays id 1.
        press(panel + "blacksmith_able_plane/0", "OnPointerDown");
        press(panel + "red_material_button");
        press(panel + "red_material_plane/0");
        press(panel + "sure_compose_button");
        Assert.Equal("材料不足", tip);
        Assert.Equal(1, arm.instance.this_armobject.id);

        // Switching to the accessory tab clears both material slots. Recipe 2 then makes a second
        // accessory 3 and uses up both of making 1.
        press(panel + "accessory_small_button");
        Assert.Null(p.material1_image.GetComponentInParent<blacksmith_item>().this_accessory);
        Assert.Null(p.material2_image.GetComponentInParent<blacksmith_item>().this_accessory);
        press(panel + "blacksmith_able_plane/2", "OnPointerDown");
        press(panel + "sure_compose_button");
        Assert.Equal(2, p.accessorys[3].num);
        Assert.Equal(0, p.makings[1].num);

        // The same weapon recipe now succeeds: the weapon becomes id 2, and both accessory 3 and
        // making 5 are used up.
        press(panel + "arm_small_button");
        press(panel + "blacksmith_able_plane/0", "OnPointerDown");
        press(panel + "red_material_button");
        press(panel + "red_material_plane/0");
        press(panel + "sure_compose_button");
        Assert.Equal(2, arm.instance.this_armobject.id);
        Assert.Equal(0, p.accessorys[3].num);
        Assert.Equal(0, p.makings[5].num);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void the_boomerang_blade_upgrades_with_kill_power()
    {
        start_run(6, arm_types.boomerang_blade);
        // With kill_power 0 the confirm button stays disabled. At 20 the upgrade makes weapon id
        // 51 and spends all 20.
        press("player/Canvas/update_boomerang_blade_button");
        press("player/Canvas/update_boomerang_blade_plan/can_update_boomerang_blade0");
        Assert.False(p.sure_update_boomerang_blade_button.GetComponent<UnityEngine.UI.Button>().interactable);

        p.kill_power = 20;
        press("player/Canvas/update_boomerang_blade_plan/can_update_boomerang_blade0");
        press("player/Canvas/update_boomerang_blade_plan/sure_update_boomerang_blade_button");
        Assert.Equal(51, arm.instance.this_armobject.id);
        Assert.Equal(0, p.kill_power);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void a_challenge_room_is_warned_of_buffs_its_enemies_and_pays_its_reward_once()
    {
        start_run();
        // The room in the challenge room's column at row 0 holds the warning board. On touch, its
        // tips_text appears in its talk canvas.
        rooms challenge = rooms.find_challengeroom(select_map.instance.map_rooms);
        enter(rooms.find_room(select_map.instance.map_rooms, new Vector2Int(challenge.position.x, 0)).name);
        talk_boards board = Object.FindObjectOfType<talk_boards>();
        touch(board.gameObject);
        Assert.True(board.talk_canvas.activeSelf);
        Assert.Equal(board.tips_text, board.talk_canvas.GetComponentInChildren<UnityEngine.UI.Text>().text);

        enter("challenge");
        enemy[] all = Object.FindObjectsOfType<enemy>();
        // Every challenge enemy carries an attack-speed buff. Killing them all is expected to give
        // the reward tip, exactly one item with thisitem set, and the reward flag.
        foreach (enemy e in all) Assert.True(e.this_enemyzengyi.attackspeed > 0);
        foreach (enemy e in all) e.this_enemy.hp = 0;
        commands.frames(5);
        Assert.Equal("奖励已生成在房间中央", tip);
        Assert.Single(Object.FindObjectsOfType<this_item>(), i => i.thisitem != null);
        Assert.True(select_map.instance.is_get_challenge_reward);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void the_spider_cocoon_and_the_crystal_run_their_event_lines_and_raise_its_progress()
    {
        System.Collections.Generic.HashSet<string> done = new System.Collections.Generic.HashSet<string>();
        // Seeds 1 to 19 start runs until both event kinds have been seen once. A repeated event is
        // skipped, and the loop stops early once both are done.
        for (int seed = 1; done.Count < 2 && seed < 20; seed++)
        {
            start_run(seed: seed);
            string now_event = select_map.instance.now_event;
            if (!done.Add(now_event)) continue;
            enter(now_event);
            commands.frames(40);
            text_talk talk = select_map.instance.talk_text.GetComponent<text_talk>();
            // The spider event: continue, investigate the cocoon, get one accessory. The crystal
            // event: its line mentions 水晶, and one continue removes the crystal object. Either way
            // the talk closes and event_progress becomes 1.
            if (now_event == "event_spider")
            {
                press("player/talk_text/继续");
                touch(GameObject.Find("茧"));
                press("player/Canvas/investigation_button");
                Assert.StartsWith("得到了一个", talk.talk_string.text);
                press("player/talk_text/继续");
                Assert.Contains(p.real_bag.bag_item, i => i is accessory && i.num == 1);
            }
            else
            {
                Assert.Contains("水晶", talk.talk_string.text);
                press("player/talk_text/继续");
                Assert.Null(GameObject.Find("妖力爆发妖王水晶"));
            }
            Assert.False(select_map.instance.talk_text.activeSelf);
            Assert.Equal(1, select_map.instance.event_progress);
            Assert.Empty(Engine.errors);
        }
        Assert.Equal(2, done.Count);
    }

    [Fact]
    public void the_events_last_conversation_closes_on_its_end_line()
    {
        start_run();
        // Progress 5 with line index 21 puts the run at the event's last conversation. One
        // continue closes it, and progress becomes 6.
        select_map.instance.event_progress = 5;
        select_map.instance.stringlist_index = 21;
        enter(select_map.instance.now_event);
        commands.frames(40);
        Assert.True(select_map.instance.talk_text.activeSelf);

        press("player/talk_text/继续");
        Assert.False(select_map.instance.talk_text.activeSelf);
        Assert.Equal(6, select_map.instance.event_progress);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void the_magic_realms_bonus_and_a_chest_drop_passive_props_down_to_the_pools_last()
    {
        start_run(7, arm_types.fast_sword);
        int left = p.de_prop_pool.Count;
        // huanshuyaojing_chest_fall is invoked directly three times, as if three bonus chests
        // fell.
        for (int i = 0; i < 3; i++) commands.click("player", "huanshuyaojing_chest_fall", null);
        commands.frames(2);
        // 葵 has no no-point props: each of the six bonus drops is a passive prop out of the pool
        Assert.Equal(left - 6, p.de_prop_pool.Count);

        // The pool is cut to its first entry. The loop re-arms can_get_chest_fall and reopens the
        // chest up to 20 times until that last prop is drawn and the pool is empty.
        p.de_prop_pool.RemoveRange(1, p.de_prop_pool.Count - 1);
        enter("chest");
        for (int i = 0; i < 20 && p.de_prop_pool.Count > 0; i++)
        {
            p.can_get_chest_fall = true;
            touch(GameObject.Find("宝箱"));
            press("player/Canvas/investigation_button");
        }
        Assert.Empty(p.de_prop_pool);
        Assert.Empty(Engine.errors);
    }
}
