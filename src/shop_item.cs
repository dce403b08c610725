/*
 * Runs one shop stand. While a normal stand holds an item, it shows the item's price as tens and
 * units digit sprites. When an object named like the player collides with it, the stand binds the
 * player's buy button to its purchase handler and fills the shared info panel. Leaving the
 * collision unbinds the button and hides the panel. A normal stand charges money and hands the
 * item to the player's bags and equipped slots by item type. A refresh stand (shop_tag 1) asks the
 * player to restock the shop instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("mycomponent/shop_item")]
public class shop_item : MonoBehaviour
{
    /// <summary>
    /// Passed to set_goods_item_null after a purchase to say which slot this stand is.
    /// </summary>
    public int index;

    /// <summary>
    /// 记录商店类型的物品，0是正常物品，1是刷新物品
    /// </summary>
    public int shop_tag;

    public SpriteRenderer item_image;
    public SpriteRenderer ge_num;
    public SpriteRenderer shi_num;
    public item this_item;

    /// <summary>
    /// Cached in Start from the player singleton, which must exist by then because every handler
    /// uses it.
    /// </summary>
    private player_s this_playerscript;

    protected void Start()
    {
        this_playerscript = player_s.instance;
    }

    private void FixedUpdate()
    {
        display_money();

        // Keeps the item picture and both digits one layer above the stand's own sprite, whatever
        // order that sprite is given.
        item_image.sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 1;
        ge_num.sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 1;
        shi_num.sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 1;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.name.Contains("player"))
        {
            // Empty normal stands ignore the player, so the button keeps whatever binding it had.
            if(this_item != null || shop_tag != 0)
            {
                // The stand touched last takes the buy button, so touching two stands at once binds
                // one purchase to a click.
                this_playerscript.buy_item_button.onClick.RemoveAllListeners();
                this_playerscript.buy_item_button.onClick.AddListener(buy_goods);
                display_name_info_price();
            }
        }
    }

    private void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.name.Contains("player"))
        {
            this_playerscript.buy_item_button.onClick.RemoveAllListeners();
            // The panel being hidden is two levels above the info text.
            this_playerscript.good_info.transform.parent.parent.gameObject.SetActive(false);
            this_playerscript.good_info.text = "";
        }
    }

    private void display_money()
    {
        // Refresh stands show no price digits.
        if(shop_tag != 0)
        {
            return;
        }
        if (this_item != null)
        {
            int price = this_item.price;
            // Digit sprites are indexed by single digits, so this two-sprite display covers prices
            // 0 to 99.
            if(price - 10 < 0)
            {
                // The tens digit is made transparent here and visible again by the two-digit
                // branch.
                shi_num.color = new Color(1, 1, 1, 0);
                ge_num.sprite = this_playerscript.numbers[price];
            }
            else
            {
                shi_num.color = ge_num.color;
                shi_num.sprite = this_playerscript.numbers[price / 10];
                // Example: price 37 gives tens 37 / 10 = 3 and units 37 - 30 = 7.
                ge_num.sprite = this_playerscript.numbers[price - (price / 10) * 10];
            }
        }
        else
        {
            // After a purchase clears the stand, both digits show zero, or only the units zero if
            // the tens digit was left transparent.
            shi_num.sprite = this_playerscript.numbers[0];
            ge_num.sprite = this_playerscript.numbers[0];
        }
    }

    private void buy_goods()
    {
        // 刷新商店的物品
        if(shop_tag == 1)
        {
            if (shop_tag == 1)
            {
                this_playerscript.update_shop_item();
            }
            // Refresh stands never deduct money or touch the bags here.
            return;
        }

        if (this_item != null)
        {
            // 判断物品自身的类型
            if (this_playerscript.money >= this_item.price)
            {
                // Money is taken before the type-specific handling below, and set_goods_item_null
                // runs after it.
                this_playerscript.money -= this_item.price;
                // Items of type de_prop go to their own bag in their branch further down instead.
                if(this_item.itemtype != item_type.de_prop)
                {
                    // 加入背包
                    bag.add_item_to_bag(this_playerscript.real_bag.bag_item, 1, this_item);
                }
                this_playerscript.set_goods_item_null(index);
                // 判断购入的物品类型
                if (this_item.itemtype == item_type.prop)
                {
                    // 如果你本来拿着有普通类型的物品，会在购买的时候生成原本物品到地面
                    if (this_playerscript.now_prop != null)
                    {
                        // 物品不相同才生成原物品
                        if (this_playerscript.now_prop.id != this_item.id)
                        {
                            // A different prop is already held, so its prefab is dropped at the
                            // player's position and its entry is removed from the main bag.
                            Instantiate(this_playerscript.props_perfab[this_playerscript.now_prop.id], this_playerscript.transform.position, Quaternion.identity);
                            this_playerscript.real_bag.bag_item.Remove(this_playerscript.props[this_playerscript.now_prop.id]);
                        }
                        else  //物品相同
                        {
                            // Buying the prop already held recharges it and shows the image for
                            // its maximum charge.
                            this_playerscript.now_prop.charging_full(this_playerscript.now_prop.id);
                            this_playerscript.now_prop_image.sprite = this_playerscript.now_prop.prop_image[this_playerscript.now_prop.max_charge_point];
                            datatransf_script.global_tips_display("能量已经充满", 1f, 1f, 1f);
                            return; // 能量充满的情况需要特殊处理，不改变物品，退出这次购物
                        }
                    }
                    // The cast relies on items of type prop being prop instances.
                    this_playerscript.now_prop = (prop)this_item;
                    this_playerscript.now_prop_image.sprite = this_item.item_image;
                    this_playerscript.now_prop_image.color = new Color(1, 1, 1, 1f);
                }
                else if (this_item.itemtype == item_type.no_point_prop)
                {
                    // 判断当前是否有存储储量不为0的非指向性物品
                    if (this_playerscript.now_no_point_prop != null && this_playerscript.now_no_point_prop.id != 0 && (this_item.id != this_playerscript.now_no_point_prop.id))
                    {
                        // 生成原非指向性物品，同时减少储量
                        Instantiate(this_playerscript.no_point_props_perfab[this_playerscript.now_no_point_prop.id]
                        , this_playerscript.transform.position, Quaternion.identity);
                        // The dropped item's stock is reduced by one purchase amount before it
                        // leaves the bag.
                        this_playerscript.now_no_point_prop.now_count -= this_playerscript.now_no_point_prop.get_count;
                        this_playerscript.real_bag.bag_item.Remove(this_playerscript.no_point_props[this_playerscript.now_no_point_prop.id]);
                    }
                    // A different item replaces the object under the arm, keeping the old object's
                    // z rotation. It starts hidden unless the player is currently using this kind
                    // of item.
                    if (this_item.id != this_playerscript.now_no_point_prop.id)
                    {
                        // 保存朝向，生成该非指向性物品
                        float z_rot_num = this_playerscript.now_no_point_prop_object.transform.eulerAngles.z;
                        Destroy(this_playerscript.now_no_point_prop_object);
                        this_playerscript.now_no_point_prop_object = Instantiate(this_playerscript.no_point_props[this_item.id].no_point_prop_gameobject, GameObject.Find("arm").transform.position,
                        Quaternion.identity, GameObject.Find("arm").transform);
                        this_playerscript.now_no_point_prop_object.transform.eulerAngles = new Vector3(0, 0, z_rot_num);

                        if (!this_playerscript.is_use_no_point_prop) {
                            this_playerscript.now_no_point_prop_object.SetActive(false);
                        }
                    }
                    // 无论什么情况都会添加储量
                    this_playerscript.now_no_point_prop = this_playerscript.no_point_props[this_item.id];
                    this_playerscript.now_no_point_prop.now_count += this_playerscript.now_no_point_prop.get_count;
                    // While the item is in use, its icon is left unchanged.
                    if (!this_playerscript.is_use_no_point_prop)
                    {
                        this_playerscript.now_no_point_prop_image.sprite = this_playerscript.now_no_point_prop.item_image;
                    }
                }
                else if (this_item.itemtype == item_type.de_prop)
                {
                    // 激活物品
                    de_prop.get_de_prop(this_item.id);
                    // 添加至背包
                    bag.add_item_to_bag(this_playerscript.de_prop_bag.bag_item, 1, this_item);
                    // 管理器中超弹物品减少
                    this_playerscript.de_prop_pool.Remove(this_playerscript.de_props[this_item.id]);
                }

                // Emptying the stand makes later collisions ignore it and display_money switch to
                // zero digits.
                this_item = null;
                item_image.color = new Color(1, 1, 1, 0);
                
            }
            else
            {
                // When money is short, only a tip is shown and the stand keeps its item.
                datatransf_script.global_tips_display("灵魂不足", 1f, 1f, 1f);
            }
        }
    }

    public void display_name_info_price()
    {
        if (this_item != null)
        {
            this_playerscript.good_info.transform.parent.parent.gameObject.SetActive(true);
            // Rich-text header at size 18, coloured by the item's rank, with the type string
            // appended after the name. The description follows on a new line.
            this_playerscript.good_info.text = "<size=18><color=" + gameobjects.rank_color.get_rank_color_string_hexadecimal(this_item.item_rank) + ">" + this_item.name;
            this_playerscript.good_info.text += item.get_item_type_str(this_item);
            this_playerscript.good_info.text += "</color></size>\n" + this_item.infomation;
        }
        else
        {
            if (shop_tag == 1)
            {
                this_playerscript.good_info.text = "刷新商品";
                this_playerscript.good_info.transform.parent.parent.gameObject.SetActive(true);
            }
            else
            {
                // An empty normal stand clears the text but leaves the panel's visibility as it
                // was.
                this_playerscript.good_info.text = "";
            }
        }
    }
}
