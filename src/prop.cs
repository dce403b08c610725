/*
 * Defines a rechargeable item asset whose charge count picks its icon from prop_image.
 * charging_full sets a charge per id, charging adds one, and each use method applies its effect
 * and then spends one charge through ordinary_use.
 */
using gameobjects;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "新道具", menuName = "自定义/新物品/新道具")]
public class prop : item
{
    /// <summary>
    /// Indexed by charge_point, so it needs one sprite per charge level, including 0.
    /// </summary>
    public Sprite[] prop_image;
    public int charge_point;
    public int max_charge_point;

    public prop()
    {
        itemtype = item_type.prop;
    }

    void ordinary_use()//使用后数值操作
    {
        --charge_point;
        // The icon is picked after the decrement. For example, id 1 starts full at 2 and shows
        // sprite 2; after one use it shows sprite 1.
        item_image = prop_image[charge_point];
    }

    public void charging_full(int _id)
    {
        switch (_id)
        {
            case 1: charge_point = 2; break;
            case 2: charge_point = 1; break;
            case 3: charge_point = 1; break;
            default: break;
        }
        item_image = prop_image[charge_point];
    }

    //充能
    public void charging()
    {
        ++charge_point;
        item_image = prop_image[charge_point];
        // Unlike ordinary_use, charging also pushes the new icon to the player's on-screen prop
        // image.
        player_s.instance.now_prop_image.sprite = item_image;
    }

    //当id为1时——血量提升
    public void use_prop_1()
    {
        player_s.instance.this_player.hp += 8;
        ordinary_use();
    }
    //当id为2时——获得狂暴呼吸增益
    public void use_prop_2()
    {
        buff.add_buff(player_s.instance.this_player.buff_list, buff_type.violentBreathe,launcher_form.player);
        ordinary_use();
    }
    //当id为3时——斩杀最近的妖物，最大生命和攻击增加
    public void use_prop_3()
    {
        GameObject[] target = GameObject.FindGameObjectsWithTag("enemy");
        if (target == null || target.Length == 0)
        {
            datatransf_script.global_tips_display("没有妖物可以作为目标", 1f, 1f, 1f);
            return;
        }
        int suoyin = 0;
        // The search starts at 100, so only enemies closer than 100 units can replace index 0. If
        // none is that close, the first valid enemy is chosen.
        float juli = 100;
        List<GameObject> valid_enemy_list = new List<GameObject>();
        for(int i = 0; i < target.Length; i++)
        {
            // Enemies of type one_person are excluded from the search.
            if (target[i].GetComponent<enemy>().this_enemy.enemy_type != gameobjects.enemy_types.one_person)
            {
                valid_enemy_list.Add(target[i]);
            }
        }
        if (valid_enemy_list.Count == 0)
        {
            datatransf_script.global_tips_display("没有妖物可以作为目标", 1f, 1f, 1f);
            return;
        }


        for (int i = 0; i < valid_enemy_list.Count; i++)
        {
            if (juli > Vector2.Distance(
                    (Vector2)player_s.instance.gameObject.transform.position
                    , (Vector2)valid_enemy_list[i].transform.position))
            {
                suoyin = i;
                juli = Vector2.Distance(
                    (Vector2)player_s.instance.gameObject.transform.position
                    , (Vector2)valid_enemy_list[i].transform.position);
            }
        }
        // Setting hp to 0 removes the enemy without going through a damage value.
        valid_enemy_list[suoyin].GetComponent<enemy>().this_enemy.hp = 0;

        ++player_s.instance.this_zengyi.maxhp_value;
        arm.instance.this_zengyi.attack += 0.01f;

        ordinary_use();
    }
}
