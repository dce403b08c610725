/*
 * Runs the main menu and the character-select screen. Button handlers show or hide panels, load
 * scenes and write the player's choices onto the shared datatransf_script.instance: character id,
 * starting weapon, companion and skin. A character button (button_click1 to 4) first calls
 * base_get, which finds the UI widgets by object name and reloads player data. It then fills the
 * texts and sliders and sets the id. The armselect methods use those cached widgets and that id,
 * so a character must be clicked before a weapon. button_yesselect checks both choices, remaps the
 * id for some weapons and loads the game scene.
 */
using gameobjects;
using Plugins.AntiAddictionUIKit;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_script : MonoBehaviour
{
    /// <summary>
    /// The objects behind these fields are assigned in the Inspector, while the private widgets
    /// below are looked up at runtime.
    /// </summary>
    [Header("人物选择页面")]
    public GameObject select_follow_pet_skin_plan;
    /// <summary>
    /// Children of this panel are read by position in select_follow_pet, so their order must match
    /// the companion flags checked there.
    /// </summary>
    public GameObject select_follow_pet_plan;
    public GameObject select_skin_plan;
    /// <summary>
    /// These widget references stay null until base_get runs, so armselect1 to 3 depend on a
    /// character button having been pressed first.
    /// </summary>
    Text select_text;
    Text skill_text;
    //人物选择武器
    Image arm_image1;
    Image arm_image2;
    Image arm_image3;
    Image arm_image1_background;
    Image arm_image2_background;
    Image arm_image3_background;

    /// <summary>
    /// Indices 0 to 6 are read by the character buttons, so the array needs at least seven sprites.
    /// </summary>
    public Sprite[] arm_image_array;

    //人物属性栏
    Slider hp_slider;
    Slider movespeed_slider;
    Slider attackspeed_slider;
    Slider attack_slider;
    Slider durability_slider;

    player_data user_player_data;//玩家数据
    /// <summary>
    /// Each flag holds the state the panel gets on the next toggle, so true means the next press
    /// shows it.
    /// </summary>
    bool delete_save_UI_active = true;//删除存档面板是否出现
    bool about_game_active = true;//游戏介绍页面面板是否出现

    public bool display1 = false;//用于决定伙伴与皮肤选择UI是否可见

    [Header("通用事件")]
    public GameObject collier_button;//主菜单界面的装饰物体
    /// <summary>
    /// Found lazily in button_aboutus; update_plan_display and music_plan_display need both to be
    /// non-null.
    /// </summary>
    private GameObject update_plan;//关于游戏更新面板
    private GameObject music_plan;//关于游戏音乐面板

    #region 事件区域
    //退出游戏
    public void exit_game()
    {
        // In test mode the anti-addiction kit's leave call is skipped and the application just
        // quits.
        if (datatransf_script.instance.is_test == false)
        {
            AntiAddictionUIKit.LeaveGame();
        }
        Application.Quit();
    }
    public void display_thisobject()
    {
        gameObject.SetActive(true);

        //关闭主界面装饰
        collier_button.SetActive(false);
    }
    public void hide_thisobject()
    {
        gameObject.SetActive(false);

        // Closing the canvas named baike_canvas also restores time scale 1, so a paused game
        // resumes.
        if (gameObject.name.Contains("baike_canvas"))
        {
            Time.timeScale = 1;
        }

        //显示主界面装饰
        collier_button.SetActive(true);
    }
    public void button_entergame()
    {
        user_settings_data.save_user_settings_data(user_settings_data.load_user_settings_data());


        //如果是新玩家
        if (global_data.load_global_data().is_new_player == true)
        {
            // A new player is sent to the first-player scene with character id 1 and a bow, with
            // no selection screen.
            datatransf_script.instance.id = 1;
            datatransf_script.instance.first_arm = gameobjects.arm_types.bow;
            datatransf_script.instance.game_mode = game_modes.first_player;
            SceneManager.LoadScene("first_player_caoyuan");
            return;
        }
        else
        {
            // SceneManager.LoadScene finishes loading in a later frame, so setting the mode after
            // the call still takes effect before the new scene runs.
            SceneManager.LoadScene(1);
            datatransf_script.instance.game_mode = game_modes.ordinary;
            return;
        }
    }
    public void continue_game()
    {
        datatransf_script.global_tips_display("由于系统的变化该功能暂时无法使用", 1f, 1f, 1f);
    }
    public void delete_save()
    {
        System.IO.DirectoryInfo pdi = new System.IO.DirectoryInfo(Application.persistentDataPath);
        // Deletes the whole persistent data folder recursively, not one save file, then makes it
        // again empty, so later saves and a second delete still find it.
        pdi.Delete(true);
        pdi.Create();
        datatransf_script.global_tips_display("删除成功", 1f, 1f, 1f);
        // The popup is toggled after deletion; because delete_save_UI flips its flag, a click
        // normally hides the popup it was pressed from.
        delete_save_UI();
    }
    public void delete_save_UI()
    {
        // GameObject.Find only returns active objects, so the popup, which may be inactive, is
        // reached by scanning the Canvas children instead.
        for (int i = 0; i < GameObject.Find("Canvas").transform.childCount; i++)
        {
            if (GameObject.Find("Canvas").transform.GetChild(i).gameObject.name == "删除存档弹窗")
            {
                GameObject.Find("Canvas").transform.GetChild(i).gameObject.SetActive(delete_save_UI_active);
            }
        }
        // Flipping after the scan makes the first call show the popup and the second hide it.
        delete_save_UI_active = !delete_save_UI_active;

    }
    public void button_aboutus()
    {
        for (int i = 0; i < GameObject.Find("Canvas").transform.childCount; i++)
        {
            if (GameObject.Find("Canvas").transform.GetChild(i).gameObject.name == "关于游戏面板")
            {
                GameObject.Find("Canvas").transform.GetChild(i).gameObject.SetActive(about_game_active);
            }
        }
        // As with the delete popup, the panel shows on odd presses and hides on even ones, unless
        // close_about has reset the flag.
        about_game_active = !about_game_active;

        // GameObject.Find only returns active objects, so these lookups succeed only while the
        // panels are active in the hierarchy; once found they are cached.
        if (update_plan == null)
        {
            update_plan = GameObject.Find("更新面板");
        }
        if (music_plan == null)
        {
            music_plan = GameObject.Find("音乐面板");
        }
        // Each press resets the about panel to its update tab.
        update_plan_display();
    }

    public void close_about()
    {
        GameObject.Find("关于游戏面板").SetActive(false);
        // Resetting the flag makes the next button_aboutus press show the panel again instead of
        // hiding it.
        about_game_active = true;
    }

    public void update_plan_display()
    {
        update_plan.SetActive(true);
        music_plan.SetActive(false);
    }

    public void music_plan_display()
    {
        update_plan.SetActive(false);
        music_plan.SetActive(true);
    }

    #endregion

    #region
    //点击人物显示相关属性
    public void button_click1()
    {
        // Refreshes widget references and reloads saved durability before anything on the screen
        // is changed.
        base_get();

        //依照耐久度显示信息
        durability_slider.value = user_player_data.fengu_durability;
        // Durability 0 means the character is broken: weapon icons turn transparent and the id is
        // cleared, so a previously chosen character can't be confirmed in its place.
        if (durability_slider.value == 0)//耐久为0时代表破损
        {
            datatransf_script.instance.id = 0;
            select_text.text = "(焚谷已经残破不堪，无法出战)";
            //出战物体不可见
            arm_image1.color = new Color(1, 1, 1, 0);
            arm_image2.color = new Color(1, 1, 1, 0);
            arm_image3.color = new Color(1, 1, 1, 0);

            arm_image1_background.color = new Color(1, 1, 1);
            arm_image2_background.color = new Color(1, 1, 1);
            arm_image3_background.color = new Color(1, 1, 1);
        }
        else
        {
            // A nonzero id marks a valid pick for button_yesselect; it may be remapped there by
            // weapon.
            datatransf_script.instance.id = 1;//传递id到游戏场景
            // This character shows three weapon slots using sprites 0, 3 and 5.
            arm_image1.sprite = arm_image_array[0];//当按钮被点击后，显示武器
            arm_image2.sprite = arm_image_array[3];
            arm_image3.sprite = arm_image_array[5];

            arm_image1.color = new Color(1, 1, 1, 1);
            arm_image2.color = new Color(1, 1, 1, 1);
            arm_image3.color = new Color(1, 1, 1, 1);

            select_text.text = "在小时因为妖物肆虐而失去双亲后流离失所，后被焚谷教的人收养。在教中她学会了诸多武艺，同时也掌握了如何更好地向焚谷神献祭的方法。虽然之前不慎死于信任之人的手中，但这次她将为焚谷神带来更多的杀戮和鲜血，也要让背叛她的人付出代价。";
            skill_text.text = "";

            arm_image1_background.color = new Color(1, 1, 1);
            arm_image2_background.color = new Color(1, 1, 1);
            arm_image3_background.color = new Color(1, 1, 1);

            // Attack speed and attack stay at 0 until armselect1 to 3 set them for the chosen
            // weapon.
            hp_slider.value = 150;
            movespeed_slider.value = 80;
            attackspeed_slider.value = 0;
            attack_slider.value = 0;
            // The weapon is cleared on every character click, so switching characters always needs
            // a new weapon pick before confirming.
            datatransf_script.instance.first_arm = gameobjects.arm_types.none;
        }

    }
    public void button_click2()
    {
        base_get();

        // Same pattern as button_click1, reading this character's own durability field.
        durability_slider.value = user_player_data.wanhua_durability;
        if (durability_slider.value == 0)
        {
            datatransf_script.instance.id = 0;
            select_text.text = "(万华已经残破不堪，无法出战)";
            arm_image1.color = new Color(1, 1, 1, 0);
            arm_image2.color = new Color(1, 1, 1, 0);
            arm_image3.color = new Color(1, 1, 1, 0);

            arm_image1_background.color = new Color(1, 1, 1);
            arm_image2_background.color = new Color(1, 1, 1);
            arm_image3_background.color = new Color(1, 1, 1);
        }
        else
        {
            // Only the first weapon slot is shown for this character; slots 2 and 3 are made
            // transparent.
            datatransf_script.instance.id = 2;
            arm_image1.sprite = arm_image_array[1];
            arm_image1.color = new Color(1, 1, 1, 1);
            arm_image2.color = new Color(1, 1, 1, 0);
            arm_image3.color = new Color(1, 1, 1, 0);

            arm_image1_background.color = new Color(1, 1, 1);
            arm_image2_background.color = new Color(1, 1, 1);
            arm_image3_background.color = new Color(1, 1, 1);

            select_text.text = "在很久之前的一次人妖大战中因为小妖的诡计而被俘，最终因为不愿背叛师门而被杀害。对妖怪具有极大的怨恨，誓要以人偶之躯杀尽世间妖魔";
            skill_text.text = "";

            hp_slider.value = 120;
            movespeed_slider.value = 85;
            attackspeed_slider.value = 0;
            attack_slider.value = 0;
            datatransf_script.instance.first_arm = gameobjects.arm_types.none;
        }
    }
    public void button_click3()
    {
        base_get();

        durability_slider.value = user_player_data.shenji_durability;
        if (durability_slider.value == 0)
        {
            datatransf_script.instance.id = 0;
            select_text.text = "(神机已经残破不堪，无法出战)";
            arm_image1.color = new Color(1, 1, 1, 0);
            arm_image2.color = new Color(1, 1, 1, 0);
            arm_image3.color = new Color(1, 1, 1, 0);

            arm_image1_background.color = new Color(1, 1, 1);
            arm_image2_background.color = new Color(1, 1, 1);
            arm_image3_background.color = new Color(1, 1, 1);
        }
        else
        {
            // Two weapon slots are shown here, sprites 2 and 4; slot 3 is hidden.
            datatransf_script.instance.id = 3;
            arm_image1.sprite = arm_image_array[2];
            arm_image2.sprite = arm_image_array[4];
            arm_image1.color = new Color(1, 1, 1, 1);
            arm_image2.color = new Color(1, 1, 1, 1);
            arm_image3.color = new Color(1, 1, 1, 0);

            arm_image1_background.color = new Color(1, 1, 1);
            arm_image2_background.color = new Color(1, 1, 1);
            arm_image3_background.color = new Color(1, 1, 1);

            select_text.text = "与其他赫赫有名的门派相比，神机在世人的传闻中更多了几分神秘。神机不仅有灵活百变的机关术，更有修身养灵的护体罡气，在百战之中从不懈怠。";
            skill_text.text = "";

            hp_slider.value = 100;
            movespeed_slider.value = 77;
            attackspeed_slider.value = 0;
            attack_slider.value = 0;
            datatransf_script.instance.first_arm = gameobjects.arm_types.none;
        }
    }
    public void button_click4()
    {
        base_get();

        durability_slider.value = user_player_data.kui_durability;
        if (durability_slider.value == 0)
        {
            datatransf_script.instance.id = 0;
            select_text.text = "(葵已经残破不堪，无法出战)";
            arm_image1.color = new Color(1, 1, 1, 0);
            arm_image2.color = new Color(1, 1, 1, 0);
            arm_image3.color = new Color(1, 1, 1, 0);

            arm_image1_background.color = new Color(1, 1, 1);
            arm_image2_background.color = new Color(1, 1, 1);
            arm_image3_background.color = new Color(1, 1, 1);
        }
        else
        {
            // Id 7 is also the id button_yesselect assigns for the fast sword, which is this
            // character's only weapon.
            datatransf_script.instance.id = 7;
            arm_image1.sprite = arm_image_array[6];
            arm_image1.color = new Color(1, 1, 1, 1);
            arm_image2.color = new Color(1, 1, 1, 0);
            arm_image3.color = new Color(1, 1, 1, 0);

            arm_image1_background.color = new Color(1, 1, 1);
            arm_image2_background.color = new Color(1, 1, 1);
            arm_image3_background.color = new Color(1, 1, 1);

            select_text.text = "在遥远的瀛州有一支多年前从九州因避战乱而迁移过去的道门家族，他们潜心学习瀛州的异术武道并将其与家族世代相传的道剑秘术相结合进行除妖活动。听闻九州妖魔乱世后家族长辈决定派出家族中比较强的后辈去九州诛除邪魔，拯救更多的天下苍生。";
            skill_text.text = "";
            hp_slider.value = 100;
            movespeed_slider.value = 77;
            attackspeed_slider.value = 0;
            attack_slider.value = 0;
            datatransf_script.instance.first_arm = gameobjects.arm_types.none;
        }
    }

    /// <summary>
    /// 操作确定人物与武器
    /// </summary>
    public void button_yesselect()
    {
        // Fetched again here so the message can be shown even if base_get has not run yet.
        select_text = GameObject.Find("介绍").GetComponent<Text>();
        // Id 0 covers both no character picked and a broken character picked.
        if (datatransf_script.instance.id == 0)
        {
            select_text.text = "请选择人物";
            return;

        }
        else if (datatransf_script.instance.first_arm == gameobjects.arm_types.none)
        {
            select_text.text = "请选择武器";
            return;
        }
        else
        {
            // The weapon can override the character id: axe gives 4, magic stone 5, boomerang
            // blade 6, fast sword 7. For example, character 1 with the axe enters the game as id
            // 4. Character 3 with the magic stone enters as 5. Bow, magic plant and crossbow keep
            // ids 1, 2 and 3.
            if (datatransf_script.instance.first_arm == gameobjects.arm_types.axe)
            {
                datatransf_script.instance.id = 4;
            }
            if (datatransf_script.instance.first_arm == gameobjects.arm_types.magic_stone)
            {
                datatransf_script.instance.id = 5;
            }
            if (datatransf_script.instance.first_arm == gameobjects.arm_types.boomerang_blade)
            {
                datatransf_script.instance.id = 6;
            }
            if (datatransf_script.instance.first_arm == gameobjects.arm_types.fast_sword)
            {
                datatransf_script.instance.id = 7;
            }
            // Build index 2 is the scene loaded after a confirmed selection; index 0 is the menu.
            SceneManager.LoadScene(2);
            return;
        }
    }

    /// <summary>
    /// 点击回到第一个界面
    /// </summary>
    public void button_backfirst()
    {
        SceneManager.LoadScene(0);
    }

    //按钮事件1
    public void armselect1()
    {
        // The weapon in slot 1 depends on the current character id; with id 0 no weapon is set and
        // only the highlight changes.
        if (datatransf_script.instance.id == 1)
        {
            datatransf_script.instance.first_arm = gameobjects.arm_types.bow;
            attackspeed_slider.value = 0.3f;
            attack_slider.value = 10;
            skill_text.text = "焚身令：每秒受到一点火属性伤害，持续十秒，期间弓武器蓄力产生的额外伤害增加20%，且攻击属性变为火属性  CD：20s";
        }
        else if (datatransf_script.instance.id == 2)
        {
            datatransf_script.instance.first_arm = gameobjects.arm_types.magic_plant;
            attackspeed_slider.value = 0.8f;
            attack_slider.value = 7;
            skill_text.text = "荆棘噬心：召唤伤害性藤条攻击全场所有敌人，造成10点伤害并吸取造成伤害20%生命 CD：20s 生命能量消耗：30\n被动：站立不动超过三秒时增加额外攻击防御和生命回复效果。移动时消失。 ";
        }
        else if (datatransf_script.instance.id == 3)
        {
            datatransf_script.instance.first_arm = gameobjects.arm_types.shenji_crossbow;
            attackspeed_slider.value = 1.2f;
            attack_slider.value = 2;
            skill_text.text = "千针雨：向自身周围发射六枚针包，在过一秒后爆炸发射出六根细针，针包的伤害是武器伤害的80%，针的伤害为针包伤害衰减20%,物理属性。CD：20s";
        }
        else if (datatransf_script.instance.id == 7)
        {
            datatransf_script.instance.first_arm = gameobjects.arm_types.fast_sword;
            attackspeed_slider.value = 0.1f;
            attack_slider.value = 10;
            skill_text.text = "一剑若河：短暂蓄力后向前方发射一道剑光对敌人造成三段连击总和的物理伤害。CD：9s";
        }

        //选中后，其他选项恢复默认颜色
        arm_image1_background.color = new Color(0.5f, 0.5f, 0.5f);
        arm_image2_background.color = new Color(1, 1, 1);
        arm_image3_background.color = new Color(1, 1, 1);
    }

    public void armselect2()
    {
        if (datatransf_script.instance.id == 1)
        {
            datatransf_script.instance.first_arm = gameobjects.arm_types.axe;
            attackspeed_slider.value = 1;
            attack_slider.value = 12;
            skill_text.text = "盘古令：减少2hp,发出一道攻击为15的冲击波攻击冲击波方向上的敌人，如果敌人死亡-2s冷却，攻击方向为最近敌人,无属性。CD：10s";
        }
        else if (datatransf_script.instance.id == 2)
        {
            // Character 2 has no weapon in this slot, so choosing it clears the weapon and
            // confirming will ask for a weapon.
            datatransf_script.instance.first_arm = gameobjects.arm_types.none;
        }
        else if (datatransf_script.instance.id == 3)
        {
            datatransf_script.instance.first_arm = gameobjects.arm_types.none;
            datatransf_script.instance.first_arm = gameobjects.arm_types.magic_stone;
            attackspeed_slider.value = 0.15f;
            attack_slider.value = 3;
            skill_text.text = "灵生术：分裂灵石的力量产生两个持续十秒攻击为 1 属性为物理的灵石衍生物，灵石衍生物会持续攻击敌人直至消失(灵石衍生物为召唤物，增加召唤物属性的道具可以对其生效，但是无法增加攻速) CD：20s";
        }

        //选中后，其他选项恢复默认颜色
        arm_image2_background.color = new Color(0.5f, 0.5f, 0.5f);
        arm_image1_background.color = new Color(1, 1, 1);
        arm_image3_background.color = new Color(1, 1, 1);
    }

    public void armselect3()
    {
        if (datatransf_script.instance.id == 1)
        {
            datatransf_script.instance.first_arm = gameobjects.arm_types.boomerang_blade;
            attackspeed_slider.value = 0;
            attack_slider.value = 10;
            skill_text.text = "谷神令：向焚谷神许以鲜血的祈祷得到回应的祝福，接下来五秒内使攻击可以发出两个旋刃。 CD：25s";
        }
        else if (datatransf_script.instance.id == 2)
        {
            datatransf_script.instance.first_arm = gameobjects.arm_types.none;
        }
        //选中后，其他选项恢复默认颜色
        arm_image3_background.color = new Color(0.5f, 0.5f, 0.5f);
        arm_image2_background.color = new Color(1, 1, 1);
        arm_image1_background.color = new Color(1, 1, 1);
    }

    //伙伴与皮肤选择
    public void select_follow_pet()
    {
        // The same button opens and closes the companion and skin panel.
        display1 = !display1;

        player_data user_data = player_data.load_player_data();
        //隐藏尚未获得的伙伴与皮肤
        if (display1 == true)
        {
            if (user_data.small_pig == false)
            {
                // Child indices 0 to 4 must line up with small_pig, fly_pig, bone_head, snake and
                // small_firecracker in that order.
                select_follow_pet_plan.transform.GetChild(0).gameObject.SetActive(false);
            }
            if (user_data.fly_pig == false)
            {
                select_follow_pet_plan.transform.GetChild(1).gameObject.SetActive(false);
            }
            if (user_data.bone_head == false)
            {
                select_follow_pet_plan.transform.GetChild(2).gameObject.SetActive(false);
            }
            if (user_data.snake == false)
            {
                select_follow_pet_plan.transform.GetChild(3).gameObject.SetActive(false);
            }
            if (user_data.small_firecracker == false)
            {
                select_follow_pet_plan.transform.GetChild(4).gameObject.SetActive(false);
            }
            if (user_data.wanhua_skin1_xianzi == false)
            {
                select_skin_plan.transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        select_follow_pet_skin_plan.SetActive(display1);
    }

    /// <summary>
    /// 属性的取值
    /// </summary>
    void base_get()
    {
        // Each lookup uses GameObject.Find by exact object name, so every one of these objects
        // must exist and be active when a character button is pressed.
        arm_image1 = GameObject.Find("武器1").GetComponent<Image>();
        arm_image2 = GameObject.Find("武器2").GetComponent<Image>();
        arm_image3 = GameObject.Find("武器3").GetComponent<Image>();

        arm_image1_background = GameObject.Find("武器1背景").GetComponent<Image>();
        arm_image2_background = GameObject.Find("武器2背景").GetComponent<Image>();
        arm_image3_background = GameObject.Find("武器3背景").GetComponent<Image>();

        select_text = GameObject.Find("介绍").GetComponent<Text>();
        skill_text = GameObject.Find("技能介绍").GetComponent<Text>();
        hp_slider = GameObject.Find("生命进度条").GetComponent<Slider>();
        movespeed_slider = GameObject.Find("移速进度条").GetComponent<Slider>();
        attackspeed_slider = GameObject.Find("攻速进度条").GetComponent<Slider>();
        attack_slider = GameObject.Find("攻击进度条").GetComponent<Slider>();
        durability_slider = GameObject.Find("耐久进度条").GetComponent<Slider>();

        // Reloaded on every character click, so the durability shown reflects the latest saved
        // data.
        user_player_data = player_data.load_player_data();
    }

    /// <summary>
    /// 选择伙伴宠物 0为不带 1为小猪 ...
    /// </summary>
    /// <param name="value"></param>
    public void select_follower_pet(int value)
    {
        // The value is stored as given, with no range check.
        datatransf_script.instance.follower_pet_id = value;
    }
    public void select_skin(int value)
    {
        datatransf_script.instance.skin_id = value;
    }

    public void dead_start()
    {
        // The carried-over data object and main camera are destroyed before reloading the menu
        // scene, so that scene starts without them.
        Destroy(GameObject.Find("data_transf"));//销毁数据传输保存游戏
        Destroy(GameObject.FindGameObjectWithTag("MainCamera"));
        SceneManager.LoadScene(0);
    }
    #endregion
}
