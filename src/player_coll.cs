/*
 * Handles the player's contacts with room objects. The named blacksmith and chest objects show
 * interaction UI while touched. A door moves the player one cell on the room grid, but only once
 * the current room has no enemies. If no room exists at the new cell, the position and entry side
 * are rolled back. Otherwise a transition coroutine loads that room's scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class player_coll : MonoBehaviour
{
    public enum from
    {
        up, down, left, right,
    }
    /// <summary>
    /// Stores the side the player entered from, which is opposite the door used: the up door
    /// records down.
    /// </summary>
    private player_coll.from from_room;
    public player_coll.from get_from_room ()
    {
        return from_room;
    }
    public void set_from_room(player_coll.from side)
    {
        from_room = side;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        //铁匠
        if (collision.gameObject.name == "铁匠") { player_s.instance.blacksmith_collider.SetActive(true); }
        //宝箱 
        if (collision.gameObject.name == "宝箱") { if (player_s.instance.can_get_chest_fall) { player_s.instance.investigation_button.SetActive(true); } }
        //传送房间
        if (collision.gameObject.CompareTag("door"))
        {
            // Doors do nothing while the current room still holds enemies.
            if (!gameobjects.rooms.room_haveenemy(select_map.instance.map_rooms, player_s.instance.now_position))
            {
                // Both values are saved so a door leading nowhere can be undone.
                Vector2Int last_position = player_s.instance.now_position;
                player_coll.from last_from = from_room;
                //上门
                if (collision.gameObject.name == "上门")
                {
                    from_room = from.down;
                    // Up is +y on the room grid. Down, left and right adjust y-1, x-1 and x+1.
                    player_s.instance.now_position = new Vector2Int(player_s.instance.now_position.x, player_s.instance.now_position.y + 1);
                }
                //下门
                if (collision.gameObject.name == "下门")
                {
                    from_room = from.up;
                    player_s.instance.now_position = new Vector2Int(player_s.instance.now_position.x, player_s.instance.now_position.y - 1);
                }
                //左门
                if (collision.gameObject.name == "左门")
                {
                    from_room = from.right;
                    player_s.instance.now_position = new Vector2Int(player_s.instance.now_position.x - 1, player_s.instance.now_position.y);
                }
                //右门
                if (collision.gameObject.name == "右门")
                {
                    from_room = from.left;
                    player_s.instance.now_position = new Vector2Int(player_s.instance.now_position.x + 1, player_s.instance.now_position.y);
                }
                // Without a room at the new cell, position and entry side are restored and no
                // transition starts.
                if (gameobjects.rooms.exist_room(select_map.instance.map_rooms, player_s.instance.now_position))
                {
                    //调用出房函数(目标房间名称)
                    StartCoroutine(nextroom_comeover());
                }
                else
                {
                    player_s.instance.now_position = last_position;
                    from_room = last_from;
                }

            }
        }

    }           
    /// <summary>
    /// The chest button is hidden on exit even if the chest flag never showed it.
    /// </summary>
    private void OnCollisionExit2D(Collision2D collision)
    {
        //铁匠
        if (collision.gameObject.name == "铁匠") { player_s.instance.blacksmith_collider.SetActive(false); }
        //宝箱 
        if (collision.gameObject.name == "宝箱") { player_s.instance.investigation_button.SetActive(false); }
    }
    public IEnumerator nextroom_comeover()
    {
        //改变出房动画播放速度
        player_s.instance.comeover_animator.speed = 1;
        player_s.instance.comeover_animator.Play("pass0-1");
        //房间掉落物
        gameobjects.fall_gameobject_info.add_room_fall_gameobject_info();
        yield return new WaitForSeconds(0.42f);
        // The camera is reset after the exit animation. The scene name is then looked up from the
        // room at the new grid position.
        Camera.main.GetComponent<camera_fllower>().reset_buff();
        //换房
        UnityEngine.SceneManagement.SceneManager.LoadScene(gameobjects.rooms.find_room(select_map.instance.map_rooms,player_s.instance.now_position).name);
        //清除可拾取物品列表
        player_s.instance.can_pick_item_list.Clear();

        //播放入房动画
        player_s.instance.comeover_animator.SetTrigger("pass");
    }
}
