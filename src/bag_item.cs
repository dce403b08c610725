/*
 * A bag or equipment slot button that shows an item's sprite and two-digit count and reacts to
 * clicks. FixedUpdate redraws the count, hides the slot when it holds nothing, drops used-up
 * non-accessory items from the player's real_bag, and times a 25-step double-click window.
 * Double-clicking an accessory in a bag slot (bag_tag 0) equips it into a free arm accessory slot
 * and applies its stat bonus. In an equipped slot (bag_tag 1) a double click takes the bonus away
 * and returns the accessory to the bag. A single press shows name, description and sale price,
 * tracked in the static now_click_item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
//格子item
[AddComponentMenu("mycomponent/bag_item")]//菜单创建
public class bag_item : Button
{
    //格子的item图案
    public Image item_image;
    /// <summary>
    /// Ones digit of the count; Start binds it to child 1.
    /// </summary>
    public Image ge_num;
    /// <summary>
    /// Tens digit of the count; Start binds it to child 2, and display_num hides it for counts
    /// below 10.
    /// </summary>
    public Image shi_num;

    public item this_item;//item格存放
    public arm_object this_armobject;//武器
    public int bag_tag = 0;//0表示起始,背包
    /// <summary>
    /// 1 or 2 marks which arm accessory slot this cell shows. remove_accessory frees the matching
    /// arm slot, and OnPointerDown still shows info for these cells at count 0.
    /// </summary>
    public int accessory_index = 0;

    private player_s this_playerscript;
    /// <summary>
    /// Counts FixedUpdate steps since the first click; at 25 the double click window closes.
    /// </summary>
    private int double_click_time = 0;//用于检测双击的间隔时间
    private int click_num = 0;//点击次数
    /// <summary>
    /// Set by the first accessory click; double_click_time only advances while this is true.
    /// </summary>
    private bool able_double_click = false;

    /// <summary>
    /// Static, so shared by every slot: it holds the item last shown with a sale price, and weapons
    /// and de_prop items set it back to null.
    /// </summary>
    public static item now_click_item;//当前点击的物品

    /// <summary>
    /// Child order is fixed: child 0 is the item image, child 1 the ones digit, child 2 the tens
    /// digit. player_s.instance is cached once here, so it must be set by the time this runs.
    /// </summary>
    protected override void Start()
    {
        ge_num = transform.GetChild(1).gameObject.GetComponent<Image>();
        shi_num = transform.GetChild(2).gameObject.GetComponent<Image>();
        item_image = transform.GetChild(0).gameObject.GetComponent<Image>();
        
        this_playerscript = player_s.instance;
    }
    private void FixedUpdate()
    {
        if (this_item != null)
        {
            display_num();
        }


        // A slot with neither item nor weapon is made fully transparent, hiding the image and both
        // digits.
        if (this_item == null&&this_armobject==null)
        {
            item_image.color = new Color(1, 1, 1, 0);
            ge_num.color = new Color(1, 1, 1, 0);
            shi_num.color = new Color(1, 1, 1, 0);
        }
        no_item_remove();
        // The window is measured in physics steps, so its length depends on the fixed timestep; at
        // 0.02 s per step, 25 steps is half a second.
        if(able_double_click)
        {
            double_click_time++;
        }

        if(double_click_time>=25)
        {
            double_click_time = 0;
            //超过了双击的间隔时间
            able_double_click = false;
            click_num = 0;
        }
    }
    /// <summary>
    /// Runs every FixedUpdate, so an item whose num drops to 0 or below leaves real_bag on the next
    /// step. Accessories stay referenced instead, and only bag slots (accessory_index 0) are
    /// hidden, so equipped slots keep showing.
    /// </summary>
    private void no_item_remove()//没有数量的item从格子中移出
    {
        if (this_item != null && this_item.num <= 0)//没有物品了，并且该item图不会被移除
        {
            if (this_item.itemtype != item_type.accessory)
            {
                this_playerscript.real_bag.bag_item.Remove(this_item);
                item_image.color = new Color(1, 1, 1, 0);
                ge_num.color = new Color(1, 1, 1, 0);
                shi_num.color = new Color(1, 1, 1, 0);
            }
            else//配件则隐藏显示
            {
                if (accessory_index == 0)
                {
                    item_image.color = new Color(1, 1, 1, 0);
                    ge_num.color = new Color(1, 1, 1, 0);
                    shi_num.color = new Color(1, 1, 1, 0);
                }
            }
        }
    }
    //双击配件使其装载
    public override void OnPointerUp(PointerEventData eventData)
    {
        // Only accessories react to pointer up; other items ignore it.
        if(this_item!=null && this_item.itemtype == item_type.accessory)
        {
            // Example: a click at step 0 sets click_num to 1, and a click at step 10 makes it 2
            // and equips or unequips. If step 25 comes first, FixedUpdate resets click_num to 0
            // and the next click starts a new pair.
            if (click_num == 0)
            {
                able_double_click = true;
            }
            click_num++;

            if (click_num == 2)
            {
                // bag_tag 0 is a bag slot, so a double click equips from it.
                if (bag_tag == 0)
                {
                    add_accessory();
                }
                if (bag_tag == 1)//脱下配件
                {
                    remove_accessory();
                }
                //双击了
                double_click_time = 0;
                able_double_click = false;
                click_num = 0;
            }
        }
    }
    /// <summary>
    /// Needs num above 0 and a free arm slot, where 0 means empty. It takes one accessory from the
    /// stack, adds its bonus to arm.instance.this_zengyi or to crit_probability, and fills the
    /// first free slot. Ids outside 1-4, 6 and 7 are equipped with no stat change.
    /// </summary>
    public void add_accessory()
    {
        if (this_item.num > 0)
        {
            if (arm.instance.accessory1 == 0 || arm.instance.accessory2 == 0)//配件栏位还有空余的话
            {
                int accessory_id = this_item.id;

                this_item.num--;
                gameobjects.armzengyi zengyi = arm.instance.this_zengyi;
                switch (accessory_id)
                {
                    case 1://fast_bullets
                        zengyi.ballspeed += 0.1f;
                        break;
                    case 2://poison_agent
                        zengyi.poison += 1;
                        break;
                    case 3://"wether_stone
                        zengyi.attack += 0.1f;
                        break;
                    case 4://"supper_warm
                        zengyi.attackspeed += 0.1f;
                        break;
                    case 6://garnet
                        arm.instance.crit_probability += 0.05f;
                        break;
                    case 7://bleeding_stone
                        zengyi.get_blood += 0.03f;
                        break;
                }
                // accessory1 is filled first, so accessory2 is only used when accessory1 is
                // already taken.
                if (arm.instance.accessory1 == 0)
                {
                    arm.instance.accessory1 = accessory_id;
                    // Child 1 of the equipped-accessory panel shows the first slot and child 2 the
                    // second. Each gets the player's accessorys entry for this id, with its sprite
                    // made opaque.
                    GameObject.Find("背包当前武器配件").transform.GetChild(1).gameObject.GetComponent<bag_item>().this_item = this_playerscript.accessorys[accessory_id];//赋予item到武器栏上
                    GameObject.Find("背包当前武器配件").transform.GetChild(1).gameObject.GetComponent<bag_item>().item_image.sprite = this_playerscript.accessorys[accessory_id].item_image;
                    GameObject.Find("背包当前武器配件").transform.GetChild(1).gameObject.GetComponent<bag_item>().item_image.color = new Color(1, 1, 1, 1);
                }
                else if (arm.instance.accessory2 == 0)
                {
                    arm.instance.accessory2 = accessory_id;
                    GameObject.Find("背包当前武器配件").transform.GetChild(2).gameObject.GetComponent<bag_item>().this_item = this_playerscript.accessorys[accessory_id];//赋予item到武器栏上
                    GameObject.Find("背包当前武器配件").transform.GetChild(2).gameObject.GetComponent<bag_item>().item_image.sprite = this_playerscript.accessorys[accessory_id].item_image;
                    GameObject.Find("背包当前武器配件").transform.GetChild(2).gameObject.GetComponent<bag_item>().item_image.color = new Color(1, 1, 1, 1);
                }
            }
            else//配件栏位已满
            {
                // Both slots full: a tip is shown and nothing is used up or changed.
                datatransf_script.global_tips_display("只能装备两个配件", 1, 1, 1);
            }
        }

    }
    /// <summary>
    /// Mirror of add_accessory: it subtracts the same bonus for the id, empties this cell, and
    /// frees accessory1 or accessory2 according to accessory_index. It then adds one accessorys[id]
    /// back to real_bag through bag.add_item_to_bag. this_item must be non-null, since its id is
    /// read first.
    /// </summary>
    public void remove_accessory()
    {
        int accessory_id = this_item.id;
        gameobjects.armzengyi zengyi = arm.instance.this_zengyi;
        switch (accessory_id)
        {
            case 1://fast_bullets
                zengyi.ballspeed -= 0.1f;
                break;
            case 2://poison_agent
                zengyi.poison -= 1;
                break;
            case 3://"wether_stone
                zengyi.attack -= 0.1f;
                break;
            case 4://"supper_warm
                zengyi.attackspeed -= 0.1f;
                break;
            case 6://garnet
                arm.instance.crit_probability -= 0.05f;
                break;
            case 7://bleeding_stone
                zengyi.get_blood -= 0.03f;
                break;
        }
        // The id was saved above because this_item is cleared here, before the bag refund uses it.
        this_item = null;
        item_image.color = new Color(1, 1, 1, 0);
        if (accessory_index == 1)
        {
            arm.instance.accessory1 = 0;
        }
        if (accessory_index == 2)
        {
            arm.instance.accessory2 = 0;
        }
        bag.add_item_to_bag(this_playerscript.real_bag.bag_item, 1, this_playerscript.accessorys[accessory_id]);
    }

    //点击任何格子可以显示该格子物品的名称和介绍
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (this_item != null )
        {
            // An item at count 0 shows nothing unless this is equipped slot 1 or 2.
            if (this_item.num > 0 || accessory_index==1 || accessory_index==2)
            {
                display_name_info(this_item);
            } 
        }
        // A weapon cell shows weapon info, which also hides the sale controls. If a cell holds
        // both an item and a weapon, the weapon's text is written last and wins.
        if(this_armobject!=null)
        {
            display_name_info(this_armobject);
        }
    }

    /// <summary>
    /// Writes name, rank color and description into the scene's name and description Text objects,
    /// adding now_count for no_point_prop items. Any type except de_prop then becomes
    /// now_click_item and shows the sell button with a two-digit price.
    /// </summary>
    public static void display_name_info(item shown_item)
    {
        GameObject.Find("介绍名称").GetComponent<Text>().text = shown_item.name;
        GameObject.Find("介绍名称").GetComponent<Text>().color = gameobjects.rank_color.get_rank_color(shown_item.item_rank);
        GameObject.Find("介绍").GetComponent<Text>().text = shown_item.infomation;
        if(shown_item.itemtype == item_type.no_point_prop)
        {
            GameObject.Find("介绍").GetComponent<Text>().text = GameObject.Find("介绍").GetComponent<Text>().text + "当前数量:" + ((no_point_prop)shown_item).now_count.ToString();
        }

        //显示出售的按钮
        if(shown_item.itemtype!=item_type.de_prop && shown_item!=null)
        {
            player_s.instance.salt_button.SetActive(true);//显示出售的按钮
            player_s.instance.item_price.SetActive(true);
            now_click_item = shown_item;
            int price = now_click_item.price;
            Image price1 = player_s.instance.item_price.transform.GetChild(0).GetComponent<Image>();
            Image price2 = player_s.instance.item_price.transform.GetChild(1).GetComponent<Image>();
            // The price is drawn as tens and ones sprites: price 37 shows 3 and 7, and price 5
            // shows 0 and 5.
            if((price-10)<0)
            {
                price1.sprite = player_s.instance.blod_numbers[0];
                price2.sprite = player_s.instance.blod_numbers[price];
            }
            else
            {
                price1.sprite = player_s.instance.blod_numbers[price/10];
                price2.sprite = player_s.instance.blod_numbers[price-(price/10*10)];
            }
        }
        else
        {
            player_s.instance.salt_button.SetActive(false);//关闭出售的按钮
            player_s.instance.item_price.SetActive(false);
            now_click_item = null;
        }
    }

    /// <summary>
    /// Weapons are never offered for sale here: it clears now_click_item and hides the sell
    /// controls. It then shows name, rank color and description, followed by one colored line per
    /// id in add_red_material_list, built from makings[id]'s itemname and red_material_update_text.
    /// </summary>
    public static void display_name_info(arm_object shown_arm)
    {
        now_click_item = null;
        player_s.instance.salt_button.SetActive(false);//关闭出售的按钮
        player_s.instance.item_price.SetActive(false);
        //武器信息
        GameObject.Find("介绍名称").GetComponent<Text>().text = shown_arm.name;
        GameObject.Find("介绍名称").GetComponent<Text>().color = gameobjects.rank_color.get_rank_color(shown_arm.rank);
        GameObject.Find("介绍").GetComponent<Text>().text = shown_arm.infomation + "\n<color=#000000>升级武器额外效果:</color>\n";
        foreach (var item in player_s.instance.add_red_material_list)
        {
            GameObject.Find("介绍").GetComponent<Text>().text = GameObject.Find("介绍").GetComponent<Text>().text + "<color=#e48572>" + player_s.instance.makings[item].itemname + "：" + player_s.instance.makings[item].red_material_update_text + "</color>\n";
        }
    }

    //显示当前物品数目
    private void display_num()
    {
        // The count splits into digits, e.g. 23 gives tens 2 and ones 3. Below 10 the tens digit
        // is hidden; from 10 it shows as the ones digit does.
        int num = this_item.num;
        if(num-10<0)//小于十个
        {
            shi_num.color = new Color(1, 1, 1, 0);
            ge_num.sprite = this_playerscript.blod_numbers[num];
        }
        else
        {
            // The tens digit copies the ones digit's color instead of being forced opaque, so it
            // stays hidden whenever the ones digit is.
            shi_num.color = ge_num.color;
            shi_num.sprite = this_playerscript.blod_numbers[num / 10];
            ge_num.sprite = this_playerscript.blod_numbers[num - (num / 10 * 10)];
        }
    }
}
