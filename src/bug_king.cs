/*
 * Moves a wandering character and gives it rotating speech lines. Each physics tick it sets a
 * random-direction velocity, reverses or re-randomizes the direction when it has made little
 * progress, and every 250 ticks shows a line from a list. Lines are drawn without repeats until
 * the list empties, then the list is refilled. Update logs the name of any collider under a left
 * click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;

public class bug_king : MonoBehaviour
{
    public Tilemap left_tilemap;
    public Tilemap up_tilemap;
    public Tilemap down_tilemap;

    private int move_timer;
    private float move_time;
    private float move_speed;
    private Vector2 move_director;
    private Rigidbody2D rg;
    private Vector2 old_position;

    public Text talk_box;
    private int talk_timer;
    private List<string> talk_list = new List<string>();

    // Start is called before the first frame update
    void Start()
    {
        rg = GetComponent<Rigidbody2D>();
        // Only the direction matters because it is normalized later. Integer Range excludes its
        // upper bound, so move_time falls in 1–4 and move_speed in 1–19.
        move_director.x = UnityEngine.Random.Range(-50f, 50f);
        move_director.y = UnityEngine.Random.Range(-50f, 50f);
        move_time = UnityEngine.Random.Range(1, 5);
        move_speed = UnityEngine.Random.Range(1, 20);
        old_position = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // A zero-direction raycast tests just the clicked world point.
            RaycastHit2D hit = Physics2D.Raycast(new Vector2(ray.origin.x, ray.origin.y), Vector2.zero, Mathf.Infinity);
            if (hit.collider != null)
            {
                Debug.Log(hit.collider.gameObject.name);
            }
        }
        
    }
    void FixedUpdate()
    {
        talk_fixupdate();
        move();
    }

    private void move()
    {
        move_timer++;
        // Every 50 ticks, progress under 1 unit reverses the direction, and an axis that moved
        // under 1 is re-randomized. Both can apply in the same check, with the axis values
        // overwriting the reversal.
        if(move_timer % 50 == 0)
        {
            //被撞墙后改变方向行走
            if (Vector2.Distance(old_position, transform.position) < 1)
            {
                move_director = new Vector2(-move_director.x, -move_director.y);
            }
            //被撞墙停住后改变方向行走
            if (Mathf.Abs(old_position.x - transform.position.x) < 1)
            {
                move_director.x = UnityEngine.Random.Range(-50f, 50f);
            }
            if (Mathf.Abs(old_position.y - transform.position.y) < 1)
            {
                move_director.y = UnityEngine.Random.Range(-50f, 50f);
            }
            old_position = transform.position;
        }

        // move_timer is never reset, so this fires only when the count equals exactly 50 ×
        // move_time. For example, move_time 3 fires at tick 150, and a newly drawn value fires
        // again only if 50 × it is still ahead.
        if(move_timer == 50 * move_time)
        {
            move_director.x = UnityEngine.Random.Range(-1f, 1f);
            move_director.y = UnityEngine.Random.Range(-1f, 1f);
            move_time = UnityEngine.Random.Range(1,5);
            move_speed = UnityEngine.Random.Range(1, 20);
        }
        // Normalizing makes the speed exactly move_speed whatever the direction's length, and a
        // zero direction gives zero velocity.
        rg.velocity = move_director.normalized * move_speed;
    }

    private void talk_fixupdate()
    {
        talk_timer++;
        // talk_ablout resets the timer, so a line shows every 250 ticks.
        if(talk_timer == 250)
        {
            talk_ablout();
        }
    }

    private void talk_ablout()
    {
        talk_timer = 0;
        // Refilling only when the list is empty, together with RemoveAt, shows all six lines once
        // before any repeats.
        if(talk_list.Count == 0)
        {
            talk_list_start();
        }
        int talk_rnd = UnityEngine.Random.Range(0, talk_list.Count);
        talk_box.text = talk_list[talk_rnd];
        talk_list.RemoveAt(talk_rnd);

    }
    private void talk_list_start()
    {
        talk_list.Clear();
        talk_list.Add("我就是bug的面孔！");
        talk_list.Add("凡人，bug才是这个世界的主宰，不要再信仰什么焚谷神还有什么魔罗那些杂鱼了，做我的眷属吧。");
        talk_list.Add("千万不要用手点我，点的次数多的话这个小世界会崩坏的！");
        talk_list.Add("什么？你问我这么强为什么不离开这个地方？那......那个，还不是为了保全你们这些弱......弱小的蝼蚁吗，我要出去的话这个世界就会因我恐怖的力量毁灭！...没错，就是这样");
        talk_list.Add("能给我讲讲bug的事吗，虽然我全知全能，但是听到别人说受bug苦的事就会很高兴。");
        talk_list.Add("好累啊，什么时候才能停止移动啊（可不能让他们发现我停不下来是个bug...）");
    }

}
