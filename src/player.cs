/*
 * Runs the player's scene transitions. Each one plays the "pass0-1" exit animation, waits 0.42
 * seconds, loads a scene, clears the pickable-item list and triggers the "pass" entry animation.
 * Start decides whether a new run begins with the delayed start transition. Update hides or shows
 * one sprite for character id 7.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class player : MonoBehaviour
{
    public SpriteRenderer fast_sword_sprite_re;
    private void Start()
    {
        start_player_continue();
    }

    private void Update()
    {
        fast_sword();
    }

    private void start_player_continue()
    {
        // A loaded game consumes the flag and skips the start transition once.
        if (datatransf_script.instance.is_load_game)
        {
            datatransf_script.instance.is_load_game = false;
            return;
        }
        // The first_player mode and the scene named in the check skip the start transition. Other
        // cases begin after a 3-second wait.
        if (datatransf_script.instance.game_mode != gameobjects.game_modes.first_player)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "测试场")
            {
                start_start_comeover(1);
            }
        }
    }
    /// <summary>
    /// Re-allows combos and clears denear_attack on every enemy currently in the scene.
    /// </summary>
    public void reset_combo_fast_sword()
    {
        arm.instance.can_add_combo = true;
        foreach (enemy es in FindObjectsOfType<enemy>())
        {
            es.denear_attack = false;
        }
    }
    private void fast_sword()
    {
        if (fast_sword_sprite_re != null)
        {
            if (player_s.instance.this_player.id == 7)
            {
                // The sprite goes fully transparent while the running value is above 0.1 and
                // combos are allowed. It is fully visible otherwise.
                if (GetComponent<Animator>().GetFloat("running") > 0.1 && arm.instance.can_add_combo == true)
                {
                    fast_sword_sprite_re.color = new Color(1, 1, 1, 0);
                }
                else
                {
                    fast_sword_sprite_re.color = new Color(1, 1, 1, 1);
                }
            }
        }
    }
    public void start_iron_comeover()
    {
        StartCoroutine(iron_comeover(3));
    }
    IEnumerator iron_comeover(int room_id)
    {

        //改变出房动画播放速度
        player_s.instance.comeover_animator.speed = 1;
        player_s.instance.comeover_animator.Play("pass0-1");
        yield return new WaitForSeconds(0.42f);
        // LoadScene completes on the next frame, so the lines after it run before the new scene is
        // in place.
        UnityEngine.SceneManagement.SceneManager.LoadScene(room_id);
        player_s.instance.can_pick_item_list.Clear();
        //清除可拾取物品列表
        player_s.instance.can_pick_item_list.Clear();
        //播放入房动画
        player_s.instance.comeover_animator.SetTrigger("pass");
        skill.instance.select_deskill_plane_display();

        // The goods count is then now_guanqia*5 plus a 0 to 5 roll times (now_guanqia-1). With
        // stage 2 and a roll of 3 that is 10+3=13; at stage 1 the random part is always zero.
        gameobjects.fall_gameobject_info.clear_fall_gameobject_infos();
        //商品随机数量
        player_s.instance.update_goods_num = player_s.instance.now_guanqia * 5 + UnityEngine.Random.Range(0, 6) * (player_s.instance.now_guanqia - 1);
        
    }
    public void start_start_comeover(int value)
    {
        StartCoroutine(start_comeover(value));
    }
    IEnumerator start_comeover(int value)
    {
        // A value of 1 waits 3 seconds. Any other value starts at once.
        float wait_time = value == 1 ? 3 : 0;
        yield return new WaitForSeconds(wait_time);
        //改变出房动画播放速度
        player_s.instance.comeover_animator.speed = 1;
        player_s.instance.comeover_animator.Play("pass0-1");
        // The map must be built before the load, because the scene name comes from map_rooms[0].
        // The save runs after the map is created.
        if (datatransf_script.instance.game_mode == gameobjects.game_modes.ordinary)
        {
            select_map.instance.create_map();
        }
        else if (datatransf_script.instance.game_mode == gameobjects.game_modes.world_of_magic_sprite)
        {
            select_map.instance.create_world_of_magic_sprite_map();
        }
        gameobjects.last_game_data.save_last_game_data();
        yield return new WaitForSeconds(0.42f);
        
            UnityEngine.SceneManagement.SceneManager.LoadScene(select_map.instance.map_rooms[0].name);
        
        

        if (datatransf_script.instance.game_mode == gameobjects.game_modes.world_of_magic_sprite)
        {
            // In this mode the first room is flagged as holding enemies after the load is issued.
            select_map.instance.map_rooms[0].have_enemy = true;
        }
        //清除可拾取物品列表
        player_s.instance.can_pick_item_list.Clear();
        //播放入房动画
        player_s.instance.comeover_animator.SetTrigger("pass");



        yield return new WaitForSeconds(0.42f);
    }

    public void start_pass_comeover()
    {
        StartCoroutine(pass_comeover(4));
    }
    IEnumerator pass_comeover(int room_id)
    {
        //改变出房动画播放速度
        player_s.instance.comeover_animator.speed = 1;
        player_s.instance.comeover_animator.Play("pass0-1");
        // Camera buffs are reset before the exit wait.
        Camera.main.GetComponent<camera_fllower>().reset_buff();
        yield return new WaitForSeconds(0.42f);
        UnityEngine.SceneManagement.SceneManager.LoadScene(room_id);
        //清除可拾取物品列表
        player_s.instance.can_pick_item_list.Clear();
        //播放入房动画
        player_s.instance.comeover_animator.SetTrigger("pass");
        // The reward is granted after the scene load has been requested.
        player_s.instance.get_reward();
    }
    public void start_win_comeover()
    {
        StartCoroutine(win_comeover());
    }
    IEnumerator win_comeover()
    {
        yield return new WaitForSeconds(0.01f);

        // Leaving this mode puts the game back to ordinary before returning to scene 0.
        if(datatransf_script.instance.game_mode== gameobjects.game_modes.world_of_magic_sprite)
        {
            datatransf_script.instance.game_mode = gameobjects.game_modes.ordinary;
        }
        // Removes the objects named "player" and "Camera" before loading scene 0.
        Destroy(GameObject.Find("player"));
        Destroy(GameObject.Find("Camera"));
        
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

}
