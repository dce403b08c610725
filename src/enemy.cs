/*
 * Runs one enemy in the scene. Setting id builds the enemyclass that holds its stats and
 * behaviour, and Start spawns the creature art as a child and points pathfinding at the object
 * named "player". Each FixedUpdate freezes the body while palsied or shackled, wakes dormant
 * zombies, runs the class's behaviour, faces the player, ticks buffs, refreshes buff icons and
 * checks for death. Hits arrive through the collision and trigger callbacks and through the public
 * methods. dead() hands out kill rewards, lowers the room's enemy count and destroys the object,
 * with is_dead keeping later steps from repeating it.
 */
using gameobjects;
using Pathfinding;
using UnityEngine;

/// <summary>
/// 敌人的根物体脚本。刷怪的地方实例化同一个预制体后再设置id（和is_summon），
/// 所以敌人类在设置id时按id创建（同一步里的技能就能找到它），creature在Start里作为子物体生成。
/// </summary>
public class enemy : MonoBehaviour
{
    [Header("基础变量")]
    [SerializeField] private int enemy_id;
    /// <summary>
    /// The setter also rebuilds this_enemy, so a spawner must set id before any code reads
    /// this_enemy. A value that arrives only through the serialized enemy_id builds nothing, which
    /// is why Start has a fallback.
    /// </summary>
    public int id
    {
        get { return enemy_id; }
        set
        {
            enemy_id = value;
            this_enemy = object_set(value);
        }
    }
    public bool is_summon;//召唤出来的敌人不计入房间敌人数，也不掉钱
    public enemyclass this_enemy;
    // 不序列化：每个实例化出来的敌人都有自己的增益和额外伤害（与Unity一致）
    [System.NonSerialized] public enemyzengyi this_enemyzengyi = new enemyzengyi();
    [System.NonSerialized] public extra_attack this_extra_attack = new extra_attack();
    /// <summary>
    /// Indexed by enemy id; object_set passes each entry to its enemy class as the creature prefab.
    /// </summary>
    public GameObject[] enemy_gameobjects;
    /// <summary>
    /// Also indexed by id; the entry goes to behaviour and to_attack as this enemy's projectile.
    /// </summary>
    public GameObject[] enemy_launchergameobjects;
    public Vector3 start_position;
    public AIDestinationSetter this_pathfinding;
    public LayerMask map_layer;
    public float x, y;//creature的体型，朝向由x的正负决定
    public float _time;//爆炎炸弹的受击间隔

    [Header("受击标记")]
    public bool denear_attack;
    public bool deboomerang_blade_attack;
    public bool is_jiancimeigui_addattack;
    public int ground_thorn_num;
    public bool huayao_attack_bool;

    [Header("额外伤害位置")]
    public GameObject[] extra_pain_UI_position = new GameObject[6];

    [Header("buffUI")]
    public bool[] buffs_bool = new bool[8];
    /// <summary>
    /// Indexed the same way as buffs_bool, with index i holding the icon for icon_buffs[i - 1].
    /// </summary>
    public Sprite[] buff_sprite;
    public GameObject a_buff;
    public Transform buff_parent;

    [Header("各敌人用到的物体")]
    public GameObject huoshantuteng_attack_launcher;
    public Sprite[] huoshantuteng_textures;
    public Sprite[] fulinghuoshantuteng_textures;
    public GameObject huoshan_bomb_effect;
    public GameObject[] ordinary_launcher_yellow;
    public GameObject[] ordinary_launcher_red;
    public GameObject[] huayao_attack_launchers = new GameObject[4];
    public GameObject yezhuwang_attack_wava;
    public GameObject tianzhi_object;
    public GameObject shuyao_skill_attack_gameobject;
    public GameObject jingji_skill_attack_gameobject;
    public GameObject jiangshi_poison_pool;
    public GameObject money_gameobject;

    private GameObject player;
    private int facing = 1;
    private bool is_freeze;
    /// <summary>
    /// Destroy is deferred, so without this flag another fixed step before removal could pay out
    /// the kill a second time.
    /// </summary>
    private bool is_dead;
    // buffs_bool的序号：1中毒 2燃烧 3减速 4衰弱 5麻痹 6缚印 7寄生
    private static readonly buff_type[] icon_buffs = { buff_type.poison, buff_type.burn, buff_type.slow, buff_type.unstrong, buff_type.palsy, buff_type.shackles, buff_type.parasitic };

