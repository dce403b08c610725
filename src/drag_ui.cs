/*
 * Drags the parent object with the mouse. OnBeginDrag records the mouse and parent positions, and
 * OnDrag adds the mouse's movement since then, so moving 20 pixels right moves the parent 20
 * pixels right.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[AddComponentMenu("mycomponent/drag_ui")]
public class drag_ui : MonoBehaviour, IDragHandler, IBeginDragHandler
{
    Vector3 next_mouse_position;
    Vector3 first_position;
    public void OnDrag(PointerEventData e)
    {
        transform.parent.position = first_position - (next_mouse_position - Input.mousePosition);
    }



    public void OnBeginDrag(PointerEventData e)
    {
        next_mouse_position = Input.mousePosition;
        first_position = transform.parent.position;
    }
}
