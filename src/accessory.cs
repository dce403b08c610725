/*
 * Item asset type whose constructor marks every instance as an accessory.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "自定义/新物品/新配件", fileName = "新配件")]
public class accessory : item
{
    public accessory()
    {
        itemtype = item_type.accessory;
    }
}
