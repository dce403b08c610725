/*
 * Drives scene props tied to map events, telling them apart by GameObject name. The object named 茧
 * removes itself once event_progress is past 0. While progress is 0, it shows the player's
 * investigation button when a Player_s-tagged body touches it and hides the button when contact
 * ends. The object named 妖力爆发妖王水晶 is destroyed on the first frame that
 * player_s.instance.event_bool is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class eventthing_script : MonoBehaviour
{

    private int event_trigger;


    private void Awake()
    {
        // Checked in Awake, so a 茧 from a finished event is gone before any collision with it can
        // show the button.
        if(this.gameObject.name == "茧")
        {
            if(select_map.instance.event_progress > 0)
            {
                Destroy(this.gameObject);
            }
        }
    }
    private void Update()
    {   
        if(this.gameObject.name == "妖力爆发妖王水晶")
        {
            if(player_s.instance.event_bool)
            {
                Destroy(this.gameObject);
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player_s"))
        {
            if(event_trigger == 0 && this.gameObject.name == "茧" && select_map.instance.event_progress == 0)
            {
                player_s.instance.investigation_button.SetActive(true);
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player_s"))
        {
            if(event_trigger == 0 && this.gameObject.name == "茧" && select_map.instance.event_progress == 0)
            {
                player_s.instance.investigation_button.SetActive(false);
            }
        }
    }
}
