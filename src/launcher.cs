/*
 * Drives a single projectile in a 2D Unity game, with all its stats held in one
 * gameobjects.launcherclass record. Awake and Start adjust that record from tags, weather particle
 * systems and inspector overrides, schedule the object's destruction, and start id-specific
 * coroutines that later spawn bursts of preconfigured clones. FixedUpdate turns the record's id,
 * form, direction and speed into movement every physics step. OnTriggerEnter2D applies damage and
 * floating numbers, then decides whether the projectile explodes, sticks, is destroyed or passes
 * through. The static pain_UI and pain_miss_UI helpers use no instance state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class launcher : MonoBehaviour
{
    /// <summary>
    /// The state every method here reads and writes. Spawning coroutines assign fields on a clone's
    /// copy right after Instantiate, so Start on the clone sees those values but Awake on the clone
    /// has already run with the prefab's values.
    /// </summary>
    public gameobjects.launcherclass this_launcher = new gameobjects.launcherclass();

    /// <summary>
    /// Inspector override for lifetime in seconds, applied in Start only when greater than zero;
    /// zero or less keeps this_launcher.duringtime.
    /// </summary>
    public int start_during_time;

    /// <summary>
    /// Inspector override for speed, applied in Start only when not exactly zero, so a negative
    /// value also replaces the record's speed.
    /// </summary>
    public float start_speed;

    /// <summary>
    /// Cached only when a Rigidbody2D is present; FixedUpdate dereferences it unconditionally, so
    /// this component expects one.
    /// </summary>
    private Rigidbody2D this_rig2d;

    /// <summary>
    /// Effect prefab spawned by renoushu_thunder_ie for id 40.
    /// </summary>
    public GameObject renoushu_thunder;

    /// <summary>
    /// Any element other than the enum's zero value gets no critical chance. Objects tagged could
    /// are made unable to deal damage, so OnTriggerEnter2D skips pain_and_UI for them.
    /// </summary>
    private void Awake()
    {
        if (this_launcher.element != 0)
        {
            this_launcher.crit_probability = 0f;
        }
        if (base.gameObject.CompareTag("could"))
        {
            this_launcher.can_attack = false;
        }
        if (GetComponent<Rigidbody2D>())
        {
            this_rig2d = GetComponent<Rigidbody2D>();
        }
    }

    private void Start()
    {
        // With rain playing, ice projectiles grow by 10%, and all three axes are set from the x
        // scale: (2,1,1) becomes (2.2,2.2,2.2). This runs before the snow check, so water turned
        // into ice below is not enlarged in the same Start.
        if (Camera.main.GetComponent<camera_fllower>().rain_ps.isPlaying && this_launcher.element == gameobjects.elements.ice)
        {
            base.transform.localScale = new Vector3(base.transform.localScale.x * 1.1f, base.transform.localScale.x * 1.1f, base.transform.localScale.x * 1.1f);
        }
        if (Camera.main.GetComponent<camera_fllower>().snow_ps.isPlaying && this_launcher.element == gameobjects.elements.water)
        {
            this_launcher.element = gameobjects.elements.ice;
        }
        if (start_during_time > 0)
        {
            this_launcher.duringtime = start_during_time;
        }
        if (start_speed != 0f)
        {
            this_launcher.speed = start_speed;
        }
        // Lifetime is fixed here, after the overrides above, so start_during_time takes effect.
        // The Invoke fires 0.67 seconds before that destruction so ids 13 and 10 can play their
        // destroy animation first; for a 3-second life it fires at 2.33 seconds.
        Object.Destroy(base.gameObject, this_launcher.duringtime);
        Invoke("langduhuayao_launcher_destory", this_launcher.duringtime - 0.67f);
        // The six clones made by shenji_skill are also player skill launchers with id 3, so
        // whether they split again depends on the is_derivative value they carry from the prefab
        // and on deskill 109 not being selected.
        if (this_launcher.launcherform == gameobjects.launcher_form.player && this_launcher.id == 3 && this_launcher.launcher_way == gameobjects.launcher_ways.skill && !skill.instance.select_deskills.Contains(109) && this_launcher.is_derivative)
        {
            StartCoroutine(shenji_skill());
        }
        if (this_launcher.id == 19 && !this_launcher.is_derivative)
        {
            StartCoroutine(lvyaowa_launcher_break(this_launcher.attacker));
        }
        if (this_launcher.id == 40)
        {
            StartCoroutine(renoushu_thunder_ie());
        }
        if (this_launcher.id == 36 && !this_launcher.is_derivative)
        {
            StartCoroutine(shapipa_launcher_break(this_launcher.attacker));
        }
        if (this_launcher.id == 41 && !this_launcher.is_derivative && this_launcher.launcher_way == gameobjects.launcher_ways.skill)
        {
            StartCoroutine(wannianshuyao_launcher_break(this_launcher.attacker));
        }
        // Id 9 stops moving after one second through launcher_stop and fires its four-way burst at
        // 2.5 seconds.
        if (this_launcher.id == 9 && !this_launcher.is_derivative)
        {
            StartCoroutine(zhizhushouling_launcher_break(this_launcher.attacker));
            StartCoroutine(launcher_stop(1f));
        }
    }

    /// <summary>
    /// Order matters: the attack scaling runs first, velocity comes next, and the rotation and
    /// homing helpers change direction only after velocity is set, so their new direction takes
    /// effect on the next physics step.
    /// </summary>
    private void FixedUpdate()
    {
        feileizhen_launcher();
        // Negates the y scale while moving left so a sprite rotated toward its direction is not
        // drawn upside down. Enemy id 43 keeps its last sign when moving left, but any
        // non-negative x velocity restores a positive y for every id.
        if (this_rig2d.velocity.x < 0f)
        {
            if (this_launcher.id != 43 || this_launcher.launcherform != gameobjects.launcher_form.enemy)
            {
                base.transform.localScale = new Vector3(base.transform.localScale.x, 0f - Mathf.Abs(base.transform.localScale.y), base.transform.localScale.z);
            }
        }
        else
        {
            base.transform.localScale = new Vector3(base.transform.localScale.x, Mathf.Abs(base.transform.localScale.y), base.transform.localScale.z);
        }
        // Enemy id 14 ignores direction and moves diagonally at magnitude 10 in the quadrant
        // chosen by its tag. The sign of speed flips the quadrant, and a speed of zero normalizes
        // to a zero vector, so the projectile stops.
        if (this_launcher.id == 14 && this_launcher.launcherform == gameobjects.launcher_form.enemy)
        {
            switch (this_launcher.this_launcher_my_tag)
            {
                case gameobjects.launcher_my_tag.huayao_1:
                    // Example: speed 5 gives (-5,5), normalized to about (-0.707,0.707), then
                    // times 10 gives about (-7.07,7.07).
                    this_rig2d.velocity = new Vector2(0f - this_launcher.speed, this_launcher.speed).normalized * 10f;
                    break;
                case gameobjects.launcher_my_tag.huayao_2:
                    this_rig2d.velocity = new Vector2(this_launcher.speed, this_launcher.speed).normalized * 10f;
                    break;
                case gameobjects.launcher_my_tag.huayao_3:
                    this_rig2d.velocity = new Vector2(this_launcher.speed, 0f - this_launcher.speed).normalized * 10f;
                    break;
                case gameobjects.launcher_my_tag.huayao_4:
                    this_rig2d.velocity = new Vector2(0f - this_launcher.speed, 0f - this_launcher.speed).normalized * 10f;
                    break;
            }
        }
        else if (this_launcher.id == 16 && this_launcher.launcherform == gameobjects.launcher_form.enemy)
        {
            // Enemy id 16 always falls straight down at 20 units per second, whatever its
            // direction or speed.
            this_rig2d.velocity = new Vector2(0f, -1f).normalized * 20f;
        }
        else if (this_launcher.id == 3 && this_launcher.launcherform == gameobjects.launcher_form.player && this_launcher.launcher_way == gameobjects.launcher_ways.skill)
        {
            this_rig2d.velocity = this_launcher.direction.normalized * this_launcher.speed * 0.5f;
        }
        else if (this_launcher.id == 34 && this_launcher.launcherform == gameobjects.launcher_form.enemy)
        {
            // Enemy id 34 homes by moving its transform 0.1 units per physics step toward the
            // object named player, leaving the rigidbody velocity untouched.
            base.transform.position = Vector2.MoveTowards(base.transform.position, GameObject.Find("player").transform.position, 0.1f);
        }
        else if (this_launcher.id != 26 || this_launcher.launcherform != gameobjects.launcher_form.enemy)
        {
            // Actual speed is half the stored speed: direction (3,4) with speed 20 gives (0.6,0.8)
            // times 10, which is (6,8). A direction of zero, as set by launcher_stop, gives zero
            // velocity.
            this_rig2d.velocity = this_launcher.direction.normalized * this_launcher.speed * 0.5f;
        }
        huodou_skill();
        if (this_launcher.id == 24 && this_launcher.launcherform == gameobjects.launcher_form.enemy || this_launcher.id == 36 && this_launcher.launcherform == gameobjects.launcher_form.enemy && !this_launcher.is_derivative)
        {
            follow_target();
        }
        // A destroyed Unity object compares equal to null, so id 34 dies together with the object
        // that fired it.
        if (this_launcher.id == 34 && this_launcher.attacker == null)
        {
            Object.Destroy(base.gameObject);
        }
    }

    /// <summary>
    /// Enemy skill id 5 turns 1 degree per physics step and rebuilds its direction from the new z
    /// angle, so it sweeps a full circle every 360 steps.
    /// </summary>
    private void huodou_skill()
    {
        if (this_launcher.id == 5 && this_launcher.launcherform == gameobjects.launcher_form.enemy && this_launcher.launcher_way == gameobjects.launcher_ways.skill)
        {
            base.transform.Rotate(0f, 0f, 1f, Space.World);
            this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1f, 0f), base.transform.eulerAngles.z);
        }
    }

    /// <summary>
    /// Called through Invoke from Start. It only sets the animator flag; the actual removal comes
    /// from the Destroy scheduled in Start.
    /// </summary>
    private void langduhuayao_launcher_destory()
    {
        if ((this_launcher.id == 13 || this_launcher.id == 10) && this_launcher.launcherform == gameobjects.launcher_form.enemy)
        {
            GetComponent<Animator>().SetBool("destory", value: true);
        }
    }

    /// <summary>
    /// The sequence is: flip form for id 999, deal damage, then decide what happens to the
    /// projectile.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Id 999 takes the side opposite to whatever it touches, before damage is computed, so
        // pain sees the new form. Touching the player makes it an enemy shot, and touching an
        // enemy or bazi makes it a player shot.
        if (this_launcher.id == 999)
        {
            if (collision.gameObject.CompareTag("Player"))
            {
                this_launcher.launcherform = gameobjects.launcher_form.enemy;
            }
            else if (collision.gameObject.CompareTag("Enemy") || collision.gameObject.CompareTag("bazi"))
            {
                this_launcher.launcherform = gameobjects.launcher_form.player;
            }
        }
        if (this_launcher.can_attack)
        {
            pain_and_UI(collision);
        }
        // Could-tagged objects ignore every contact except could_end, and they never reach
        // destory_this.
        if (base.gameObject.CompareTag("could"))
        {
            if (collision.gameObject.CompareTag("could_end"))
            {
                Object.Destroy(base.gameObject);
            }
        }
        else if ((this_launcher.id == 13 || this_launcher.id == 10) && this_launcher.launcherform == gameobjects.launcher_form.enemy && collision.gameObject.CompareTag("Player"))
        {
            GetComponent<Animator>().SetBool("bomb", value: true);
            this_launcher.speed = 0f;
            this_launcher.can_attack = false;
            base.transform.rotation = Quaternion.identity;
            gameobjects.buff.add_buff(player_s.instance.this_player.buff_list, gameobjects.buff_type.poison, gameobjects.launcher_form.enemy);
        }
        else
        {
            destory_this(collision);
        }
    }

    /// <summary>
    /// pain returns a number for this contact. Extra-attack effects are applied whatever that
    /// number is, but the floating text is shown only for results above -1.
    /// </summary>
    private void pain_and_UI(Collider2D collision)
    {
        float num = this_launcher.pain(collision);
        gameobjects.launcherclass.extra_pain(collision.gameObject, this_launcher.this_extra_attack, this_launcher.launcherform);
        if (num > -1f)
        {
            pain_UI(collision.gameObject, num, this_launcher.element);
        }
    }

    /// <summary>
    /// A painnum of zero shows nothing. Negative values are drawn with a leading plus and positive
    /// ones with a minus, with the color chosen by element; any element not listed keeps the
    /// template's previous color.
    /// </summary>
    public static void pain_UI(GameObject position_object, float painnum, gameobjects.elements attack_type)
    {
        if (painnum == 0f)
        {
            return;
        }
        // The text and color are written onto the shared template before cloning, so the clone
        // inherits them and the template keeps the last values set.
        GameObject gameObject = datatransf_script.instance.pain_text;
        // Whole numbers print without decimals and others with one: 12 shows 12, and 12.345 shows
        // 12.3.
        if (painnum.ToString().IndexOf('.') < 0)
        {
            gameObject.GetComponent<Text>().text = painnum.ToString("F0");
        }
        else
        {
            gameObject.GetComponent<Text>().text = painnum.ToString("F1");
        }
        if (attack_type == gameobjects.elements.fire)
        {
            gameObject.GetComponent<Text>().color = Color.red;
        }
        else if (attack_type == gameobjects.elements.ice)
        {
            gameObject.GetComponent<Text>().color = new Color(133f / 255f, 157f / 255f, 194f / 255f);
        }
        else if (attack_type == gameobjects.elements.thunder)
        {
            gameObject.GetComponent<Text>().color = Color.yellow;
        }
        else if (attack_type == gameobjects.elements.wood)
        {
            gameObject.GetComponent<Text>().color = Color.green;
        }
        else if (attack_type == gameobjects.elements.water)
        {
            gameObject.GetComponent<Text>().color = Color.cyan;
        }
        else if (attack_type == gameobjects.elements.physical)
        {
            gameObject.GetComponent<Text>().color = Color.white;
        }
        else if (attack_type == gameobjects.elements.poison)
        {
            gameObject.GetComponent<Text>().color = new Color(218f / 255f, 112f / 255f, 214f / 255f);
        }
        // Placed at the target's world position under the object named Canvas. Sibling index 0
        // draws it behind the canvas's other children. pain_num receives the target's transform.
        GameObject shown_text = Object.Instantiate(gameObject, position_object.transform.position, Quaternion.identity, GameObject.Find("Canvas").transform);
        shown_text.transform.SetSiblingIndex(0);
        shown_text.GetComponent<pain_num>().target_transform = position_object.transform;
        // The formatted text is parsed back and its sign is dropped, so the sign comes only from
        // the prefix: painnum -7.5 formats as -7.5, parses to -7.5 and is shown as +7.5.
        float shown_value = float.Parse(shown_text.GetComponent<Text>().text);
        if (painnum < 0f)
        {
            shown_text.GetComponent<Text>().text = "+" + Mathf.Abs(shown_value);
        }
        else if (painnum > 0f)
        {
            shown_text.GetComponent<Text>().text = "-" + Mathf.Abs(shown_value);
        }
        Object.Destroy(shown_text, 0.5f);
    }

    /// <summary>
    /// Shows a fixed grey label at the target instead of a number and removes it after 0.6 seconds.
    /// Unlike pain_UI, it has no zero check.
    /// </summary>
    public static void pain_miss_UI(GameObject position_object)
    {
        GameObject gameObject = datatransf_script.instance.pain_text;
        gameObject.GetComponent<Text>().color = new Color(0.52156866f, 0.52156866f, 0.52156866f);
        GameObject shown_text = Object.Instantiate(gameObject, position_object.transform.position, Quaternion.identity, GameObject.Find("Canvas").transform);
        shown_text.transform.SetSiblingIndex(0);
        shown_text.GetComponent<pain_num>().target_transform = position_object.transform;
        shown_text.GetComponent<Text>().text = "闪避";
        Object.Destroy(shown_text, 0.6f);
    }

    /// <summary>
    /// After half a second, spawns six player skill shots at 60-degree steps from 0 to 300 degrees,
    /// then removes this projectile. Each shot's sprite is turned 5 degrees more than its travel
    /// direction. Attack is the current arm attack times the skill multiple times 0.8. Deskill 103
    /// takes priority over 108 for the element.
    /// </summary>
    private IEnumerator shenji_skill()
    {
        arm this_arm = arm.instance;
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < 6; i++)
        {
            GameObject gameObject = Object.Instantiate(skill.instance.shenji_attackgameobject, base.transform.position, Quaternion.identity);
            launcher component = gameObject.GetComponent<launcher>();
            gameObject.GetComponent<SpriteRenderer>().material = GetComponent<SpriteRenderer>().material;
            gameObject.transform.eulerAngles = new Vector3(0f, 0f, 65 + i * 60);
            component.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1f, 0f), i * 60);
            component.this_launcher.attacker = base.gameObject;
            component.this_launcher.attack = this_arm.this_armobject.attack * skill.instance.shenji_skill_attack_multiple;
            component.this_launcher.attack *= 0.8f;
            component.this_launcher.speed = 20f;
            component.this_launcher.id = 3;
            component.this_launcher.duringtime = 2f;
            component.this_launcher.launcherform = gameobjects.launcher_form.player;
            component.this_launcher.launcher_way = gameobjects.launcher_ways.skill;
            if (skill.instance.select_deskills.Contains(104))
            {
                component.this_launcher.palsy = true;
            }
            if (skill.instance.select_deskills.Contains(103))
            {
                component.this_launcher.element = gameobjects.elements.ice;
            }
            else if (skill.instance.select_deskills.Contains(108))
            {
                component.this_launcher.element = gameobjects.elements.fire;
            }
            else
            {
                component.this_launcher.element = gameobjects.elements.physical;
            }
        }
        Object.Destroy(base.gameObject, 0f);
    }

    /// <summary>
    /// Enemy id 34 is destroyed only by player weapons or player launchers; every other contact
    /// returns without further checks, including the no-collision tag list.
    /// </summary>
    private void destory_this(Collider2D collision)
    {
        if (this_launcher.id == 34 && this_launcher.launcherform == gameobjects.launcher_form.enemy)
        {
            // Before destroying itself, it lowers the launcher count on its attacker's enemy data,
            // which must be a zhaohunlinghua.
            if (collision.gameObject.CompareTag("arm_ob") || collision.gameObject.CompareTag("player_near_arm") || (collision.gameObject.CompareTag("launcher") && collision.gameObject.GetComponent<launcher>().this_launcher.launcherform == gameobjects.launcher_form.player))
            {
                ((gameobjects.zhaohunlinghua)this_launcher.attacker.GetComponent<enemy>().this_enemy).launcher_num--;
                Object.Destroy(base.gameObject);
            }
            else
            {
                return;
            }
        }
        // Tags in this shared list never destroy any projectile.
        foreach (string item in gameobjects.launcherclass.no_collision_tag_list)
        {
            if (collision.CompareTag(item))
            {
                return;
            }
        }
        // Projectiles that pass through walls, contacts whose name contains player_coll, and other
        // launchers fall through with no effect.
        if (!this_launcher.is_through_wall && !collision.name.Contains("player_coll") && collision.gameObject.tag != "launcher")
        {
            if (this_launcher.launcherform == gameobjects.launcher_form.enemy)
            {
                if (!collision.gameObject.CompareTag("Enemy") && !collision.CompareTag("tree"))
                {
                    // Enemy id 19 plays its destroy animation and is removed 5/12 of a second
                    // later; other enemy shots are removed immediately. Enemies and trees never
                    // stop enemy shots.
                    if (this_launcher.id == 19)
                    {
                        GetComponent<Animator>().SetBool("destory", value: true);
                        Object.Destroy(base.gameObject, 5f / 12f);
                    }
                    else
                    {
                        Object.Destroy(base.gameObject);
                    }
                }
            }
            else if (this_launcher.launcherform == gameobjects.launcher_form.player && !collision.gameObject.CompareTag("Player") && !collision.gameObject.CompareTag("summon") && !collision.CompareTag("tree"))
            {
                // The choice is based on the player's currently equipped arm from arm.instance,
                // not on anything stored in this launcher.
                if (arm.instance.this_armobject.arm_type == gameobjects.arm_types.bow)
                {
                    // Only movable enemies that are not enemy id 16 and not bosses are pushed
                    // back.
                    if (collision.CompareTag("Enemy") && collision.gameObject.GetComponentInParent<enemy>().this_enemy.can_move_in_game && collision.gameObject.GetComponentInParent<enemy>().this_enemy.id != 16 && collision.gameObject.GetComponentInParent<enemy>().this_enemy.enemy_type != gameobjects.enemy_types.boss)
                    {
                        collision.gameObject.GetComponentInParent<enemy>().repel(gameobjects.arm_types.bow);
                    }
                    // Bow shots stick instead of vanishing. The collider is turned off so they
                    // stop triggering, and velocity is zeroed for the current step.
                    StartCoroutine(bow_attack_animation(collision.gameObject));
                    base.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                }
                else
                {
                    if (collision.CompareTag("Enemy") && collision.gameObject.GetComponentInParent<enemy>().this_enemy.can_move_in_game && collision.gameObject.GetComponentInParent<enemy>().this_enemy.id != 16 && collision.gameObject.GetComponentInParent<enemy>().this_enemy.enemy_type != gameobjects.enemy_types.boss)
                    {
                        collision.gameObject.GetComponentInParent<enemy>().repel(arm.instance.this_armobject.arm_type);
                    }
                    Object.Destroy(base.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Parenting makes the arrow follow the hit target, and zero speed keeps FixedUpdate's default
    /// branch from moving it. It expects two children: child 0 is shown for 0.7 seconds, then the
    /// sprite is cleared and child 1 is shown for 0.5 seconds. The Destroy from Start can still end
    /// this early.
    /// </summary>
    private IEnumerator bow_attack_animation(GameObject target)
    {
        base.transform.parent = target.transform;
        this_launcher.speed = 0f;
        base.transform.GetChild(0).gameObject.SetActive(value: true);
        yield return new WaitForSeconds(0.7f);
        base.transform.GetChild(0).gameObject.SetActive(value: false);
        GetComponent<SpriteRenderer>().sprite = null;
        base.transform.GetChild(1).gameObject.SetActive(value: true);
        yield return new WaitForSeconds(0.5f);
        base.transform.GetChild(1).gameObject.SetActive(value: false);
        Object.Destroy(base.gameObject);
    }

    /// <summary>
    /// Public setter for the animator's bomb_after flag; nothing in this class calls it.
    /// </summary>
    public void langduhuayao_bomb_after()
    {
        GetComponent<Animator>().SetBool("bomb_after", value: true);
    }

    /// <summary>
    /// After 0.48 seconds, spawns six wood shots at 30, 90, 150, 210, 270 and 330 degrees. They
    /// travel at an effective 10 units per second for half a second. The prefab comes from the
    /// first object tagged Enemy, so one must exist.
    /// </summary>
    private IEnumerator lvyaowa_launcher_break(GameObject attacker)
    {
        yield return new WaitForSeconds(0.48f);
        for (int i = 0; i < 6; i++)
        {
            GameObject gameObject = Object.Instantiate(GameObject.FindGameObjectWithTag("Enemy").GetComponentInParent<enemy>().ordinary_launcher_yellow[0], base.transform.position, Quaternion.identity);
            launcher component = gameObject.GetComponent<launcher>();
            gameObject.GetComponent<SpriteRenderer>().material = GetComponent<SpriteRenderer>().material;
            gameObject.transform.eulerAngles = new Vector3(0f, 0f, 30 + i * 60);
            component.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1f, 0f), 30 + i * 60);
            component.this_launcher.attacker = attacker;
            component.this_launcher.attack = 8f;
            component.this_launcher.speed = 20f;
            component.this_launcher.id = 19;
            component.this_launcher.duringtime = 0.5f;
            component.this_launcher.launcherform = gameobjects.launcher_form.enemy;
            component.this_launcher.launcher_way = gameobjects.launcher_ways.ordinary;
            // Marking the clones derivative keeps their own Start from running this split again.
            component.this_launcher.is_derivative = true;
            component.this_launcher.this_extra_attack = null;
            component.this_launcher.element = gameobjects.elements.wood;
        }
    }

    /// <summary>
    /// Fires ten waves 0.48 seconds apart, so the last wave comes 4.8 seconds after Start if the
    /// projectile still exists; destroying the object stops the coroutine.
    /// </summary>
    private IEnumerator wannianshuyao_launcher_break(GameObject attacker)
    {
        int i = 0;
        while (i < 10)
        {
            yield return new WaitForSeconds(0.48f);
            int j = 0;
            while (j < 6)
            {
                GameObject gameObject = Object.Instantiate(GameObject.FindGameObjectWithTag("Enemy").GetComponentInParent<enemy>().ordinary_launcher_yellow[0], base.transform.position, Quaternion.identity);
                launcher component = gameObject.GetComponent<launcher>();
                gameObject.GetComponent<SpriteRenderer>().material = GetComponent<SpriteRenderer>().material;
                // Each wave fans six shots from straight up in 15-degree steps covering 0 to 75
                // degrees. The sign of the steps flips depending on which side of x = 0 the
                // launcher is on. These clones keep the prefab's rotation.
                if (base.transform.position.x < 0f)
                {
                    component.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(0f, 1f), j * -15);
                }
                else
                {
                    component.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(0f, 1f), j * 15);
                }
                component.this_launcher.attacker = attacker;
                component.this_launcher.attack = 5f;
                component.this_launcher.speed = 10f;
                component.this_launcher.id = 41;
                component.this_launcher.duringtime = 3.5f;
                component.this_launcher.launcherform = gameobjects.launcher_form.enemy;
                component.this_launcher.launcher_way = gameobjects.launcher_ways.ordinary;
                component.this_launcher.is_derivative = true;
                component.this_launcher.this_extra_attack = null;
                component.this_launcher.element = gameobjects.elements.wood;
                j++;
            }
            i++;
        }
    }

    /// <summary>
    /// Fires only if the projectile survives 4.9 seconds. It then releases three physical shots at
    /// its current angle and at 60 degrees on either side.
    /// </summary>
    private IEnumerator shapipa_launcher_break(GameObject attacker)
    {
        yield return new WaitForSeconds(4.9f);
        for (int i = 0; i < 3; i++)
        {
            GameObject gameObject = Object.Instantiate(GameObject.FindGameObjectWithTag("Enemy").GetComponentInParent<enemy>().ordinary_launcher_yellow[1], base.transform.position, Quaternion.identity);
            launcher component = gameObject.GetComponent<launcher>();
            gameObject.GetComponent<SpriteRenderer>().material = GetComponent<SpriteRenderer>().material;
            switch (i)
            {
                case 0:
                    gameObject.transform.eulerAngles = new Vector3(0f, 0f, base.transform.eulerAngles.z);
                    component.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1f, 0f), base.transform.eulerAngles.z);
                    break;
                case 1:
                    gameObject.transform.eulerAngles = new Vector3(0f, 0f, base.transform.eulerAngles.z + 60f);
                    component.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1f, 0f), base.transform.eulerAngles.z + 60f);
                    break;
                case 2:
                    gameObject.transform.eulerAngles = new Vector3(0f, 0f, 30f + base.transform.eulerAngles.z - 60f);
                    component.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1f, 0f), base.transform.eulerAngles.z - 60f);
                    break;
            }
            component.this_launcher.attacker = attacker;
            component.this_launcher.attack = 8f;
            component.this_launcher.speed = 20f;
            component.this_launcher.id = 36;
            component.this_launcher.duringtime = 0.5f;
            component.this_launcher.launcherform = gameobjects.launcher_form.enemy;
            component.this_launcher.launcher_way = gameobjects.launcher_ways.ordinary;
            component.this_launcher.is_derivative = true;
            component.this_launcher.this_extra_attack = null;
            component.this_launcher.element = gameobjects.elements.physical;
        }
    }

    /// <summary>
    /// Four shots at 90-degree steps from a random start: a start of 20 gives 20, 110, 200 and 290
    /// degrees.
    /// </summary>
    private IEnumerator zhizhushouling_launcher_break(GameObject attacker)
    {
        yield return new WaitForSeconds(2.5f);
        float angle = Random.Range(0f, 90f);
        for (int i = 0; i < 4; i++)
        {
            GameObject gameObject = Object.Instantiate(GameObject.FindGameObjectWithTag("Enemy").GetComponentInParent<enemy>().ordinary_launcher_red[1], base.transform.position, Quaternion.identity);
            launcher component = gameObject.GetComponent<launcher>();
            gameObject.GetComponent<SpriteRenderer>().material = GetComponent<SpriteRenderer>().material;
            gameObject.transform.eulerAngles = new Vector3(0f, 0f, angle);
            component.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1f, 0f), angle);
            component.this_launcher.attacker = attacker;
            component.this_launcher.attack = 15f;
            component.this_launcher.speed = 20f;
            component.this_launcher.id = 9;
            component.this_launcher.duringtime = 2f;
            component.this_launcher.launcherform = gameobjects.launcher_form.enemy;
            component.this_launcher.launcher_way = gameobjects.launcher_ways.ordinary;
            component.this_launcher.is_derivative = true;
            component.this_launcher.this_extra_attack = null;
            component.this_launcher.element = gameobjects.elements.physical;
            angle += 90f;
        }
    }

    /// <summary>
    /// Zeroing direction makes FixedUpdate's default branch set zero velocity from then on, while
    /// the projectile stays alive.
    /// </summary>
    private IEnumerator launcher_stop(float time)
    {
        yield return new WaitForSeconds(time);
        this_launcher.direction = new Vector2(0f, 0f);
    }

    /// <summary>
    /// Vector2.Angle returns only 0 to 180 degrees, so the sign is restored by hand when the player
    /// is below. A player straight below gives 90, which becomes -90. This requires an object named
    /// player.
    /// </summary>
    private void follow_target()
    {
        Vector2 player_position = GameObject.Find("player").transform.position;
        float z = Vector2.Angle(new Vector2(player_position.x - base.transform.position.x, player_position.y - base.transform.position.y), Vector2.right);
        if (player_position.y < base.transform.position.y)
        {
            z = 0f - z;
        }
        base.transform.eulerAngles = new Vector3(0f, 0f, z);
        this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1f, 0f), base.transform.eulerAngles.z);
    }

    /// <summary>
    /// Runs every physics step, so a player id 8 attack compounds: 10 becomes 11.5, then 13.225,
    /// and keeps growing for as long as the projectile lives.
    /// </summary>
    private void feileizhen_launcher()
    {
        if (this_launcher.launcherform == gameobjects.launcher_form.player && this_launcher.id == 8)
        {
            this_launcher.attack *= 1.15f;
        }
    }

    /// <summary>
    /// After 0.34 seconds, spawns the thunder effect at the projectile's position at that moment
    /// and removes it 5/12 of a second later.
    /// </summary>
    private IEnumerator renoushu_thunder_ie()
    {
        yield return new WaitForSeconds(0.34f);
        Object.Destroy(Object.Instantiate(renoushu_thunder, base.transform.position, Quaternion.identity), 5f / 12f);
    }
}
