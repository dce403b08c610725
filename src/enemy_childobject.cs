/*
 * Keeps the player's list of off-screen enemies up to date for an enemy's child object, and also
 * holds public methods that act on the parent enemy's data. Each time the object leaves the
 * camera, it takes a new number from the shared static counter and adds its parent to
 * player_s.instance.now_UI_display_enemy. When it comes back into view, the list entry whose child
 * carries that same number is removed. FixedUpdate does one initial add if the object starts
 * unseen, and it also times out the axe-skill mark. The remaining public methods cast the parent
 * enemy's this_enemy to one concrete class, so the cast throws for any other kind of enemy.
 */
using UnityEngine;
using gameobjects;
public class enemy_childobject : MonoBehaviour
{
    //本脚本提前激活动物UI并记录到玩家身上，以便玩家UI显示敌人位置
    [Header("UI显示敌人位置")]
    public bool is_on_camera;
    /// <summary>
    /// Shared by every instance and incremented before each add, so each list entry gets a number
    /// no earlier entry had; this is the number OnBecameVisible matches on.
    /// </summary>
    public static int tag_id;
    public int this_tag_id;
    public bool start_add_about_enemy;
    [Header("标记被焚谷战斧技能攻击")]
    public bool is_attack_from_fenguaxeskill;
    /// <summary>
    /// Counts FixedUpdate steps while the mark is set; on the 101st step the mark clears and the
    /// count returns to 0.
    /// </summary>
    int is_attack_from_fenguaxeskill_time = 0;
    public GameObject[] renoushu_childrens;
    void FixedUpdate()
    {
        //做一次被火焚谷战斧技能影响标记
        if(is_attack_from_fenguaxeskill)
        {
            is_attack_from_fenguaxeskill_time++;
            if(is_attack_from_fenguaxeskill_time > 100)
            {
                is_attack_from_fenguaxeskill_time = 0;
                is_attack_from_fenguaxeskill = false;
            }
        }
        // Nothing in this class resets start_add_about_enemy, so this initial add happens at most
        // once, on the first FixedUpdate where the object is not on camera.
        if (!start_add_about_enemy)
        {
            if (!is_on_camera)
            {
                start_add_about_enemy = true;
                tag_id++;
                this_tag_id = tag_id;
                //主角记录物体显示在UI上
                player_s.instance.now_UI_display_enemy.Add(this.gameObject.transform.parent.gameObject);
            }
        }
    }

    /// <summary>
    /// Removes only the first entry whose tag id matches; the list holds parent objects, so each
    /// entry's child script is looked up to compare ids. Entries of enemies already destroyed (dead, or
    /// left in the last room) are passed over; draw_UI_enemy_position drops them.
    /// </summary>
    private void OnBecameVisible()
    {
        is_on_camera = true;
        //从主角的UI显示列表删除物体
        for (int i = 0; i < player_s.instance.now_UI_display_enemy.Count; i++)
        {
            if (player_s.instance.now_UI_display_enemy[i] != null && player_s.instance.now_UI_display_enemy[i].GetComponentInChildren<enemy_childobject>().this_tag_id == this_tag_id)
            {
                player_s.instance.now_UI_display_enemy.RemoveAt(i);
                // Returning right after RemoveAt stops the loop from stepping over the entries
                // that shift down into the freed index.
                return;
            }
        }
    }
    private void OnBecameInvisible()
    {
        is_on_camera = false;
        //find主角
        tag_id++;
        this_tag_id = tag_id;
        // The add needs an object named player in the scene, even though the list itself is
        // reached through player_s.instance.
        if (GameObject.Find("player"))
        {
            //主角记录物体显示在UI上
            player_s.instance.now_UI_display_enemy.Add(this.gameObject.transform.parent.gameObject);
        }
    }

    public void shuyao_attack_set()
    {
        //设置蜀妖可对主角造成伤害
        shuyao this_shuyao = (shuyao)GetComponentInParent<enemy>().this_enemy;
        this_shuyao.can_pain_player = true;
    }

