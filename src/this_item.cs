/*
 * Handles an item lying in the world. It bobs up and down until pulled in. While inside the
 * player's "pack_up" trigger, coins and crafting items are drawn toward the player. Touching the
 * player pays coins or puts crafting items straight into the bag. Other item types are only added
 * to the player's list of items in reach while the trigger overlaps.
 */
using System.Collections.Generic;
using UnityEngine;

public class this_item : MonoBehaviour
{
    /// <summary>
    /// Starts at 0.1 and becomes plus or minus 0.01 at the first reversal. For example, the offset
    /// goes 0.1, 0.2, 0.3 in the first three frames, then falls 0.01 per frame to below -0.25.
    /// </summary>
    float change_float = 0.1f;//浮动换向参数
    public item thisitem;
    public bag thisbag;
    public int money_num;

    float float_y;
    bool is_pick = false;
    Vector3 start_position;

    // Start is called before the first frame update
    void Start()
    {
        // The bob is applied around this spawn position, so moving the object elsewhere after
        // Start is overwritten.
        start_position = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // is_pick is set in OnTriggerStay2D so the bob stops overwriting the pull toward the
        // player.
        if (is_pick == false)
        {
            float_y += change_float;
            if (float_y > 0.25f)
            {
                change_float = -0.01f;
            }
            if (float_y < -0.25f)
            {
                change_float = 0.01f;
            }

            transform.position = new Vector3(
                start_position.x, start_position.y + float_y, start_position.z);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (gameObject.CompareTag("money"))//金币的添加
            {
                // For character id 7 with skill 167 selected, each coin has a 20% chance to be
                // worth one more.
                if (player_s.instance.this_player.id == 7)//特性
                {
                    if (skill.instance.select_deskills.Contains(167))
                    {
                        if (Random.Range(0f, 1f) < 0.2f)
                        {
                            ++money_num;
                        }
                    }
                }
                player_s.instance.money += money_num;
                Destroy(gameObject);
            }

            if (thisitem != null)
            {
                if (thisitem.itemtype == item_type.making)
                {
                    bag.add_item_to_bag(thisbag.bag_item, 1, thisitem);
                    player_s.instance.tanchuang_string_list.Add("获得一个" + thisitem.name);
                    Destroy(gameObject);
                }
            }
        }

        if (collision.gameObject.CompareTag("pack_up"))
        {
            if (thisitem != null)
            {
                if (thisitem.itemtype != item_type.making)
                {
                    // Added on enter and removed on exit, so the list holds only items currently
                    // in reach.
                    player_s.instance.can_pick_item_list.Add(gameObject);
                }
            }

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("pack_up"))
        {
            if (thisitem != null)
            {
                if (thisitem.itemtype != item_type.making)
                {
                    player_s.instance.can_pick_item_list.Remove(gameObject);
                }
            }

        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("pack_up"))
        {
            // thisitem is read without a null check here, unlike in the enter and exit handlers.
            if (gameObject.CompareTag("money") || thisitem.itemtype == item_type.making)
            {
                // Moves at most 0.4 units per physics step toward the object tagged Player.
                transform.position = Vector2.MoveTowards(
                    transform.position
                    , GameObject.FindGameObjectWithTag("Player").transform.position
                    , 0.4f);
                is_pick = true;
            }
        }
    }
}
