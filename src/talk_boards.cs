/*
 * Shows a shared canvas holding this board's text while a Player-tagged collider is inside the
 * trigger, and hides it when the collider leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class talk_boards : MonoBehaviour
{
    public GameObject talk_canvas;
    [TextArea]public string tips_text;


    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            talk_canvas.SetActive(true);
            // Runs after activation because GetComponentInChildren skips inactive objects by
            // default.
            talk_canvas.GetComponentInChildren<Text>().text = tips_text;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            talk_canvas.SetActive(false);
        }
    }
}
