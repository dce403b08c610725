/*
 * Implements map hazards and breakable props whose behaviour is chosen by this_special_map_tag.
 * Start decides whether the object's animation runs at once or stays frozen at speed 0 until
 * something triggers it. OnTriggerEnter2D applies the tag's effect (damage through
 * launcherclass.all_pain, buffs, slowing, shards, skill effects), and OnTriggerExit2D undoes the
 * lasting ones. FixedUpdate drives the two timed behaviours, the ice trap countdown and the
 * thunder spawner. The overlap counts for the slowing patches and the player's ground thorns are
 * static, so every instance shares them.
 */
using UnityEngine;
using gameobjects;

public class water : MonoBehaviour
{
    public Animator this_animator;
    public GameObject enemy_gameobject;
    /// <summary>
    /// Counts the ground thorn objects the player overlaps across all instances. The hurt buff is
    /// added when the count moves from 0 to 1 and removed when it returns to 0.
    /// </summary>
    public static int ground_thorn_num = 0;
    /// <summary>
    /// Static in the same way: the slowing patches the player stands in.
    /// </summary>
    public static int jingjidimian_num = 0;
    public special_map_tag this_special_map_tag;
    /// <summary>
    /// Damage a huoshan_bomb deals to the player. This class never writes it, so it stays 0 unless
    /// set from outside.
    /// </summary>
    [HideInInspector]
    public float this_bomb_attack = 0f;

    [Header("特殊发射物")]
    public GameObject ice_box_break_launcher;//冰川冰箱发射碎片
    private bool ice_box_broken = false;

    [Header("冰川碎冰陷阱参数")]
    public GameObject ice_trap_create_gameobject;
    /// <summary>
    /// Fixed steps counted while the player stands in the ice trap; the trap fires on step 50.
    /// </summary>
    private int ice_trap_time;
    private bool ice_trap_bool;

    [Header("火山图腾爆发参数")]
    public GameObject huoshantuteng_create_gameobject;
    private bool huoshantuteng_attack_bool = false;

    [Header("断剑")]
    public GameObject duanjianshanzhuang_thunder;
    private float now_creat_thunder_time = 0f;
    /// <summary>
    /// Random interval between thunder strikes, redrawn at each strike; now_creat_thunder_time
    /// counts toward it.
    /// </summary>
    private float creat_thunder_time = 0f;

    [Header("酒桶")]
    private bool is_bomb = false;

