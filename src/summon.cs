/*
 * Spawns and runs a summoned creature. summon_creat places a summon prefab beside the player and
 * sets its id and bonus data. Start then builds the matching summon class, instantiates its
 * creature as a child, positions it and schedules destruction from its lifetime. Each physics step
 * retargets to the player's nearest enemy, advances the life timer, checks for death and passes
 * control to the summon class's behaviour, which can call back into move. Death by low hp and
 * destruction by any cause both go through dead, which decrements the per-type count and may heal
 * the player, at most once per summon.
 */
using UnityEngine;

public class summon : MonoBehaviour
{
    /// <summary>
    /// Indexes both prefab arrays and picks the summon class; it must be set before Start, as
    /// summon_creat does right after Instantiate.
    /// </summary>
    public int id;
    /// <summary>
    /// Values 1 to 6 map to fixed offsets for following summons; any other value leaves
    /// local_positon unchanged.
    /// </summary>
    public int create_index;//生成编号
    public GameObject target;
    public Vector2 local_positon;
    public gameobjects.summonclass this_summon;
    public GameObject[] summon_gameobjects;
    public GameObject[] summon_launchergameobjects;
    /// <summary>
    /// summon_creat replaces this default with the player's summon bonus data before Start reads
    /// it.
    /// </summary>
    public gameobjects.summonzengyi this_summon_zengyi = new gameobjects.summonzengyi();
    /// <summary>
    /// Captured after any scale-up in Start; move flips the sign of its x to face the walking
    /// direction.
    /// </summary>
    public Vector3 start_localscale;
    /// <summary>
    /// Advanced 0.02 per physics step, so it tracks seconds lived at the default fixed step.
    /// </summary>
    public float life_time = 0;
    bool is_dead;

    [Header("移动")]
    Vector2 move_rotate;
    /// <summary>
    /// move picks a new direction once move_timer passes this value, then draws the next interval
    /// between 0.1 and 2 s.
    /// </summary>
    float move_time = 1;
    float move_timer = 0;


    private void Start()
    {
        move_rotate = new Vector2(Random.value, Random.value);
        object_set(id,summon_gameobjects[id]);
        // Replaces the prefab reference with the live child instance; later code treats this field
        // as the spawned creature.
        this_summon.creature_gameobject = Instantiate(this_summon.creature_gameobject, this.transform.position, Quaternion.identity, this.transform);
        if(id == 1)
        {
            this_summon.creature_gameobject.GetComponent<SpriteRenderer>().sprite = arm.instance.this_armobject.image;
        }
        position_set();
        // The lifetime is scaled by the percentage bonus, then the flat bonus is added: base 10
        // with lifetime 0.5 and lifetime_value 2 gives 10 × 1.5 + 2 = 17 s.
        Destroy(this.gameObject, this_summon.life_time * (1f + this_summon_zengyi.lifetime) + this_summon_zengyi.lifetime_value);

        // Runs after Destroy is scheduled, so doubling the attack and scaling by 1.5 does not
        // change the lifetime; start_localscale is read afterwards, so move keeps the enlarged
        // size.
        if(player_s.instance.id == 7 && skill.instance.select_deskills.Contains(165))//火中之冰
        {
            this_summon.attack *= 2;
            this_summon.creature_gameobject.transform.localScale *= 1.5f ;
        }

        start_localscale = this_summon.creature_gameobject.transform.localScale;
       
    }

    private void FixedUpdate()
    {
        find_enemy_target();
        life_time_run();
        dead(0);
        // Still runs in the step where dead(0) scheduled destruction, because Destroy is deferred
        // to the end of the frame.
        this_summon.behaviour(this.gameObject, this_summon_zengyi,target, summon_launchergameobjects[id]);
        if (this_summon.is_follow_player)
        {
            // Rewrites the local position every step to the slot offset chosen by position_set.
            this.transform.localPosition = local_positon;
        }
    }

    private void OnDestroy()
    {
        // Removal by timer or scene change also decrements the count and grants the heal; a death
        // from dead(0) triggers OnDestroy too, and is_dead keeps it from counting twice.
        dead(1);
    }


    private void find_enemy_target()
    {
        target = player_s.instance.near_enemy;
    }
    void object_set(int _id, GameObject _summon_gameogject)
    {
        switch (_id)
        {
            case 1:
                // Only ids 1 to 3 build a summon class, and the lines after the switch read it, so
                // id must be one of these.
                this_summon = new gameobjects.yanshenglingshi(_id, _summon_gameogject);
                break;
            case 2:
                this_summon = new gameobjects.xiaoshuyao(_id, _summon_gameogject);
                break;
            case 3:
                this_summon = new gameobjects.huodou_summon(_id, _summon_gameogject);
                break;
        }
        // The flat max hp bonus is added before hp is filled to the new maximum.
        this_summon.maxhp = this_summon.maxhp + this_summon_zengyi.maxhp_value;
        this_summon.hp = this_summon.maxhp;
    }

