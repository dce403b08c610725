/*
 * Each physics step, sets this sprite's sorting order to 10 when the player is above its offset
 * center line and to 2 otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
[AddComponentMenu("mycomponent/cover_display")]
public class cover_display : MonoBehaviour
{
    public float this_center_off_y;

    private Transform player_transform;

    private SpriteRenderer this_sprite_renderer;

    private void Start()
    {
        // 判断是否为主角色的掩体，此处由是否有player对象判定，如果没有playe就找player_role对象
        if (GameObject.Find("player"))
        {
            player_transform = GameObject.Find("player").transform;
        }
        // This check runs second, so when both objects exist, player_role is the one tracked.
        if (GameObject.Find("player_role"))
        {
            player_transform = GameObject.Find("player_role").transform;
        }

        this_sprite_renderer = GetComponent<SpriteRenderer>();
    }


    private void FixedUpdate()
    {
        // Example: object at y 1 with offset 0.5 and player at y 2 gives 2 > 1.5, so the order is
        // 10.
        if (player_transform.position.y > transform.position.y + this_center_off_y)
        {
            this_sprite_renderer.sortingOrder = 10;
        }
        else
        {
            this_sprite_renderer.sortingOrder = 2;
        }
    }
}