    /// <summary>
    /// Tags in the first list keep their animation running from the start, and huoshantuteng_baofa
    /// also schedules its eruption 0.5 s ahead. Any other object with an Animator has it cached and
    /// frozen; later triggers restart it by setting speed to 1. this_animator is fetched only in
    /// that frozen branch.
    /// </summary>
    private void Start()
    {
        if (GetComponent<Animator>() != null)
        {
            if (this_special_map_tag == special_map_tag.baoyan_attack_bomb || this_special_map_tag == special_map_tag.renoushu_thunder || this_special_map_tag == special_map_tag.huoshan_bomb || this_special_map_tag == special_map_tag.huoshantuteng_baofa || this_special_map_tag == special_map_tag.jiangshi_poison_pool || this_special_map_tag == special_map_tag.yangyun_tianzhi)
            {
                if(this_special_map_tag == special_map_tag.huoshantuteng_baofa)
                    Invoke("huoshantuteng_creat", 0.5f);
            }
            else
            {
                this_animator = GetComponent<Animator>();
                this_animator.speed = 0f;
            }
        }
        // Thunder strikes were frozen just above, so they are restarted here and removed after
        // 25/30 s, about 0.83 s.
        if(this_special_map_tag == special_map_tag.duanjianshanzhuang_thunder || this_special_map_tag == special_map_tag.fastsword_thunder)
        {
            Destroy(gameObject, 25f/30f);
            this_animator.speed = 1f;
        }
        
    }
    /// <summary>
    /// Both helpers run every fixed step on every object and do nothing unless their own flag or
    /// tag matches.
    /// </summary>
    private void FixedUpdate()
    {
        ice_trap_run();
        create_thunder();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(this_special_map_tag == special_map_tag.caoyuan_jingjidimian)
        {
            if (collision.CompareTag("Player"))
            {
                // The flag keeps the slow and shield shift from stacking when several slowing
                // patches overlap; they go when the last patch is left.
                jingjidimian_num++;
                if (!player_s.instance.jingjidimian_slow) 
                {
                    player_s.instance.jingjidimian_slow = true;
                    // The 0.5 movespeed drop and the water and wood shield shifts are undone with
                    // opposite signs in OnTriggerExit2D.
                    player_s.instance.this_zengyi.movespeed -= 0.5f;
                    shield.change_shield(player_s.instance.this_player.shield_list, -0.2f, elements.water);
                    shield.change_shield(player_s.instance.this_player.shield_list, 0.2f, elements.wood);
                }
            }
        }
        if (this_special_map_tag == special_map_tag.caoyuan_ground_thorn)
        {
            if (collision.CompareTag("Player"))
            {
                // The player uses the static count, while each enemy keeps its own
                // ground_thorn_num. Bosses are skipped on both entry and exit, so their count is
                // never touched.
                if (ground_thorn_num == 0)
                {
                    buff.add_buff(player_s.instance.this_player.buff_list, buff_type.ground_thorn_hurt, launcher_form.none);
                }
                ground_thorn_num++;
            }
            else if (collision.CompareTag("Enemy"))
            {
                if(collision.GetComponentInParent<enemy>().this_enemy.enemy_type != enemy_types.boss)
                {
                    if (collision.GetComponentInParent<enemy>().ground_thorn_num == 0)
                    {
                        buff.add_buff(collision.GetComponentInParent<enemy>().this_enemy.buff_list, buff_type.ground_thorn_hurt, launcher_form.none);
                    }
                    collision.GetComponentInParent<enemy>().ground_thorn_num++;
                }
            }
        }
        if (this_special_map_tag == special_map_tag.bingchuan_ice_trap)
        {
            if (collision.CompareTag("Player"))
            {
                // Entering starts the frozen animation and the step counter read by ice_trap_run.
                this_animator.speed = 1f;
                ice_trap_bool = true;
            }
        }

        if(this_special_map_tag == special_map_tag.huoshantuteng_baofa)
        {
            if (collision.CompareTag("Player"))
            {
                // Only players entering after huoshantuteng_creat has run, 0.5 s after Start, take
                // the burn buff and 5 fire damage; the flag is never cleared here. The damage goes
                // to the object named player, not to the collider.
                if(huoshantuteng_attack_bool)
                {
                    buff.add_buff(player_s.instance.this_player.buff_list, buff_type.burn, launcher_form.enemy);
                    launcherclass.all_pain(GameObject.Find("player").gameObject, 5f, elements.fire);
                }
            }
        }

        if (this_special_map_tag == special_map_tag.bingchuan_ice_box)
        {
            if ((collision.CompareTag("arm_ob") || collision.CompareTag("launcher") || collision.CompareTag("player_near_arm")))
            {
                // Shards carry id 999, so one box's shards cannot break other ice boxes. A box
                // breaks once; later hits in its last second do nothing.
                if (!ice_box_broken && (!collision.gameObject.GetComponent<launcher>() || (collision.gameObject.GetComponent<launcher>() && collision.gameObject.GetComponent<launcher>().this_launcher.id != 999)))
                {
                    ice_box_broken = true;
                    this_animator.speed = 1f;
                    // color_a_remove lowers alpha by 0.02 every 0.02 s. Over the one second before
                    // Destroy, about 50 calls take a full-alpha sprite to about 0.
                    InvokeRepeating("color_a_remove", 0.02f, 0.02f);
                    // Six shards fly out at 0, 60, 120, 180, 240 and 300 degrees. Each gets the
                    // matching rotation and a unit direction rotated by the same angle, plus
                    // attack 5, speed 50, duringtime 3 and no attacker.
                    for (int i = 0; i < 6; i++)
                    {
                        GameObject shard = Instantiate(ice_box_break_launcher, transform.position, Quaternion.identity);
                        shard.transform.eulerAngles = new Vector3(0, 0, i * 60);
                        launcher shard_launcher = shard.GetComponent<launcher>();
                        shard_launcher.this_launcher.attacker = null;
                        shard_launcher.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), i * 60);
                        shard_launcher.this_launcher.attack = 5;
                        shard_launcher.this_launcher.speed = 50;
                        shard_launcher.this_launcher.id = 999;
                        shard_launcher.this_launcher.this_extra_attack = new extra_attack();
                        shard_launcher.this_launcher.duringtime = 3;
                    }
                    Destroy(gameObject,1f);
                }
            }
        }
        if (this_special_map_tag == special_map_tag.cask)
        {
            if ((collision.CompareTag("arm_ob") || collision.CompareTag("launcher") || collision.CompareTag("player_near_arm")))
            {
                // A hit starts the animation, removes the cask after 0.75 s and arms it after 0.1
                // s through cask_run.
                this_animator.speed = 1f;
                Destroy(gameObject, 0.75f);
                Invoke("cask_run", 0.1f);
            }
        }
        // Once armed, any player or enemy entering the trigger takes 5 physical damage. Anything
        // already inside when the cask arms is not hit, since this runs only on entry.
        if (is_bomb && this_special_map_tag == special_map_tag.cask)
        {
            if (collision.CompareTag("Player") || collision.CompareTag("Enemy"))
            {
                launcherclass.all_pain(collision.gameObject, 5f, elements.physical);
            }
        }
        if (this_special_map_tag == special_map_tag.kui_skill)
        {
            if (collision.CompareTag("Enemy"))
            {
                arm_object this_arm_object = arm.instance.this_armobject;
                player_s this_player_s = player_s.instance;
                //伤害处理
                elements case_element = elements.physical;
                // Damage is the multiplier times the sum of the three fast sword combo values
                // times weapon attack. Example: 152 against a boss, plus 156 and 159, gives a
                // multiplier of 1.45; a combo sum of 3 and attack 10 then give 43.5. With 158
                // selected, the weapon's element replaces physical.
                float multiplier = 1;
                if (skill.instance.select_deskills.Contains(158) == true)
                {
                    case_element = this_arm_object.element;
                }
                if (collision.gameObject.GetComponentInParent<enemy>().this_enemy.enemy_type == enemy_types.boss && skill.instance.select_deskills.Contains(152) == true)
                {
                    multiplier += 0.1f;
                }
                if (skill.instance.select_deskills.Contains(156) == true)
                {
                    multiplier += 0.05f;
                }
                if (skill.instance.select_deskills.Contains(159) == true)
                {
                    multiplier += 0.3f;
                }
                // The kill test uses the enemy's hp before this hit's damage is applied below. The
                // bonuses therefore fire when this hit's damage exceeds the remaining hp.
                if (collision.gameObject.GetComponentInParent<enemy>().this_enemy.hp < multiplier * (this_arm_object.fast_sword_attack_combo1 + this_arm_object.fast_sword_attack_combo2 + this_arm_object.fast_sword_attack_combo3) * this_arm_object.attack)
                {
                    if (skill.instance.select_deskills.Contains(153) == true)
                    {
                        // Example: maxhp 100, zengyi.maxhp 0.2 and maxhp_value 10 give 130, so
                        // maxhp_value drops by 26.
                        this_player_s.this_zengyi.maxhp_value -= (this_player_s.this_player.maxhp + this_player_s.this_zengyi.maxhp * this_player_s.this_player.maxhp + this_player_s.this_zengyi.maxhp_value) * 0.2f;
                        arm.instance.this_zengyi.attack += 0.15f;
                    }
                    if (skill.instance.select_deskills.Contains(154) == true)
                    {
                        skill.instance.skill_cd_time += 50;
                    }
                    if (skill.instance.select_deskills.Contains(155) == true)
                    {
                        summon.summon_creat(3);
                    }
                }
                launcherclass.all_pain(collision.gameObject, multiplier * (this_arm_object.fast_sword_attack_combo1 + this_arm_object.fast_sword_attack_combo2 + this_arm_object.fast_sword_attack_combo3) * this_arm_object.attack, case_element);
            }
        }
        if (this_special_map_tag == special_map_tag.duanjianshanzhuang_thunder)
        {
            if (collision.CompareTag("Player"))
            {
                launcherclass.all_pain(GameObject.Find("player").gameObject, 5f, elements.thunder);
            }
        }
        if (this_special_map_tag == special_map_tag.yangyun_tianzhi)
        {
            if (collision.CompareTag("Player"))
            {
                launcherclass.all_pain(GameObject.Find("player").gameObject, 10f, elements.physical);
            }
        }
        if (this_special_map_tag == special_map_tag.yangyun_max_skill)
        {
            if (collision.CompareTag("Player"))
            {
                launcherclass.all_pain(GameObject.Find("player").gameObject, 10f, elements.physical);
            }
        }
        if (this_special_map_tag == special_map_tag.fastsword_thunder)
        {
            if (collision.CompareTag("Enemy"))
            {
                launcherclass.all_pain(collision.gameObject, 5f, elements.thunder);
            }
        }
        if (this_special_map_tag == special_map_tag.huoshan_bomb)
        {
            if (collision.CompareTag("Player"))
            {
                launcherclass.all_pain(collision. gameObject,this_bomb_attack, elements.fire);
            }
        }
        if (this_special_map_tag == special_map_tag.renoushu_thunder)
        {
            if (collision.CompareTag("Player"))
            {
                launcherclass.all_pain(collision.gameObject, 10f, elements.thunder);
            }
        }
        if (this_special_map_tag == special_map_tag.baoyan_attack_bomb)
        {
            // Only enemies whose _time is above 0 are hit. Setting it to -0.1 makes the same enemy
            // fail this test on later entries until its _time rises above 0 again.
            if (collision.CompareTag("Enemy") && collision.gameObject.GetComponentInParent<enemy>()._time > 0)
            {
                collision.gameObject.GetComponentInParent<enemy>()._time = -0.1f;
                launcherclass.all_pain(collision.gameObject, 10f, elements.fire);
            }
        }
        if (this_special_map_tag == special_map_tag.jiangshi_poison_pool)
        {
            if (collision.CompareTag("Player"))
            {
                buff.add_buff(player_s.instance.this_player.buff_list, buff_type.poison, launcher_form.enemy);
            }
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // A grass object starts its frozen animation while a weapon or projectile overlaps it;
        // nothing here stops it again.
        if (gameObject.CompareTag("grass"))
        {
            if ((collision.CompareTag("arm_ob") || collision.CompareTag("launcher") || collision.CompareTag("player_near_arm")))
            {
                if (this_animator != null)
                {
                    this_animator.speed = 1f;
                }
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (this_special_map_tag == special_map_tag.caoyuan_jingjidimian)
        {
            if (collision.CompareTag("Player"))
            {
                // The entry effects are reversed only when the last overlapping patch is left and
                // the flag is still set.
                jingjidimian_num--;
                if (player_s.instance.jingjidimian_slow && jingjidimian_num == 0)
                {
                    player_s.instance.jingjidimian_slow = false;
                    player_s.instance.this_zengyi.movespeed += 0.5f;
                    shield.change_shield(player_s.instance.this_player.shield_list, 0.2f, elements.water);
                    shield.change_shield(player_s.instance.this_player.shield_list, -0.2f, elements.wood);
                }
            }
        }
        if (this_special_map_tag == special_map_tag.caoyuan_ground_thorn)
        {
            if (collision.CompareTag("Player"))
            {
                ground_thorn_num--;
                if (ground_thorn_num == 0)
                {
                    buff.remove_buff_in_bufflist(player_s.instance.this_player.buff_list, buff_type.ground_thorn_hurt);
                }
            }
            else if (collision.CompareTag("Enemy"))
            {
                if(collision.GetComponentInParent<enemy>().this_enemy.enemy_type != enemy_types.boss)
                {
                    collision.GetComponentInParent<enemy>().ground_thorn_num--;
                    if (collision.GetComponentInParent<enemy>().ground_thorn_num == 0)
                    {
                        buff.remove_buff_in_bufflist(collision.GetComponentInParent<enemy>().this_enemy.buff_list, buff_type.ground_thorn_hurt);
                    }
                }
            }
        }
        if (this_special_map_tag == special_map_tag.bingchuan_ice_trap)
        {
            if (collision.CompareTag("Player"))
            {
                // Leaving resets the counter so the trap can fire again on the next entry. It also
                // toggles the object off and on and refreezes the animation.
                ice_trap_bool = false;
                ice_trap_time = 0;
                gameObject.SetActive(false);
                gameObject.SetActive(true);
                this_animator.speed = 0f;
            }
        }
    }

    private void color_a_remove()
    {
        float _r = GetComponent<SpriteRenderer>().color.r;
        float _g = GetComponent<SpriteRenderer>().color.g;
        float _b = GetComponent<SpriteRenderer>().color.b;
        GetComponent<SpriteRenderer>().color = new Color(_r, _g, _b, GetComponent<SpriteRenderer>().color.a - 0.02f);
    }

    private void ice_trap_run()
    {
        if (ice_trap_bool)
        {
            ice_trap_time += 1;
        }
        // The equality test makes the trap fire once per stay, because the counter passes 50 and
        // keeps rising until the player leaves. Firing spawns a one-second ice effect, slows the
        // player and deals 5 ice damage.
        if (ice_trap_time == 50)
        {
            GameObject icegameobject = Instantiate(ice_trap_create_gameobject, transform.position, Quaternion.identity);
            Destroy(icegameobject, 1f);
            buff.add_buff(player_s.instance.this_player.buff_list, buff_type.slow, launcher_form.none);
            launcherclass.all_pain(GameObject.Find("player").gameObject, 5f, elements.ice);
        }
    }

    private void huoshantuteng_creat()
    {
        // Spawns a one-second eruption and arms the burn check in OnTriggerEnter2D.
        GameObject eruption = Instantiate(huoshantuteng_create_gameobject, transform.position, Quaternion.identity);
        huoshantuteng_attack_bool = true;
        Destroy(eruption, 1f);
    }

    private void create_thunder()
    {
        if (this_special_map_tag == special_map_tag.duanjianshanzhuang_brokensword)
        {
            // A counter of 0 marks a strike. A new interval of 1 to 2.5 is drawn, and a thunder is
            // spawned at an offset of 0.5 to 1.5 on each axis; Random.Range(0, 2) yields 0 or 1 to
            // pick each sign. The counter then grows 0.02 per step and wraps to 0 once it passes
            // the interval; with an interval of 1.5 that takes about 75 steps.
            if (now_creat_thunder_time == 0f)
            {
                creat_thunder_time = Random.Range(1f, 2.5f);
                float offset_x = Random.Range(0.5f, 1.5f);
                float offset_y = Random.Range(0.5f, 1.5f);
                if (Random.Range(0, 2) == 0)
                {
                    offset_x = -offset_x;
                }
                if (Random.Range(0, 2) == 0)
                {
                    offset_y = -offset_y;
                }


                Instantiate(duanjianshanzhuang_thunder, new Vector3(transform.position.x + offset_x, transform.position.y + offset_y, transform.position.z), Quaternion.identity);
            }
            now_creat_thunder_time += 0.02f;
            if (now_creat_thunder_time > creat_thunder_time)
            {
                now_creat_thunder_time = 0f;
            }
            
        }
    }
    public void cask_run()
    {
        // Arms the cask's contact damage; it is invoked 0.1 s after a hit.
        is_bomb = true;
    }
}