    void position_set()
    {
        if(this_summon.is_follow_player == false)
        {
            return;
        }
        // Slots 1 to 3 form a triangle at heights 2 and 3; slots 4 to 6 repeat it 1.5 units
        // higher.
        switch(create_index)
        {
            default:
                return;
            case 1:
                local_positon = new Vector2(-1, 2);
                break;
            case 2:
                local_positon =  new Vector2(1, 2);
                break;
            case 3:
                local_positon = new Vector2(0, 3);
                break;
            case 4:
                local_positon = new Vector2(-1,3.5f);
                break;
            case 5:
                local_positon = new Vector2(1, 3.5f);
                break;
            case 6:
                local_positon =  new Vector2(0, 4.5f);
                break;

        }
        
    }

    //行为
    public void move()//移动
    {
        // Assumes one call per 0.02 s physics step, the same tick used by life_time_run.
        move_timer += 0.02f;
        if(move_timer > move_time)
        {
            move_timer = 0;
            move_time = Random.Range(0.1f,2);
            //既有正数值也有负数值，如果为正则不变，负则为-1
            float xvalue = Random.Range(-1f, 1f);
            float yvalue = Random.Range(-1f, 1f);
            xvalue = xvalue < 0 ? -1 : 1;
            yvalue = yvalue < 0 ? -1 : 1;
            //制定朝向
            move_rotate = new Vector2(xvalue * Random.value, yvalue * Random.value);

        }
        
        // Facing follows the sign of x; an x of exactly 0 counts as facing right.
        if(move_rotate.x < 0)
        {
            this_summon.creature_gameobject.transform.localScale = new Vector3(-start_localscale.x,start_localscale.y,start_localscale.z);
        }
        else
        {
            this_summon.creature_gameobject.transform.localScale = new Vector3(start_localscale.x, start_localscale.y, start_localscale.z);
        }
        this_summon.creature_gameobject.GetComponent<Animator>().SetBool("move", true);
        // Speed is 0.17 × movespeed × (1 + bonus): movespeed 10 with a bonus of 0.2 gives 2.04
        // units per second in the normalized direction.
        this.GetComponent<Rigidbody2D>().velocity = move_rotate.normalized * 0.17f* (this_summon.movespeed * (this_summon_zengyi.movespeed + 1f));
    }
    
    void life_time_run()
    {
        life_time += 0.02f;

        // The final 4/3 seconds of life play the death animation and stop movement; this uses the
        // same lifetime formula as Destroy.
        if(this_summon.id == 3 && this_summon.life_time * (1f + this_summon_zengyi.lifetime) + this_summon_zengyi.lifetime_value - life_time < 4f/3f)
        {
            // The cast below relies on object_set having built a huodou_summon for id 3.
            this_summon.creature_gameobject.GetComponent<Animator>().SetBool("dead", true);
            ((gameobjects.huodou_summon)this_summon).can_move = false;
        }
    }
    
    void dead(int value)//0普通死亡 1删除死亡
    {
        // && binds tighter than ||, so this reads (normal death with hp below 0.1) or deletion,
        // and only the first of them counts.
        if(!is_dead && (value == 0 && this_summon.hp < 0.1f || value == 1))
        {
            is_dead = true;
            remove_summon_num();
            if(player_s.instance.id == 7 && skill.instance.select_deskills.Contains(163))//生命回光
            {
                player_s.instance.this_player.hp += 5;
            }
            // Deletion (value 1) comes from OnDestroy, when the object is already being removed,
            // so only a normal death schedules Destroy.
            if(value == 0)
            {
                Destroy(this.gameObject);
            }
            
        }
    }


    void remove_summon_num()//从数量中减去1
    {
        // Ids 2 and 3 keep a live count in their summon classes; id 1 keeps none here.
        switch (id)
        {
            case 2:
                gameobjects.xiaoshuyao.summon_num -= 1;
                break;
            case 3:
                gameobjects.huodou_summon.summon_num -= 1;
                break;
        }
    }

    public static void summon_creat(int value)
    {
        // The summon appears at the player's height, 3.2 units to one side or on the player, with
        // no parent.
        Vector3 play_position = GameObject.Find("player").transform.position;
        //确实生成位置
        Vector3 creat_position = play_position;
        // Spawn 3.2 units right if the map wall is farther than that, else try the left, else on
        // the player; a ray that hits nothing (point (0,0)) means no wall on that side.
        RaycastHit2D hit = Physics2D.Raycast(play_position, new Vector3(1,0,0),100, skill.instance.map_layer);//右
        // A wall 5 units to the right gives a spawn on the right; a wall 2 right and 10 left gives
        // a spawn on the left; walls 2 units away on both sides leave creat_position on the
        // player.
        if(!hit || (hit.point.x - play_position.x) > 3.2f)
        {
            creat_position = play_position + new Vector3(3.2f,0,0);
        }
        else
        {
            hit = Physics2D.Raycast(play_position, new Vector3(-1, 0, 0), 100,skill.instance.map_layer);//左
            if (!hit || (play_position.x - hit.point.x) > 3.2f)
            {
                creat_position = play_position + new Vector3(-3.2f, 0, 0);
            }
        }

        GameObject summon = Instantiate(skill.instance.summon_object, creat_position, Quaternion.identity);
        summon.GetComponent<summon>().id = value;
        // Set right after Instantiate, before Start reads it for the lifetime and max hp.
        summon.GetComponent<summon>().this_summon_zengyi = player_s.instance.player_summonzengyi;
    }
}
