/*
 * Text component that replaces its font at Start with the system font from the required
 * asset_package.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(asset_package))]
[AddComponentMenu("mycomponent/my_text")]
public class my_text : Text
{
    protected override void Start()
    {
        font = GetComponent<asset_package>().system_font;
    }
}