    private void Start()
    {
        // Covers an id that was set only through the serialized field and never through the
        // property.
        if (this_enemy == null)
        {
            this_enemy = object_set(id);
        }
        // Replaces the prefab reference with the spawned child, so animator, scale and collider
        // lookups later on reach the live creature.
        this_enemy.creature_gameobject = Instantiate(this_enemy.creature_gameobject, transform.position, Quaternion.identity, transform);
        //荒原猎人的手弓是creature的子物体
        if (id == 7)
        {
            ((huangyuanlieren)this_enemy).huangyuanlieshou_bow = this_enemy.creature_gameobject.transform.GetChild(0).gameObject;
        }
        // Stored as the base size. Each step then writes facing * x, so a prefab whose x is
        // already negative ends up facing the opposite way.
        x = this_enemy.creature_gameobject.transform.localScale.x;
        y = this_enemy.creature_gameobject.transform.localScale.y;
        // Start needs an object named "player", because it reads player.transform without a null
        // check.
        player = GameObject.Find("player");
        this_pathfinding = GetComponent<AIDestinationSetter>();
        this_pathfinding.target = player.transform;
        // 不能移动的敌人寻路速度为0，其余先按移速追击
        if (this_enemy.can_move_in_game)
        {
            move();
        }
        else
        {
            GetComponent<AIPath>().maxSpeed = 0;
        }
        // start_position is recorded after pathfinding is set up.
        start_position = transform.position;
    }

    private void FixedUpdate()
    {
        if (is_dead)
        {
            return;
        }
        // Looked up again on every step, so player can be null here. In that case behaviour
        // receives null, and facing keeps its last value.
        player = GameObject.Find("player");
        // 麻痹或缚印时定身，解除后恢复
        if (this_enemy.bool_palsy || this_enemy.bool_shackles)
        {
            // FreezeAll applies while palsy or shackles holds. is_freeze makes the release back to
            // FreezeRotation happen once, rather than being rewritten on every step.
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            is_freeze = true;
        }
        else if (is_freeze)
        {
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
            is_freeze = false;
        }
        //普通僵尸：主角进入探测范围时苏醒
        if (this_enemy is putongjiangshi zombie && !zombie.is_active && player != null && Vector2.Distance(transform.position, player.transform.position) < zombie.detection_range)
        {
            // Setting is_active means the wake-up and its "start" animation fire only once.
            zombie.is_active = true;
            this_enemy.creature_gameobject.GetComponent<Animator>().SetBool("start", true);
        }
        // 麻痹时不行动（同主角麻痹时不能攻击）
        if (!this_enemy.bool_palsy)
        {
            // Shackles alone still lets behaviour run even though the body is frozen, while palsy
            // skips both behaviour and turning.
            this_enemy.behaviour(player, this_enemyzengyi, gameObject, enemy_launchergameobjects[id]);
            if (player != null)
            {
                facing = player.transform.position.x < transform.position.x ? -1 : 1;
            }
        }
        // This is written on every step, palsied or not, using the last facing: player left of the
        // enemy gives -x.
        this_enemy.creature_gameobject.transform.localScale = new Vector3(facing * x, y, this_enemy.creature_gameobject.transform.localScale.z);
        for (int i = 0; i < this_enemy.buff_list.Count; i++)
        {
            this_enemy.buff_list[i].buff_during(this_enemy);
            // A buff is removed in the step its now_time reaches during_time, after its final
            // buff_during call.
            if (this_enemy.buff_list[i].now_time >= this_enemy.buff_list[i].during_time)
            {
                this_enemy.buff_list.RemoveAt(i);
            }
        }
        this_enemy.blink_run(false);
        // Counts seconds when the fixed step is 0.02 s.
        _time += 0.02f;
        UI_buff();
        // Runs last, so this step's buff damage counts before the hp check.
        dead();
    }

