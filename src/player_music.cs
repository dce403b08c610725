/*
 * Picks background music by checking the room name for area substrings in a fixed order. A clip is
 * swapped and restarted only when it differs from the current one, so music continues across rooms
 * of the same area. Boss rooms are the exception: boss music restarts each time while enemies
 * remain. The "main_volume" mixer parameter is loaded from user settings at Start and saved
 * whenever it changes.
 */
using UnityEngine;
using UnityEngine.Audio;
public class player_music : MonoBehaviour
{
    public AudioClip start_room_music;
    public AudioClip boss_music;
    public AudioClip iron_music;
    public AudioClip dead_music;
    public AudioClip beijing_music;
    public AudioClip huangye_music;
    public AudioClip duanjianshanzhuang_music;
    public AudioClip bingchuan_music;
    public AudioClip huoshan_music;
    public AudioClip senlin_music;
    public AudioClip caoyuan_music;
    public AudioClip shenshe_music;
[Header("全局音量控制")]
    public AudioMixer global_mixer;
    private void Start()
    {
        music_start();
    }
    /// <summary>
    /// The first matching substring wins, so a room named with both "huangye" and "boss" gets the
    /// huangye music.
    /// </summary>
    public void music_room_detection(string room_name)
    {
        if (room_name.Contains("huangye"))
        {
            if (gameObject.GetComponent<AudioSource>().clip != huangye_music)
            {
                gameObject.GetComponent<AudioSource>().clip = huangye_music;
                gameObject.GetComponent<AudioSource>().Play();
            }
        }
        else if (room_name.Contains("duanjianshanzhuang"))
        {
            if (gameObject.GetComponent<AudioSource>().clip != duanjianshanzhuang_music)
            {
                gameObject.GetComponent<AudioSource>().clip = duanjianshanzhuang_music;
                gameObject.GetComponent<AudioSource>().Play();
            }
        }
        else if (room_name.Contains("bingchuan"))
        {
            if (gameObject.GetComponent<AudioSource>().clip != bingchuan_music)
            {
                gameObject.GetComponent<AudioSource>().clip = bingchuan_music;
                gameObject.GetComponent<AudioSource>().Play();
            }
        }
        else if (room_name.Contains("huoshan"))
        {
            if (gameObject.GetComponent<AudioSource>().clip != huoshan_music)
            {
                gameObject.GetComponent<AudioSource>().clip = huoshan_music;
                gameObject.GetComponent<AudioSource>().Play();
            }
        }
        else if (room_name.Contains("senlin"))
        {
            if (gameObject.GetComponent<AudioSource>().clip != senlin_music)
            {
                gameObject.GetComponent<AudioSource>().clip = senlin_music;
                gameObject.GetComponent<AudioSource>().Play();
            }
        }
        else if (room_name.Contains("caoyuan"))
        {
            if (gameObject.GetComponent<AudioSource>().clip != caoyuan_music)
            {
                gameObject.GetComponent<AudioSource>().clip = caoyuan_music;
                gameObject.GetComponent<AudioSource>().Play();
            }
        }
        else if (room_name.Contains("shenshe"))
        {
            if (gameObject.GetComponent<AudioSource>().clip != shenshe_music)
            {
                gameObject.GetComponent<AudioSource>().clip = shenshe_music;
                gameObject.GetComponent<AudioSource>().Play();
            }
        }
        else if (room_name.Contains("iron_room"))//铁匠房间
        {
            if (gameObject.GetComponent<AudioSource>().clip != iron_music)
            {
                gameObject.GetComponent<AudioSource>().clip = iron_music;
                gameObject.GetComponent<AudioSource>().Play();
            }

        }      
        else if (room_name.Contains("boss"))//boss房间
        {
            Vector2Int now_position = player_s.instance.now_position;
            // Boss music plays only while the current room still has enemies. With no clip check
            // it restarts on every call, and a cleared boss room leaves the current clip playing.
            if (gameobjects.rooms.room_haveenemy(select_map.instance.map_rooms, now_position))
            {
                gameObject.GetComponent<AudioSource>().clip = boss_music;
                gameObject.GetComponent<AudioSource>().Play();
            }
        }
        else//其他战斗房间
        {
            // Any room name matching none of the substrings falls back to beijing_music.
            if (gameObject.GetComponent<AudioSource>().clip != beijing_music)
            {
                gameObject.GetComponent<AudioSource>().clip = beijing_music;
                gameObject.GetComponent<AudioSource>().Play();
            }
        }



    }

    void music_start()
    {
        gameobjects.user_settings_data this_data= gameobjects.user_settings_data.load_user_settings_data();
        // The saved value is passed to the mixer unchanged.
        global_mixer.SetFloat("main_volume",this_data.music_volume);
    }

    public void boss_music_deplayer()
    {
            // Forces the boss branch regardless of the actual room name.
            music_room_detection("boss");
    }

    public void change_volume(float value)
    {
        global_mixer.SetFloat("main_volume", value);
        
         // Loading the settings before changing music_volume keeps their other fields when they
         // are saved back.
         gameobjects.user_settings_data this_data = gameobjects.user_settings_data.load_user_settings_data();
        this_data.music_volume= value;
        gameobjects.user_settings_data.save_user_settings_data(this_data);
    }

}
