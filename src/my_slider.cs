/*
 * Slider that, when released, resets the settings panel's image, its first child and the first six
 * children of that child to opaque white. It also hides the pick UI when slide_type is 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[AddComponentMenu("mycomponent/my_slider")]
public class my_slider : Slider
{
    public int slide_type;
    public override void OnPointerUp(PointerEventData eventData)
    {
        // The base release clears the slider's pressed state.
        base.OnPointerUp(eventData);
        player_s player = player_s.instance;
        player.setting_plan.GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1,1);
        player.setting_plan.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
        // The panel's first child must have at least six children, or GetChild throws.
        for (int i = 0; i < 6; i++)
        {
            player.setting_plan.transform.GetChild(0).GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        if(slide_type == 1)
        {
            player.pick_sys_UI.SetActive(false);
        }
    }
}
