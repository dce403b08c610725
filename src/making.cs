/*
 * Crafting-material asset whose constructor sets itemtype to making and making_type to none as
 * defaults.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "新材料",menuName = "自定义/新物品/新材料")]
public class making:item
{
    public making()
    {
        this.itemtype = item_type.making;
        this.making_type = gameobjects.making_types.none;
    }
    
    public gameobjects.making_types making_type;
    [TextArea]
     public string red_material_update_text;
}
