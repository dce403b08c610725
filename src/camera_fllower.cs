/*
 * Makes the camera follow a target each physics step, colours its background by scene name, runs a
 * short sideways shake and applies per-scene weather. Start picks the target, sets the colour and
 * calls weather_start. weather_start counts down select_map's shared weather_num and applies
 * shield or speed changes through weather_change_buff, and reset_buff later reverses them with the
 * opposite sign. FixedUpdate moves the camera, runs the dust storm damage tick and advances
 * camera_shoke_time, which the shake coroutine reads to choose its offset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Experimental.Rendering.Universal;

public class camera_fllower : MonoBehaviour
{
    /// <summary>
    /// Follow target. FixedUpdate falls back to the object named "player" whenever this compares as
    /// null, such as when the followed object is destroyed.
    /// </summary>
    public Transform trage_transform;
    float x;
    float y;

    private void Start()
    {
        // A boss object in the scene takes priority over the player as the follow target.
        if (GameObject.Find("bossbug王")) trage_transform = GameObject.Find("bossbug王").transform; 
        if (trage_transform == null) trage_transform = GameObject.Find("player").transform;
        set_camera_background();
        weather_start();
    }

    float speed = 5f;

    private void FixedUpdate()
    {
        if (trage_transform == null) trage_transform = GameObject.Find("player").transform;
        // Counts fixed steps since the last camera_shoke call. The shake coroutine switches on
        // this count, so the offset pattern moves in step with physics and not with the
        // coroutine's own loop index.
        camera_shoke_time++;
        if (dust_storm_remove_hp)
        {
            dust_storm_remove_hp_timer++;
            // Every 500 fixed steps of a dust storm, the player and each enemy present take 1
            // physical damage, and the count restarts.
            if (dust_storm_remove_hp_timer == 500)
            {
                gameobjects.launcherclass.all_pain(GameObject.Find("player"), 1f, gameobjects.elements.physical);
                foreach (enemy enemy in FindObjectsOfType<enemy>())
                {
                    gameobjects.launcherclass.all_pain(enemy.gameObject, 1f, gameobjects.elements.physical);
                }
                dust_storm_remove_hp_timer = 0;
            }
        }
        try
        {
            // Vector2.Lerp drops z. With speed 5 the camera covers 5 × step length of the
            // remaining gap each step, so a 0.02 s step covers 0.1 of it. The next line restores z
            // to -10 and adds the shake offset, and the following lerp pulls the camera back
            // toward the target.
            transform.position = Vector2.Lerp(transform.position, trage_transform.position, speed * Time.deltaTime);
            transform.position = new Vector3(transform.position.x + x, transform.position.y + y, -10);
        }
        catch { }
    }

    void set_camera_background()
    {
        // The first matching substring decides, in this order, so a name that matches two branches
        // takes the earlier colour. Matching is case-sensitive, and a scene that matches none
        // keeps the camera's existing background. Channels are 0–255 values scaled to 0–1, e.g.
        // 38/255 ≈ 0.149.
        string name = SceneManager.GetActiveScene().name;
        if (name.Contains("yezhuwang"))
            gameObject.GetComponent<Camera>().backgroundColor = new Color(38f / 255f, 34f / 255f, 33f / 255f);
        else if (name.Contains("caoyuan") || name.Contains("jingjishizhe") || name.Contains("first_player") || name.Contains("iron_room"))
            gameObject.GetComponent<Camera>().backgroundColor = new Color(78f / 255f, 153f / 255f, 73f / 255f);
        else if (name.Contains("huoshan") || name.Contains("huodou"))
            gameObject.GetComponent<Camera>().backgroundColor = new Color(79f / 255f, 62f / 255f, 52f / 255f);
        else if (name.Contains("duanjianshanzhuang"))
            gameObject.GetComponent<Camera>().backgroundColor = new Color(36f / 255f, 48f / 255f, 50f / 255f);
        else if (name.Contains("shenshe") || name.Contains("renoushu"))
            gameObject.GetComponent<Camera>().backgroundColor = new Color(70f / 255f, 70f / 255f, 70f / 255f);
        else if (name.Contains("bailangwang"))
            gameObject.GetComponent<Camera>().backgroundColor = new Color(52f / 255f, 53f / 255f, 49f / 255f);
        else if (name.Contains("senlin"))
            gameObject.GetComponent<Camera>().backgroundColor = new Color(73f / 255f, 112f / 255f, 23f / 255f);
        else if (name.Contains("bingchuan"))
            gameObject.GetComponent<Camera>().backgroundColor = new Color(196f / 255f, 223f / 255f, 242f / 255f);
        else if (name.Contains("huangye") || name.Contains("power_broke_out") || name.Contains("通关房"))
            gameObject.GetComponent<Camera>().backgroundColor = new Color(209f / 255f, 204f / 255f, 186f / 255f);
        else if (name.Contains("sprider"))
            gameObject.GetComponent<Camera>().backgroundColor = new Color(39f / 255f, 41f / 255f, 41f / 255f);
        else if (name.Contains("wannianshuyao"))
            gameObject.GetComponent<Camera>().backgroundColor = new Color(97f / 255f, 96f / 255f, 67f / 255f);
        else if (name.Contains("Home"))
            gameObject.GetComponent<Camera>().backgroundColor = new Color(59f / 255f, 96f / 255f, 88f / 255f);
    }

    [Header("摄像机抖动效果")]
    public int camera_shoke_time = 25;
    public void camera_shoke()
    {
        camera_shoke_time = 0;
        StartCoroutine(camera_shoke_IE());
    }
    /// <summary>
    /// Runs 21 passes 0.02 s apart, about 0.42 s in all. The red damage overlay on player_s is
    /// shown from the 9th through the 12th pass.
    /// </summary>
    IEnumerator camera_shoke_IE()
    {
        for (int i = 0; i < 21; i++)
        {
            if (i == 8) player_s.instance.pain_red_image.SetActive(true);
            if (i == 12) player_s.instance.pain_red_image.SetActive(false);
            // The offset comes from camera_shoke_time, not from i. Counts 0, 4, 8, 12 and 16 push
            // right by 0.1, counts 2, 6, 10, 14 and 18 push left by 0.1, and any other count
            // centres the camera.
            switch (camera_shoke_time)
            {
                case 0:
                case 4:
                case 8:
                case 12:
                case 16:
                    x = 0.1f;
                    break;
                case 2:
                case 6:
                case 10:
                case 14:
                case 18:
                    x = -0.1f;
                    break;
                case 20:
                default:
                    x = 0f;
                    break;
            }
            yield return new WaitForSeconds(0.02f);
        }
    }

    [Header("天气模块")]
    public ParticleSystem rain_ps;
    public ParticleSystem snow_ps;
    public ParticleSystem dust_storm_ps;
    bool dust_storm_remove_hp;
    int dust_storm_remove_hp_timer;
    /// <summary>
    /// weather_num counts the scenes of weather left. Entering with 3 plays the current weather and
    /// leaves 2; entering with 0 sets it to -1, which reset_buff reads as nothing to undo. Excluded
    /// scenes stop all three particle systems and leave weather_num unchanged. A name containing
    /// "bug小屋" returns before anything is touched.
    /// </summary>
    void weather_start()
    {
        if (SceneManager.GetActiveScene().name.Contains("bug小屋")) return;
        if (SceneManager.GetActiveScene().name != "Home" && SceneManager.GetActiveScene().name != "iron_room" && SceneManager.GetActiveScene().name != "通关房" && !SceneManager.GetActiveScene().name.Contains("event_spider") && SceneManager.GetActiveScene().name != "nightmare_tomb_challenge")
        {
            if (select_map.instance.weather_num > 0)
            {
                switch (select_map.instance.now_weather)
                {
                    case gameobjects.weather.rain:
                        rain_ps.Play();
                        snow_ps.Stop();
                        dust_storm_ps.Stop();
                        // Darkens the first Light2D found. Rain and snow take 0.3 off each RGB
                        // channel, and dust storm takes 0.2.
                        FindObjectOfType<Light2D>().color -= new Color(0.3f, 0.3f, 0.3f);
                        break;
                    case gameobjects.weather.snow:
                        snow_ps.Play();
                        rain_ps.Stop();
                        dust_storm_ps.Stop();
                        FindObjectOfType<Light2D>().color -= new Color(0.3f, 0.3f, 0.3f);
                        break;
                    case gameobjects.weather.dust_storm:
                        dust_storm_ps.Play();
                        rain_ps.Stop();
                        snow_ps.Stop();
                        FindObjectOfType<Light2D>().color -= new Color(0.2f, 0.2f, 0.2f);
                        break;
                }
                // This is counted down even when now_weather matches no case, so such a scene
                // still uses up one turn.
                select_map.instance.weather_num = select_map.instance.weather_num - 1;
                weather_change_buff(-1);
            }
            else select_map.instance.weather_num = -1;
        }
        else
        {
            rain_ps.Stop();
            snow_ps.Stop();
            dust_storm_ps.Stop();
        }
    }
    /// <summary>
    /// Shifts shields or speed by 0.1 × xishu for the player and for the enemies that exist at the
    /// moment of the call; enemies spawned later are not changed. With xishu -1, rain lowers the
    /// fire shield by 0.1 and raises the water shield by 0.1, and snow does the same for fire and
    /// ice.
    /// </summary>
    void weather_change_buff(int xishu)
    {
        switch (select_map.instance.now_weather)
        {
            case gameobjects.weather.rain:
                gameobjects.shield.change_shield(player_s.instance.this_player.shield_list, xishu * 0.1f, gameobjects.elements.fire);
                gameobjects.shield.change_shield(player_s.instance.this_player.shield_list, xishu * -0.1f, gameobjects.elements.water);
                foreach (enemy enemy in FindObjectsOfType<enemy>())
                {
                    gameobjects.shield.change_shield(enemy.this_enemy.shield_list, xishu * 0.1f, gameobjects.elements.fire);
                    gameobjects.shield.change_shield(enemy.this_enemy.shield_list, xishu * -0.1f, gameobjects.elements.water);
                }
                break;
            case gameobjects.weather.snow:
                gameobjects.shield.change_shield(player_s.instance.this_player.shield_list, xishu * 0.1f, gameobjects.elements.fire);
                gameobjects.shield.change_shield(player_s.instance.this_player.shield_list, xishu * -0.1f, gameobjects.elements.ice);
                foreach (enemy enemy in FindObjectsOfType<enemy>())
                {
                    gameobjects.shield.change_shield(enemy.this_enemy.shield_list, xishu * 0.1f, gameobjects.elements.fire);
                    gameobjects.shield.change_shield(enemy.this_enemy.shield_list, xishu * -0.1f, gameobjects.elements.ice);
                }
                break;
            case gameobjects.weather.dust_storm:
                // movespeed − xishu × −0.1 equals movespeed + 0.1 × xishu, so −1 slows by 0.1 and
                // +1 restores it.
                player_s.instance.this_zengyi.movespeed = player_s.instance.this_zengyi.movespeed - xishu * -0.1f;
                foreach (enemy enemy in FindObjectsOfType<enemy>())
                {
                    enemy.this_enemyzengyi.movespeed = enemy.this_enemyzengyi.movespeed - xishu * -0.1f;
                }
                // Switches on the 500-step damage tick in FixedUpdate.
                dust_storm_remove_hp = true;
                break;
        }
    }
    /// <summary>
    /// Undoes weather modifiers only when weather_start applied them, which leaves weather_num at 0
    /// or above; the scenes weather_start skips are skipped here too.
    /// </summary>
    public void reset_buff()
    {
        // Example: a scene entered with weather_num 1 has its buffs applied and leaves 0, so the
        // undo runs. A scene entered with 0 sets −1, so nothing is undone.
        if (!SceneManager.GetActiveScene().name.Contains("bug小屋") && SceneManager.GetActiveScene().name != "Home" && SceneManager.GetActiveScene().name != "iron_room" && SceneManager.GetActiveScene().name != "通关房" && !SceneManager.GetActiveScene().name.Contains("event_spider") && SceneManager.GetActiveScene().name != "nightmare_tomb_challenge")
            if (select_map.instance.weather_num >= 0)
                weather_change_buff(1);
    }
}
