/*
 * Inventory asset holding a list of item assets, with a helper that adds quantity when an item is
 * acquired.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "自定义/新背包",fileName = "新背包")]
public class bag:ScriptableObject
{
    public List<item> bag_item=new List<item>();
    /// <summary>
    /// Counts live on the item asset's num, not in the list. A prop's num is forced to 1, so adding
    /// 3 leaves 1.
    /// </summary>
    public static void add_item_to_bag(List<item> this_bag_items, int this_num, item this_item)
    {
       if( this_bag_items.Contains(this_item))
        {
            this_item.num += this_num;
        }
       else
       {
           this_bag_items.Add(this_item);
           this_item.num += this_num;
       }

       if (this_item.itemtype == item_type.prop)
       {
           this_item.num = 1;
       }
    }
}
