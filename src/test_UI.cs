/*
 * Backs a debug panel whose public methods serve as button handlers: they kill enemies, upgrade
 * the equipped arm, list item categories and spawn chosen items, pick the next map type, edit
 * saved player data and jump to the boss room. Spawning an item takes two steps. A category button
 * lists entries and writes a prefix such as "P-" into the input field, and the user appends an
 * index. add_item then parses that text and instantiates the matching prefab as many times as the
 * slider says.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class test_UI : MonoBehaviour
{
    public GameObject select_update_arm_plan;
    public GameObject[] update_arm_buttons;

    public my_text item_text_list;
    public InputField additem_text;

    public GameObject add_item_plan;
    public Slider add_item_num_slider;
    public Text add_item_num_text;

    public GameObject next_map_plan;
    bool next_map_plan_bool;

    public void hide_test_UI()
    {
        // GameObject.Find returns only active objects, so this works only while the named button
        // is still shown.
        GameObject.Find("测试按钮").SetActive(false);
        this.gameObject.SetActive(false);
    }//把测试按钮也隐藏掉

    private void Start()
    {
        add_item_num_slider.onValueChanged.AddListener(add_item_num_change);
        add_item_plan.SetActive(false);
        next_map_plan.SetActive(false);
    }

    public void all_enemy_dead()
    {
        GameObject[] enemys = null;
        try
        {
            // The catch covers Unity throwing for an undefined Enemy tag; in that case no enemy is
            // touched.
            enemys = GameObject.FindGameObjectsWithTag("Enemy");
        }
        catch
        {
            return;
        }

        if(enemys == null)
        {
            return;
        }

        foreach(GameObject o in enemys)
        {
            // Only sets hp to 0 and leaves the enemy's own code to act on it; GetComponentInParent
            // reaches the enemy from a tagged child part.
            o.GetComponentInParent<enemy>().this_enemy.hp = 0;
        }
    }
    
    public void update_thisarm()//点击弹出武器升级方案
    {
        // Toggles the panel on each click but refreshes the buttons either way; six buttons are
        // available, one shown per next arm.
        select_update_arm_plan.SetActive(!select_update_arm_plan.activeSelf);
        int next_arm_count = arm.instance.this_armobject.next_arms.Length;
        for(int i = 0;i<6;i++)
        {
            if(i<next_arm_count)
            {
                update_arm_buttons[i].SetActive(true);
                update_arm_buttons[i].transform.GetChild(0).GetComponent<Text>().text = arm.instance.this_armobject.next_arms[i].name;
            }
            else
            {
                update_arm_buttons[i].SetActive(false);
            }
            
        }
    }
    public void update_arm_button(int next_arm_index)//升级武器
    {
        // next_arm_index is a slot shown by update_thisarm and must fall within next_arms.
        arm.instance.this_armobject = arm.instance.this_armobject.next_arms[next_arm_index];
        // The old weapon object is destroyed, the new arm's object is created under the object
        // named arm, and its first child becomes the launcher spawn point.
        Destroy(arm.instance.this_arm_create_object);
        arm.instance.this_arm_create_object = Instantiate(arm.instance.this_armobject.arm_gameobject, GameObject.Find("arm").transform.position, Quaternion.identity, GameObject.Find("arm").transform);
        arm.instance.launcher_create_point = arm.instance.this_arm_create_object.transform.GetChild(0).gameObject;
        select_update_arm_plan.SetActive(false);
    }

    public void add_item_num_change(float value)
    {
        add_item_num_text.text = value.ToString();
    }

    public void add_item_button()
    {
        add_item_plan.SetActive(!add_item_plan.activeSelf);
    }

    public void prop_button()//道具
    {
        // The prefix written below tells add_item which prefab array the typed number indexes; the
        // list shows ids and names and skips null slots.
        item_text_list.text = "";
        additem_text.text = "P-";
        foreach (prop p in player_s.instance.props)
        {
            if(p != null)
            {
                item_text_list.text += p.id.ToString() + " " + p.name + "\n";
            }
        }
    }
    public void no_point_prop_button()//自动触发道具
    {
        item_text_list.text = "";
        // N- selects no_point_props_perfab in add_item.
        additem_text.text = "N-";
        foreach (no_point_prop p in player_s.instance.no_point_props)
        {
            if (p != null)
            {
                item_text_list.text += p.id.ToString() + " " + p.name + "\n";
            }
        }
    }
    public void de_prop_button()//负面道具
    {
        item_text_list.text = "";
        // D- selects de_props_perfab in add_item.
        additem_text.text = "D-";
        foreach (de_prop p in player_s.instance.de_props)
        {
            if (p != null)
            {
                item_text_list.text += p.id.ToString() + " " + p.name + "\n";
            }
        }
    }
    public void making_button()//材料
    {
        item_text_list.text = "";
        // M- selects makings_perfab in add_item.
        additem_text.text = "M-";
        foreach (making p in player_s.instance.makings)
        {
            if (p != null)
            {
                item_text_list.text += p.id.ToString() + " " + p.name + "\n";
            }
        }
    }
    public void accessory_button()//配饰
    {
        item_text_list.text = "";
        // A- selects accessorys_perfab in add_item.
        additem_text.text = "A-";
        foreach (accessory p in player_s.instance.accessorys)
        {
            if (p != null)
            {
                item_text_list.text += p.id.ToString() + " " + p.name + "\n";
            }
        }
    }
    public void add_item()//确认添加
    {
        string text = additem_text.text;
        int index = 0;
        item_type item_type;
        // Prefixes are tested with Contains in the order A, P, D, M, N, so the first one found in
        // that order decides the category.
        if (text.Contains("A-"))//配饰
        {
            item_type = item_type.accessory;
        }
        else if(text.Contains("P-"))
        {
            item_type = item_type.prop;
        }
        else if (text.Contains("D-"))
        {
            item_type = item_type.de_prop;
        }
        else if (text.Contains("M-"))
        {
            item_type = item_type.making;
        }
        else if (text.Contains("N-"))
        {
            item_type = item_type.no_point_prop;
        }
        else
        {
            item_type = item_type.de_prop;
            additem_text.text = "请选择正确的物品类型";
            return;
        }
        // Text such as "P-3" gives index 3 from everything after the first two characters; a bare
        // prefix or a non-number stops with a message in the field.
        if (text.Length > 2)
        {
            try
            {
                index = int.Parse(text.Remove(0, 2));
            }
            catch
            {
                additem_text.text = "序号错误";
                return;
            }
        }
        else
        {
            additem_text.text = "请选择正确的物品类型或选择正确的物品号";
            return;
        }

        // The slider value is truncated to a whole count, and 0 spawns nothing; the parsed index
        // goes directly into the chosen category's prefab array.
        int copy_count = (int)add_item_num_slider.value;
        for (int i = 0; i < copy_count; i++)
        {
            switch (item_type)
            {
                case item_type.accessory:
                    // Each copy appears at the player's position, looked up by name every time.
                    Instantiate(player_s.instance.accessorys_perfab[index], GameObject.Find("player").transform.position, Quaternion.identity);
                    break;
                case item_type.making:
                    Instantiate(player_s.instance.makings_perfab[index], GameObject.Find("player").transform.position, Quaternion.identity);
                    break;
                case item_type.prop:
                    Instantiate(player_s.instance.props_perfab[index], GameObject.Find("player").transform.position, Quaternion.identity);
                    break;
                case item_type.de_prop:
                    Instantiate(player_s.instance.de_props_perfab[index], GameObject.Find("player").transform.position, Quaternion.identity);
                    break;
                case item_type.no_point_prop:
                    Instantiate(player_s.instance.no_point_props_perfab[index], GameObject.Find("player").transform.position, Quaternion.identity);
                    break;
            }
        }
        
    }

    public void next_map_plan_display()
    {
        // The shown state is tracked in this field, which starts false to match Start hiding the
        // panel.
        next_map_plan_bool = !next_map_plan_bool;
        next_map_plan.SetActive(next_map_plan_bool);
    }

    public void next_map_select(int value)
    {
        string mapname = "";
        // Values outside 1 to 7 pass the empty name on.
        switch (value)
        {
            case 1:
                mapname = "senlin";
                break;
            case 2:
                mapname = "caoyuan";
                break;
            case 3:
                mapname = "bingchuan";
                break;
            case 4:
                mapname = "huangye";
                break;
            case 5:
                mapname = "duanjianshanzhuang";
                break;
            case 6:
                mapname = "huoshan";
                break;
            case 7:
                mapname = "shenshe";
                break;
        }
        select_map.instance.change_this_maptype_array(mapname);
    }

    public void deskill_all_open()
    {
        skill s = skill.instance;
    }

    public void all_follow_pet_get()
    {
        // Each saved-data method loads the stored data, changes some fields and writes it back, so
        // the other stored fields keep their values.
        gameobjects.player_data d = gameobjects.player_data.load_player_data();
        d.bone_head = true;
        d.fly_pig = true;
        d.snake = true;
        gameobjects.player_data.save_player_data(d);
    }

    public void max_kill_power()
    {
        // Changes only the running player instance, not the saved data.
        player_s.instance.kill_power = 999;
    }

    public void max_evdience_of_tiandi()
    {
        gameobjects.player_data d = gameobjects.player_data.load_player_data();
        d.evidence_of_tiandi = 9999;
        gameobjects.player_data.save_player_data(d);
    }

    public void max_memory_fragment()
    {
        gameobjects.player_data d = gameobjects.player_data.load_player_data();
        d.memory_fragment = 9999;
        gameobjects.player_data.save_player_data(d);
    }

    public void max_huanshuyaojing_fragment()
    {
        gameobjects.player_data d = gameobjects.player_data.load_player_data();
        d.huanshuyaojing_fragment = 9999;
        gameobjects.player_data.save_player_data(d);
    }

    public void go_to_testroom()
    {
        // The boss room is looked up twice, once for its scene name and once for the position
        // recorded on the player before loading.
        string room_name = gameobjects.rooms.find_bossroom(select_map.instance.map_rooms).name;
        player_s.instance.now_position = gameobjects.rooms.find_bossroom(select_map.instance.map_rooms).position;
        SceneManager.LoadScene(room_name);
        // LoadScene finishes the switch in a later frame, so Camera.main here is still the current
        // scene's camera.
        Camera.main.orthographicSize = 21;
    }
    
    public void special_button()
    {
        GameObject[] enemys = GameObject.FindGameObjectsWithTag("enemy");
        foreach(GameObject o in enemys)
        {
            // Enemies with id 45 are spared; every other object found with this tag has its hp set
            // to 0 through its own enemy component.
            if(o.GetComponent<enemy>().id != 45)
            {
                o.GetComponent<enemy>().this_enemy.hp = 0;
            }
        }
    }
}