    /// <summary>
    /// 按id创建敌人类，不接触场景（百科对未生成的预制体调用）
    /// </summary>
    public enemyclass object_set(int _id)
    {
        // The array is read before the switch, so _id must be a valid index even for ids that are
        // not listed. Ids 1-46 get a class, and any other id returns null. For example, 27 gives
        // putongjiangshi, which FixedUpdate treats as a zombie waiting to wake.
        GameObject g = enemy_gameobjects[_id];
        switch (_id)
        {
            case 1: return new fulinghuoshantuteng(_id, g);
            case 2: return new fulingxueshantuteng(_id, g);
            case 3: return new yezhu(_id, g);
            case 4: return new yezhu_wang(_id, g);
            case 5: return new huodou(_id, g);
            case 6: return new heishiya(_id, g);
            case 7: return new huangyuanlieren(_id, g);
            case 8: return new zhizhujing(_id, g);
            case 9: return new zhizhushouling(_id, g);
            case 10: return new bianyidelangduhuayao(_id, g);
            case 11: return new dijilangyao(_id, g);
            case 12: return new bailangwang(_id, g);
            case 13: return new langduhuayao(_id, g);
            case 14: return new huayao(_id, g);
            case 15: return new jingjishizhe(_id, g);
            case 16: return new shuyao(_id, g);
            case 17: return new huobianfu(_id, g);
            case 18: return new huoshantuteng(_id, g);
            case 19: return new lvyaowa(_id, g);
            case 20: return new huoyanshuchaoxue(_id, g);
            case 21: return new lvhuayao(_id, g);
            case 22: return new huoyanshu(_id, g);
            case 23: return new lvyifuyao(_id, g);
            case 24: return new mushe(_id, g);
            case 25: return new naoguihuoba(_id, g);
            case 26: return new yanjiangxiaoyao(_id, g);
            case 27: return new putongjiangshi(_id, g);
            case 28: return new fulingzhangu(_id, g);
            case 29: return new rongyanruchong(_id, g);
            case 30: return new naoguidenglong(_id, g);
            case 31: return new shizao(_id, g);
            case 32: return new wushengyuanling(_id, g);
            case 33: return new wutouwushi(_id, g);
            case 34: return new zhaohunlinghua(_id, g);
            case 35: return new huangdiciji(_id, g);
            case 36: return new shapipa(_id, g);
            case 37: return new xueshantuteng(_id, g);
            case 38: return new yangyun_phantom(_id, g);
            case 39: return new yeyuanhuo(_id, g);
            case 40: return new renoushu(_id, g);
            case 41: return new wannianshuyao(_id, g);
            case 42: return new yingyao(_id, g);
            case 43: return new yinanlian(_id, g);
            case 44: return new youlvguo(_id, g);
            case 45: return new zidulong(_id, g);
            case 46: return new renoushuzhaohuanwu(_id, g);
            default: return null;
        }
    }

    //移动：设置寻路速度（0.17*移速*(1+增益)，与碧眼嵬、召唤物相同）
    public void move()
    {
        // For example, movespeed 10 with a zengyi of 0.5 gives 0.17 × 10 × 1.5 = 2.55.
        GetComponent<AIPath>().maxSpeed = 0.17f * this_enemy.movespeed * (1 + this_enemyzengyi.movespeed);
    }

    //关闭寻路
    public void delete_pathfinding()
    {
        my_create_function.close_pathfinding(gameObject);
    }

    //击退：按武器类型把敌人推离主角，距离随武器的击退增益变化
    public void repel(arm_types arm_type)
    {
        // The base distance per weapon is scaled by 1 + repel, so an axe with repel 0.2 pushes 1.2
        // units.
        float distance;
        switch (arm_type)
        {
            case arm_types.axe:
                distance = 1f;
                break;
            case arm_types.bow:
            case arm_types.boomerang_blade:
                distance = 0.5f;
                break;
            default:
                distance = 0.3f;
                break;
        }
        // Points from the player to the enemy. If the two positions coincide, the normalized
        // vector is zero and there is no push.
        Vector3 direction = (transform.position - player_s.instance.transform.position).normalized;
        transform.position += direction * distance * (1 + arm.instance.this_zengyi.repel);
    }

