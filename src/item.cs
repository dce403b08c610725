/*
 * Abstract base for every inventory item asset, holding shared display and shop data, plus a
 * helper that turns an item's type into a bracketed label for UI text.
 */
using UnityEngine;

public abstract class item:ScriptableObject
{
    public int id;
    public Sprite item_image;
    public gameobjects.ranks item_rank;
    public item_type itemtype;
    public string itemname;
    public int price;
    public int num;
    [TextArea]public string infomation;

    /// <summary>
    /// Item types without a case return an empty string.
    /// </summary>
    public static string get_item_type_str(item i)
    {
        string str_item_type = "";
        switch (i.itemtype)
        {
            case item_type.accessory:
                str_item_type += "(配件)";
                break;
            case item_type.de_prop:
                str_item_type += "(被动道具)";
                break;
            case item_type.prop:
                str_item_type += "(法宝)";
                break;
            case item_type.no_point_prop:
                str_item_type += "(灵器)";
                break;
            case  item_type.making:
                str_item_type += "(材料)";
                break;
        }

        return str_item_type;
    }
}
