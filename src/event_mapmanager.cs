/*
 * Starts the scripted event for the current map half a second after the scene starts, unless
 * player_s.instance.event_bool is already set. power_broke_out always sends the event string.
 * event_spider shows a talk prompt while event_progress is 0 and otherwise sends the event string.
 * Any other event name does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using gameobjects;
using UnityEngine.UI;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;

public class event_mapmanager : MonoBehaviour
{
    private string now_event;

    private void Awake()
    {
        // Read in Awake so the name is already in place when Start chooses which coroutine to run.
        now_event = select_map.instance.now_event;
    }

    private void Start()
    {
        if(!player_s.instance.event_bool)
        {
            switch(now_event)
            {
                case "event_spider" :
                    StartCoroutine(event_spider_trigger());
                    break;
                case "power_broke_out" : 
                    StartCoroutine(power_broke_out_trigger());
                    break;
                default :
                    break;
            }
        }
    }

    IEnumerator power_broke_out_trigger() 
    {
        yield return new WaitForSeconds(0.5f);
        select_map.instance.send_event_string();
    }

    IEnumerator event_spider_trigger()
    {
        yield return new WaitForSeconds(0.5f);
        if(select_map.instance.event_progress == 0)
        {
            select_map.instance.talk_text.GetComponent<text_talk>().display_talkstring_button_one("前面有一个奇怪的茧，去调查一下吧","player");
            select_map.instance.talk_text.SetActive(true);
        }
        else
        {
            select_map.instance.send_event_string();
        }
    }

}