    //荒地刺棘受击时立刻反击一次
    public void ciji_deattack_double_attack()
    {
        // Fires an attack immediately, outside behaviour's own timing.
        this_enemy.to_attack(gameObject, enemy_launchergameobjects[id], player, this_enemyzengyi);
    }

    //缚妖网：缚住敌人
    public void start_fuyaowang_run()
    {
        buff.add_buff(this_enemy.buff_list, buff_type.shackles, launcher_form.player);
    }

    //近身攻击动画（树妖）
    public System.Collections.IEnumerator enemy_attack_animation()
    {
        // can_near_attack is cleared but never set back here. The routine must be started with
        // StartCoroutine for the 0.5 s wait to take effect.
        this_enemy.can_near_attack = false;
        this_enemy.creature_gameobject.GetComponent<Animator>().SetBool("attack_bool", true);
        yield return new WaitForSeconds(0.5f);
        this_enemy.creature_gameobject.GetComponent<Animator>().SetBool("attack_bool", false);
    }

    //近身攻击：攻击中（can_near_attack）的敌人碰到主角时造成一次伤害
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Damage is attack × (1 + zengyi.attack), so 10 with 0.3 gives 13. It lands only when
        // contact begins, and staying in contact deals no more.
        if (this_enemy != null && this_enemy.can_near_attack && collision.collider.CompareTag("Player"))
        {
            launcherclass.all_pain(collision.collider.gameObject, this_enemy.attack + this_enemyzengyi.attack * this_enemy.attack, this_enemy.element);
        }
    }

    //树妖的一击：动画事件打开can_pain_player后，碰着主角时造成一次伤害
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (this_enemy is shuyao tree && tree.can_pain_player && collision.collider.CompareTag("Player"))
        {
            // Cleared before dealing damage, so each opening gives one hit no matter how long the
            // contact lasts.
            tree.can_pain_player = false;
            launcherclass.all_pain(collision.collider.gameObject, this_enemy.attack + this_enemyzengyi.attack * this_enemy.attack, this_enemy.element);
        }
    }

    //近身武器（战斧、武刃）的挥砍：每次挥砍只伤害一次，denear_attack由arm.near_attack_animation_reset或player.reset_combo_fast_sword复位
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (this_enemy == null || denear_attack || !collision.CompareTag("player_near_arm"))
        {
            return;
        }
        // Stays true until reset from outside, so overlapping trigger entries during one swing
        // deal damage only once.
        denear_attack = true;
        arm this_arm = arm.instance;
        arm_object this_armobject = this_arm.this_armobject;
        // 武刃每段连击按各自的倍率
        float combo_multiple = 1;
        if (this_armobject.arm_type == arm_types.fast_sword)
        {
            // Combo 1 and 2 pick their own multipliers, and any other value uses the combo3
            // multiplier.
            combo_multiple = this_arm.combo == 1 ? this_armobject.fast_sword_attack_combo1 : this_arm.combo == 2 ? this_armobject.fast_sword_attack_combo2 : this_armobject.fast_sword_attack_combo3;
        }
        launcherclass hit = new launcherclass();
        hit.attacker = GameObject.Find("player");
        hit.id = this_armobject.id;
        // For example, attack 20, zengyi 0.5 and multiplier 1.2 give (20 + 10) × 1.2 = 36.
        hit.attack = (this_armobject.attack + this_arm.this_zengyi.attack * this_armobject.attack) * combo_multiple;
        hit.crit = this_arm.crit;
        // Only physical weapons can crit; every other element gets a chance of 0.
        hit.crit_probability = this_armobject.element == elements.physical ? this_arm.crit_probability : 0;
        hit.element = this_armobject.element;
        hit.launcherform = launcher_form.player;
        hit.this_extra_attack = player_s.instance.this_extra_attack;
        hit.poison = this_armobject.poison + this_arm.this_zengyi.poison;
        hit.burn = this_armobject.burn;
        hit.slow = this_armobject.slow;
        hit.unstrong = this_armobject.unstrong;
        hit.palsy = this_armobject.palsy;
        hit.shackles = this_armobject.shackles;
        hit.parasitic = this_armobject.parasitic;
        hit.bleed = this_armobject.bleed || this_arm.this_zengyi.bleed;
        // Damage and its UI go to the creature child's collider, not to this root object.
        Collider2D body = this_enemy.creature_gameobject.GetComponent<Collider2D>();
        launcher.pain_UI(body.gameObject, hit.pain(body), hit.element);
        launcherclass.extra_pain(body.gameObject, hit.this_extra_attack, hit.launcherform);
        // 同弹道：不能移动的、树妖和首领不被击退
        if (this_enemy.can_move_in_game && this_enemy.id != 16 && this_enemy.enemy_type != enemy_types.boss)
        {
            repel(this_armobject.arm_type);
        }
    }

    //敌人buff图标，同player_s.UI_buff
    private void UI_buff()
    {
        // An icon is spawned only when a buff first appears, that is, when have is true and the
        // flag is still false.
        for (int i = 1; i < 8; i++)
        {
            buff_type t = icon_buffs[i - 1];
            // Palsy and shackles are read from their flags, and the other buffs from buff_list.
            bool have = t == buff_type.palsy ? this_enemy.bool_palsy : t == buff_type.shackles ? this_enemy.bool_shackles : buff.exist_buff(this_enemy.buff_list, t);
            if (have && !buffs_bool[i])
            {
                buffs_bool[i] = true;
                GameObject icon = Instantiate(a_buff, buff_parent);
                icon.GetComponent<this_enemybuff>().bufftype = t;
                icon.GetComponent<SpriteRenderer>().sprite = buff_sprite[i];
            }
        }
    }

    //死亡与击杀奖励
    private void dead()
    {
        // Any hp of 0 or less counts as dead.
        if (this_enemy.hp > 0)
        {
            return;
        }
        is_dead = true;
        player_s p = player_s.instance;
        int money_num = 0;
        switch (this_enemy.enemy_type)
        {
            case enemy_types.ordinary:
                p.kill_ordinary_num++;
                // Random.Range with ints excludes its maximum, so the drops are 1-3, 5-10 and
                // 20-30 coins.
                money_num = Random.Range(1, 4);
                break;
            case enemy_types.elite:
                p.kill_elite_num++;
                money_num = Random.Range(5, 11);
                prop_charging();
                break;
            case enemy_types.boss:
                p.kill_boss_num++;
                money_num = Random.Range(20, 31);
                prop_charging();
                break;
        }
        // Kill counters and kill recovery apply to summons as well.
        p.get_kill_power++;
        if (p.xinghongjici_bool)
        {
            p.xinghongjici_kill_num++;
        }
        if (p.huodou_yaohunshi_bool)
        {
            p.huodou_yaohunshi_num++;
        }
        arm.instance.kill_add_launcher_count_recovery_enemy_num++;
        //雪山图腾的激光随图腾一起消失
        if (this_enemy is xueshantuteng snow_totem)
        {
            snow_totem.laser_remove();
        }
        if (this_enemy is fulingxueshantuteng fuling_snow_totem)
        {
            fuling_snow_totem.laser_remove();
        }
        p.this_player.hp += p.this_player.kill_recovery;
        // 召唤物不在房间/波次的敌人数里
        if (!is_summon)
        {
            // Summons change neither the wave count, the room count nor the money drop.
            if (datatransf_script.instance.game_mode == game_modes.world_of_magic_sprite)
            {
                GameObject.Find("huanshuyaojing_map_manager").GetComponent<huanshuyaojing_map_manager>().enemy_dead_wave_enemy_num();
            }
            else
            {
                GameObject.Find("map_manager").GetComponent<map_manager>().enemy_num--;
            }
            // Enemy types outside the three cases keep money_num at 0 and drop nothing.
            if (money_num > 0)
            {
                Instantiate(money_gameobject, transform.position, Quaternion.identity).GetComponent<this_item>().money_num = money_num;
            }
        }
        Destroy(gameObject);
    }

    //道具充能（精英与首领的击杀），充满为止：一格充能的斩杀道具不能靠自己的斩杀充回
    private void prop_charging()
    {
        prop now_prop = player_s.instance.now_prop;
        // Charges once per elite or boss kill, and only while below max_charge_point.
        if (now_prop != null && now_prop.charge_point < now_prop.max_charge_point)
        {
            now_prop.charging();
        }
    }
}
