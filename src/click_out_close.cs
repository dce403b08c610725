/*
 * Hides its own game object when the left mouse button is pressed while the pointer is outside it.
 * Pointer enter and exit events keep the inside/outside flag current.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[AddComponentMenu("mycomponent/click_out_close")]
public class click_out_close : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private bool mouse_at_this;

    public void OnPointerEnter(PointerEventData eventData)
    {
        mouse_at_this = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        mouse_at_this = false;
    }

    private void Update()
    {
        Debug.Log(mouse_at_this);
        if(Input.GetMouseButtonDown(0) && !mouse_at_this)
        {
            gameObject.SetActive(false);
        }
    }
}