    public void shuyao_skill_end()
    {
        shuyao this_shuyao = (shuyao)GetComponentInParent<enemy>().this_enemy;
        // Sets have_onehand on the shuyao and clears the longattack_bool parameter on this
        // object's Animator.
        this_shuyao.have_onehand = true;
        this.GetComponent<Animator>().SetBool("longattack_bool",false);
    }

    public void lvyaowa_move_reset()
    {
        //关闭碧眼嵬攒射移动
        lvyaowa this_lvyaowa = (lvyaowa)GetComponentInParent<enemy>().this_enemy;
        this_lvyaowa.is_move = false;
        this_lvyaowa.canmove = false;
        // Clearing the two flags does not stop the body, so the parent Rigidbody2D's leftover
        // velocity is zeroed here as well.
        GetComponentInParent<Rigidbody2D>().velocity = new Vector2(0,0);
    }

    public void lvyaowa_move_start()
    {
        //开启碧眼嵬移动
        lvyaowa this_lvyaowa = (lvyaowa)GetComponentInParent<enemy>().this_enemy;
        // Only canmove is turned back on; is_move keeps whatever value lvyaowa_move_reset or other
        // code left in it.
        this_lvyaowa.canmove = true;
    }

    public void yezhuwang_behaviour_code() 
    {
        yezhu_wang this_yezhu_wang = (yezhu_wang)GetComponentInParent<enemy>().this_enemy;
        // The code advances one step per call, and the switch then acts on the new value. At 2 the
        // herd is summoned and AIPath speed drops to a third; at 3 it drops to a tenth; at 4 (or
        // 1) the code is reset to 1. So the states cycle 1, 2, 3. Example: movespeed 30 gives
        // maxSpeed 10 at step 2 and 3 at step 3.
        this_yezhu_wang.behivaviour_code ++ ;

        switch (this_yezhu_wang.behivaviour_code)
        {
            case 2 : 
                this_yezhu_wang.herd_summon(GetComponentInParent<enemy>());
                GetComponentInParent<enemy>().gameObject.GetComponent<Pathfinding.AIPath>().maxSpeed = this_yezhu_wang.movespeed/3; 
                break;
            case 3 :
                // Both the halving here and the restore to 1 at step 4 test the player's weapon
                // type at the moment of each call.
                if(arm.instance.this_armobject.arm_type == arm_types.axe || arm.instance.this_armobject.arm_type == arm_types.fast_sword)
                {
                    this.GetComponent<Animator>().speed = 0.5f;
                }
                GetComponentInParent<enemy>().gameObject.GetComponent<Pathfinding.AIPath>().maxSpeed = this_yezhu_wang.movespeed/10;
                break;
            case 1 :
            case 4 :
                if(arm.instance.this_armobject.arm_type == arm_types.axe || arm.instance.this_armobject.arm_type == arm_types.fast_sword)
                {
                    this.GetComponent<Animator>().speed = 1f;
                }
                this_yezhu_wang.behivaviour_code = 1;
                break;
        }
        // The Animator receives the value after the switch, so after step 4 it sees 1, not 4.
        this.GetComponent<Animator>().SetInteger("behivaviour_code",this_yezhu_wang.behivaviour_code);
    }

    public void yezhuwang_down_attack()
    {
        yezhu_wang this_yezhu_wang = (yezhu_wang)GetComponentInParent<enemy>().this_enemy;
        StartCoroutine(this_yezhu_wang.down_attack_wava(GetComponentInParent<enemy>()));
    }

    public void renoushuzhaohuanwu_reset_position()
    {
        // Translate works in the parent's local space here, moving it 5.34 units toward +x when
        // this object's x scale is negative and toward -x otherwise; the enemy is then allowed to
        // move again.
        transform.parent.Translate(transform.localScale.x < 0 ? 5.34f : -5.34f,0,0);
        GetComponentInParent<enemy>().this_enemy.can_move_in_game = true;
    }
}
