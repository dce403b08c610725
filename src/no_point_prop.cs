/*
 * Defines a consumable, uncharged item asset that tracks how many the player holds. When used, it
 * fires a launcher prefab toward the right joystick direction with this asset's stats, or summons
 * a creature. The static attack_speed_time is one timer shared by every instance, so one use gates
 * all such items.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "新道具", menuName = "自定义/新物品/非充能道具")]
public class no_point_prop : item
{
    /// <summary>
    /// Starts at 999 so the first use passes; each use resets it to 0.
    /// </summary>
    public static float attack_speed_time = 999f;
    public int now_count = 0;
    public int get_count = 0;
    //参数
    public float attack_speed = 0;
    public float attack = 0;
    public float ballspeed = 0;
    public float during_time = 0;
    public float crit_probability;
    public float crit;
    public float get_blood;

    //预制体
    public GameObject no_point_prop_gameobject;
    public GameObject launcher_gameobject;//弹射器

    public no_point_prop()
    {
        itemtype = item_type.no_point_prop;
    }

    public void use_no_point_prop()
    {
        // A use is allowed only once the shared timer exceeds this item's attack_speed.
        if (attack_speed < attack_speed_time)
        {
            // With id 0 the empty-count check is skipped.
            if (now_count == 0 && id != 0)
            {
                datatransf_script.global_tips_display(name + "没有了", 1f,1f,1f);
                return;
            }
            attack_speed_time = 0;
            // The count is spent before dispatch, so any case that fails has to give it back.
            --now_count;
            use_no_point_porp_by_id();
        }

    }
    void use_no_point_porp_by_id()
    {
        switch (id)
        {
            case 1: launcher_no_point_prop(player_s.instance.right_handle); break;
            case 2: launcher_no_point_prop(player_s.instance.right_handle); break;
            case 3:
                if (gameobjects.xiaoshuyao.summon_num < 2)//不超过2只
                {
                    summon.summon_creat(2);
                }
                else
                {
                    datatransf_script.global_tips_display("小树妖召唤数量已达上限", 1f, 1f, 1f);
                    // Restores the count spent in use_no_point_prop, since nothing was summoned.
                    now_count++;
                }
                break;
            default: break;
        }
    }
    void launcher_no_point_prop(Joystick handle)
    {
        GameObject now_launcher = Instantiate(launcher_gameobject, player_s.instance.now_no_point_prop_object.transform.position
                    , Quaternion.identity);

        no_point_prop_launcher launcher_script = now_launcher.GetComponent<no_point_prop_launcher>();
        // The angle drives both the prefab's z rotation and its travel direction, (1, 0) rotated
        // by that angle, so the two stay aligned.
        float launcher_angle = arm_object.get_arm_launcher_angle_platform(handle);
        now_launcher.transform.eulerAngles = new Vector3(0, 0, launcher_angle);

        launcher_script.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1, 0), launcher_angle);
        launcher_script.this_launcher.attacker = GameObject.Find("player");
        launcher_script.this_launcher.attack = attack;
        launcher_script.this_launcher.speed = ballspeed;
        launcher_script.this_launcher.id = id;
        launcher_script.this_launcher.get_blood = get_blood;
        launcher_script.this_launcher.duringtime = during_time;
        launcher_script.this_launcher.launcherform = gameobjects.launcher_form.player;
        launcher_script.this_launcher.crit = this.crit;
        launcher_script.this_launcher.crit_probability = this.crit_probability;
    }
}
