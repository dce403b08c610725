/*
 * Holds one inspector-assigned Font on a component addable from a custom menu.
 */
using UnityEngine;

[AddComponentMenu("mycomponent/asset_package")]//菜单创建
public class asset_package : MonoBehaviour
{
    public Font system_font;
}
