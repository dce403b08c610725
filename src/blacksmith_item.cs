/*
 * A blacksmith panel cell that holds an item, weapon or accessory; when pressed it writes that
 * object's rank-colored name and description into player_s's blacksmith text fields.
 * blacksmith_tag adds more behavior. A tag 4 cell, a craftable accessory, clears the material
 * cells and fills them with the making items its recipe needs, with owned and required counts. A
 * tag 3 cell, a weapon to upgrade, fills them with two required accessories picked by weapon id.
 * Material cells filled this way are set to tag 2, so pressing one only shows its info.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[AddComponentMenu("mycomponent/blacksmith_item")]
//铁匠格子类型
public class blacksmith_item : Button
{
    /// <summary>
    /// 2 marks a material cell, 3 a weapon to upgrade and 4 an accessory to craft; any other value
    /// only shows info.
    /// </summary>
    public int blacksmith_tag = 0;//因为有4个格子需要区分
    //格子的item图案
    public Image item_image;//打造物品图片

    public arm_object this_armobject;//武器
    public item this_item;//item格存放
    public accessory this_accessory;//打造配件存放

    /// <summary>
    /// Refreshed from player_s.instance on every physics step rather than in Start, so it is null
    /// until the first FixedUpdate. The tag 3 path and display_update_arm_accessory read it.
    /// </summary>
    public player_s this_playerscript;
    protected override void Start()
    {
        // Child 0 must carry this cell's Image.
        item_image = transform.GetChild(0).gameObject.GetComponent<Image>();
    }
    private void FixedUpdate()
    {
        this_playerscript = player_s.instance;
    }

    //点击任何格子可以显示该格子物品的名称和介绍
    public override void OnPointerDown(PointerEventData eventData)
    {
        //判断是哪种物体
        int type = -1;//-1不是这三个里之一，0是item，1构件，2配件
        // Only one object is described even if several are set: the item comes before the weapon,
        // and the weapon before the accessory.
        if (this_item != null)
        {
            type = 0;
        }
        else if (this_armobject != null)
        {
            type = 1;
        }
        else if (this_accessory != null)
        {
            type = 2;
        }
        // An empty cell (type -1) writes null text and a white name color, clearing both fields.
        display_name(type);
        display_info(type);
        //点击物品制造界面上的制造物品更新两个材料面板
        if (blacksmith_tag == 4)
        {
            // This path reads player_s.instance directly, while the tag 3 path and
            // display_update_arm_accessory use the cached this_playerscript.
            player_s script = player_s.instance;

            script.clear_accessory_metrial();//先清理一次原材料格子置空

            script.click_accessory = this_accessory.id;//配件的ID记录

            // The material cells are found as the parents of player_s's material images, so each
            // image must sit directly under its blacksmith_item cell.
            GameObject make_1st_metrial = script.material1_image.transform.parent.gameObject;
            GameObject make_2st_metrial = script.material2_image.transform.parent.gameObject;

            // Recipe by accessory id, giving the first and second making ids: 1 uses 1 and 2, 2
            // uses 1 and 3, 3 uses 1 and 4, 4 uses 2 and 3, 5 uses 1 only, 6 uses 2 and 4, 7 uses
            // 3 and 4. Other ids assign nothing here.
            switch (this_accessory.id)
            {
                case 1:
                    make_1st_metrial.GetComponent<blacksmith_item>().blacksmith_tag = 2;
                    make_1st_metrial.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
                    make_1st_metrial.GetComponent<blacksmith_item>().this_item = script.makings[1];
                    make_1st_metrial.GetComponent<blacksmith_item>().item_image.sprite = make_1st_metrial.GetComponent<blacksmith_item>().this_item.item_image;

                    make_2st_metrial.GetComponent<blacksmith_item>().blacksmith_tag = 2;
                    make_2st_metrial.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
                    make_2st_metrial.GetComponent<blacksmith_item>().this_item = script.makings[2];
                    make_2st_metrial.GetComponent<blacksmith_item>().item_image.sprite = make_2st_metrial.GetComponent<blacksmith_item>().this_item.item_image;
                    break;

                case 2:
                    make_1st_metrial.GetComponent<blacksmith_item>().blacksmith_tag = 2;
                    make_1st_metrial.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
                    make_1st_metrial.GetComponent<blacksmith_item>().this_item = script.makings[1];
                    make_1st_metrial.GetComponent<blacksmith_item>().item_image.sprite = make_1st_metrial.GetComponent<blacksmith_item>().this_item.item_image;

                    make_2st_metrial.GetComponent<blacksmith_item>().blacksmith_tag = 2;
                    make_2st_metrial.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
                    make_2st_metrial.GetComponent<blacksmith_item>().this_item = script.makings[3];
                    make_2st_metrial.GetComponent<blacksmith_item>().item_image.sprite = make_2st_metrial.GetComponent<blacksmith_item>().this_item.item_image;
                    break;

                case 3:
                    make_1st_metrial.GetComponent<blacksmith_item>().blacksmith_tag = 2;
                    make_1st_metrial.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
                    make_1st_metrial.GetComponent<blacksmith_item>().this_item = script.makings[1];
                    make_1st_metrial.GetComponent<blacksmith_item>().item_image.sprite = make_1st_metrial.GetComponent<blacksmith_item>().this_item.item_image;

                    make_2st_metrial.GetComponent<blacksmith_item>().blacksmith_tag = 2;
                    make_2st_metrial.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
                    make_2st_metrial.GetComponent<blacksmith_item>().this_item = script.makings[4];
                    make_2st_metrial.GetComponent<blacksmith_item>().item_image.sprite = make_2st_metrial.GetComponent<blacksmith_item>().this_item.item_image;
                    break;

                case 4:
                    make_1st_metrial.GetComponent<blacksmith_item>().blacksmith_tag = 2;
                    make_1st_metrial.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
                    make_1st_metrial.GetComponent<blacksmith_item>().this_item = script.makings[2];
                    make_1st_metrial.GetComponent<blacksmith_item>().item_image.sprite = make_1st_metrial.GetComponent<blacksmith_item>().this_item.item_image;

                    make_2st_metrial.GetComponent<blacksmith_item>().blacksmith_tag = 2;
                    make_2st_metrial.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
                    make_2st_metrial.GetComponent<blacksmith_item>().this_item = script.makings[3];
                    make_2st_metrial.GetComponent<blacksmith_item>().item_image.sprite = make_2st_metrial.GetComponent<blacksmith_item>().this_item.item_image;
                    break;

                case 5:
                    make_1st_metrial.GetComponent<blacksmith_item>().blacksmith_tag = 2;
                    make_1st_metrial.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
                    make_1st_metrial.GetComponent<blacksmith_item>().this_item = script.makings[1];
                    make_1st_metrial.GetComponent<blacksmith_item>().item_image.sprite = make_1st_metrial.GetComponent<blacksmith_item>().this_item.item_image;

                    // Accessory 5 needs one material: the second cell's image is made transparent
                    // and it is given no item here.
                    make_2st_metrial.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 0);
                    break;
                case 6:
                    make_1st_metrial.GetComponent<blacksmith_item>().blacksmith_tag = 2;
                    make_1st_metrial.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
                    make_1st_metrial.GetComponent<blacksmith_item>().this_item = script.makings[2];
                    make_1st_metrial.GetComponent<blacksmith_item>().item_image.sprite = make_1st_metrial.GetComponent<blacksmith_item>().this_item.item_image;

                    make_2st_metrial.GetComponent<blacksmith_item>().blacksmith_tag = 2;
                    make_2st_metrial.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
                    make_2st_metrial.GetComponent<blacksmith_item>().this_item = script.makings[4];
                    make_2st_metrial.GetComponent<blacksmith_item>().item_image.sprite = make_2st_metrial.GetComponent<blacksmith_item>().this_item.item_image;
                    break;
                case 7:
                    make_1st_metrial.GetComponent<blacksmith_item>().blacksmith_tag = 2;
                    make_1st_metrial.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
                    make_1st_metrial.GetComponent<blacksmith_item>().this_item = script.makings[3];
                    make_1st_metrial.GetComponent<blacksmith_item>().item_image.sprite = make_1st_metrial.GetComponent<blacksmith_item>().this_item.item_image;

                    make_2st_metrial.GetComponent<blacksmith_item>().blacksmith_tag = 2;
                    make_2st_metrial.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
                    make_2st_metrial.GetComponent<blacksmith_item>().this_item = script.makings[4];
                    make_2st_metrial.GetComponent<blacksmith_item>().item_image.sprite = make_2st_metrial.GetComponent<blacksmith_item>().this_item.item_image;
                    break;
            }

            //根据配件的材料显示物品的数目
            if (make_1st_metrial.GetComponent<blacksmith_item>().this_item.id < 3)
            {
                // Making ids 1 and 2 need 2 each and higher ids need 1. The text shows owned over
                // required on three lines, e.g. owning 3 of making 1 shows 3, a slash and 2.
                script.material1_num_text.text = make_1st_metrial.GetComponent<blacksmith_item>().this_item.num.ToString() + "\n/\n" + (2).ToString();
            }
            else
            {
                script.material1_num_text.text = make_1st_metrial.GetComponent<blacksmith_item>().this_item.num.ToString() + "\n/\n" + (1).ToString();
            }

            // Only the second cell is null-checked, because accessory 5 assigns it no item; when
            // it is empty its count text is not written here.
            if (make_2st_metrial.GetComponent<blacksmith_item>().this_item != null)//第一个材料才可以为空
            {
                if (make_2st_metrial.GetComponent<blacksmith_item>().this_item.id < 3)
                {
                    script.material2_num_text.text = make_2st_metrial.GetComponent<blacksmith_item>().this_item.num.ToString() + "\n/\n" + (2).ToString();
                }
                else
                {
                    script.material2_num_text.text = make_2st_metrial.GetComponent<blacksmith_item>().this_item.num.ToString() + "\n/\n" + (1).ToString();
                }
            }
            
        }
        else if (blacksmith_tag == 3)//武器升级界面
        {
            player_s script = this_playerscript;
            script.clear_arm_metrial();//先清理一次原材料格子置空
            GameObject make_1st_metrial = script.material1_image.transform.parent.gameObject;
            GameObject make_2st_metrial = script.material2_image.transform.parent.gameObject;

            // Records the weapon id in click_arm before the switch picks its two required
            // accessory ids.
            script.click_arm = this_armobject.id;

            // Weapon id to accessory pair, e.g. id 18 needs accessories 5 and 2, and id 69 needs 4
            // and 7. Ids not listed assign no materials and write no counts.
            switch (this_armobject.id)
            {
                case 2:
                case 3:
                case 4:
                case 5:
                case 13:
                case 14:
                case 31:
                case 32:
                case 34:
                case 37:
                case 43:
                case 48:
                case 66:
                case 75:
                case 76:
                case 78:
                case 81:
                case 83:
                case 90:
                case 91:
                case 92:
                case 93:
                case 96:
                case 97:
                case 99:
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 3, 3);
                    break;
                case 6:
                case 7:
                case 8:
                case 11:
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 1, 1);
                    break;
                case 9:
                case 10:
                case 17:
                case 49:
                case 82:
                case 84:
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 2, 2);
                    break;
                case 15:
                case 44:
                case 68:
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 4, 3);
                    break;
                case 18:
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 5, 2);
                    break;
                case 19:
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 3, 1);
                    break;
                case 69:
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 4, 7);
                    break;
                case 20:
                case 22:
                case 24:
                case 26:
                case 28:
                case 30:
                case 40:
                case 42:
                case 67:
                case 70:
                case 73:
                case 74:
                case 95:
                case 98:
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 4, 4);
                    break;
                case 21:
                case 23:
                case 25:
                case 27:
                    // These ids map to the same pair as id 19, accessories 3 and 1, through a
                    // separate case group.
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 3, 1);
                    break;
                case 16:
                case 33:
                case 35:
                case 47:
                case 86:
                case 87:
                case 88:
                case 89:
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 3, 5);
                    break;
                case 38:
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 3, 7);
                    break;
                case 77:
                case 79:
                case 94:
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 6, 6);
                    break;
                case 39:
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 7, 7);
                    break;
                case 41:
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 2, 4);
                    break;
                case 45:
                case 46:
                case 85:
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 5, 5);
                    break;
                case 71:
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 4, 5);
                    break;
                case 72:
                    display_update_arm_accessory(make_1st_metrial, make_2st_metrial, 1, 2);
                    break;
            }
        }
    }

    /// <summary>
    /// Picks the description by type. In a weapon-upgrade cell (tag 3), the weapon's update_text
    /// goes on its own line before its description. Type -1 leaves the text null.
    /// </summary>
    private void display_info(int type)
    {
        string info_text = null;
        switch (type)
        {
            case 0:
                info_text = this_item.infomation;
                break;
            case 1:
                if (blacksmith_tag == 3)
                {
                    info_text = this_armobject.update_text + "\n" + this_armobject.infomation;
                }
                else
                {
                    info_text = this_armobject.infomation;
                }
                break;
            case 2:
                info_text = this_accessory.infomation;
                break;
        }
        player_s.instance.black_smith_info.text = info_text;
    }

    /// <summary>
    /// Two switches on the same type: the first picks the rank for the name color and falls back to
    /// white, the second picks the name. Weapons use arm_name; items and accessories use itemname.
    /// </summary>
    private void display_name(int type)
    {
        gameobjects.ranks name_rank = gameobjects.ranks.white;
        switch (type)
        {
            case 0:
                name_rank = this_item.item_rank;
                break;
            case 1:
                name_rank = this_armobject.rank;
                break;
            case 2:
                name_rank = this_accessory.item_rank;
                break;
        }
        player_s.instance.black_smith_name.color = gameobjects.rank_color.get_rank_color(name_rank);

        string name_text = null;
        switch (type)
        {
            case 0:
                name_text = this_item.itemname;
                break;
            case 1:
                name_text = this_armobject.arm_name;
                break;
            case 2:
                name_text = this_accessory.itemname;
                break;
        }
        player_s.instance.black_smith_name.text = name_text;
    }

    /// <summary>
    /// Puts accessorys[accessory1_id] and accessorys[accessory2_id] into the two material slots.
    /// Each is shown as owned over 1, and when the two ids are equal both panels show the same
    /// stock.
    /// </summary>
    private void display_update_arm_accessory(GameObject material1_slot, GameObject material2_slot, int accessory1_id, int accessory2_id)
    {
        // Each material cell is set to tag 2, so pressing it later only shows the accessory's
        // info, and its image is made opaque.
        material1_slot.GetComponent<blacksmith_item>().blacksmith_tag = 2;
        material1_slot.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
        // The accessory goes into this_accessory, so a press describes it as type 2 as long as the
        // cell's item and weapon are empty.
        material1_slot.GetComponent<blacksmith_item>().this_accessory = this_playerscript.accessorys[accessory1_id];
        material1_slot.GetComponent<blacksmith_item>().item_image.sprite = material1_slot.GetComponent<blacksmith_item>().this_accessory.item_image;

        material2_slot.GetComponent<blacksmith_item>().blacksmith_tag = 2;
        material2_slot.GetComponent<blacksmith_item>().item_image.color = new Color(1, 1, 1, 1);
        material2_slot.GetComponent<blacksmith_item>().this_accessory = this_playerscript.accessorys[accessory2_id];
        material2_slot.GetComponent<blacksmith_item>().item_image.sprite = material2_slot.GetComponent<blacksmith_item>().this_accessory.item_image;

        // The counts come from this_playerscript, so this needs FixedUpdate to have run at least
        // once on this cell.
        this_playerscript.material1_num_text.text = material1_slot.GetComponent<blacksmith_item>().this_accessory.num.ToString() + "\n/\n" + (1).ToString();
        this_playerscript.material2_num_text.text = material2_slot.GetComponent<blacksmith_item>().this_accessory.num.ToString() + "\n/\n" + (1).ToString();
    }
}
