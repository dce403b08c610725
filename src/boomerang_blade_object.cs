/*
 * Drives one thrown boomerang blade through its outward flight, its return and its catch, and
 * applies the damage and effects of each enemy it touches. Each FixedUpdate moves the blade along
 * fly_direction, or for arm ids 62–64 homes it on an enemy, until the outward time passes half the
 * duration or a collision sets the return flag. It then steers the blade back to the player and,
 * on catching it, re-parents it to the arm and resets the per-throw state. Outside code starts a
 * throw by setting boomerang_blade_is_fly. The blade reads shared arm, player_s and skill
 * singletons, and derived copies destroy themselves on return.
 */
using System;
using UnityEngine;

public class boomerang_blade_object : MonoBehaviour
{
    /// <summary>
    /// Cached from the singletons in Start; Unity runs Start before the first FixedUpdate, so
    /// movement never reads these unset.
    /// </summary>
    private arm arm_script;
    private player_s play_s_script;
    [Header("旋刃武器参数")]
    public bool boomerang_blade_is_fly;
    /// <summary>
    /// Grows by 0.02 per tick during the outward phase only and is compared against half of the
    /// total duration.
    /// </summary>
    private float boomerang_blade_fly_time;
    /// <summary>
    /// Set by elapsed time or by a collision during the outward phase, and cleared on catch.
    /// </summary>
    private bool boomerang_blade_back;
    /// <summary>
    /// Derived copies are destroyed on reaching the player instead of being re-attached, and they
    /// never spawn further copies.
    /// </summary>
    public bool is_derivative;
    private int phantom_num;
    /// <summary>
    /// Advanced only in creat_phantom, so it stays 0 when is_use_phantom is false.
    /// </summary>
    private float all_fly_time;
    public float attack;
    /// <summary>
    /// Example: duringtime 3 with a duringtime_default bonus of 1 turns the blade back once the
    /// outward time exceeds 2, which is about 101 ticks.
    /// </summary>
    public float duringtime;
    private int attack_enemy_num;
    private bool is_near_attack;
    /// <summary>
    /// Number of enemies the blade passes before a hit turns it back.
    /// </summary>
    public int through_enemy;

    public Vector2 fly_direction = new Vector2(0, 0); //是回旋武器的飞行方向
    /// <summary>
    /// Homing target for arm ids 62–64; it is kept until Unity reports it destroyed.
    /// </summary>
    private GameObject enemy_target;

    public bool is_use_phantom = true;

    private int boomerang_blade_about_arm_right4_times;

    // Start is called before the first frame update
    void Start()
    {
        arm_script = arm.instance;
        play_s_script = player_s.instance;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        boomerang_blade_fly(); //武器飞行
    }

    private void boomerang_blade_fly()
    {
        transform.localScale = new Vector3(1 + arm_script.this_zengyi.model_add, 1 + arm_script.this_zengyi.model_add, 1);
        // Distance per tick is ballspeed × (1 + bonus) × 0.02; for example, ballspeed 10 with a
        // bonus of 0.5 gives 0.3 units.
        float move_speed = (arm_script.this_armobject.ballspeed + arm_script.this_zengyi.ballspeed * arm_script.this_armobject.ballspeed) * 0.02f;
        if (boomerang_blade_back)
        {
            transform.Rotate(0, 0, 20);
            boomerang_blade_about_arm_right4();
            if (skill.instance.select_deskills.Contains(67))
            {
                // With 67 selected, the return step is 0.8 × 1.5 = 1.2 times move_speed instead of
                // 0.8 times. The target point sits 0.5 below the player.
                transform.position = Vector2.MoveTowards(transform.position, new Vector3(play_s_script.transform.position.x, play_s_script.transform.position.y - 0.5f, play_s_script.transform.position.z), move_speed * 0.8f * 1.5f);
            }
            else
            {
                transform.position = Vector2.MoveTowards(transform.position, new Vector3(play_s_script.transform.position.x, play_s_script.transform.position.y - 0.5f, play_s_script.transform.position.z), move_speed * 0.8f);
            }
            // The blade homes to a point 0.5 below the player, so the distance to the player
            // settles near 0.5. That is inside the 0.55 radius, so the catch always triggers.
            if (Vector2.Distance(play_s_script.transform.position, transform.position) < 0.55f)
            {
                if (is_derivative)
                {
                    Destroy(gameObject);
                    return;
                }
                // all_fly_time grows only while phantoms are enabled, so without them this check
                // is always true.
                if (all_fly_time < 2)
                {
                    if (arm_script.this_armobject.id == 56)
                    {
                        gameobjects.buff.add_buff(player_s.instance.this_player.buff_list, gameobjects.buff_type.burn, gameobjects.launcher_form.player);
                    }
                }

                // Re-parenting comes first, so the zeroed localPosition puts the blade on the
                // arm's origin.
                transform.parent = arm_script.transform;
                transform.localPosition = new Vector3(0, 0, 0);
                attack_enemy_num = 0;
                transform.localScale = new Vector3(1, 1, 1);
                transform.rotation = Quaternion.identity;
                boomerang_blade_about_arm_right4_times = 0;
                boomerang_blade_is_fly = false;
                is_near_attack = false;
                all_fly_time = 0;
                boomerang_blade_back = false;
                boomerang_blade_fly_time = 0;
                // Clears the one-hit mark on every enemy in the scene so the next throw can hit
                // them again.
                foreach (enemy hit_enemy in FindObjectsOfType<enemy>())
                {
                    hit_enemy.deboomerang_blade_attack = false;
                }
            }
        }
        else
        {
            if (boomerang_blade_is_fly) //回旋武器飞行
            {


                float x = fly_direction.x;
                float y = fly_direction.y;
                Debug.Log(x.ToString() + "  " + y.ToString());
                boomerang_blade_about_arm_right4();
                if ((arm_script.this_armobject.id == 62 || arm_script.this_armobject.id == 63 || arm_script.this_armobject.id == 64))
                {
                    // Takes the first object tagged Enemy only when no target is held.
                    if (GameObject.FindGameObjectWithTag("Enemy") && enemy_target == null)
                    {
                        enemy_target = GameObject.FindGameObjectWithTag("Enemy");
                    }
                    if (enemy_target == null)
                    {
                        // Dividing by |x| + |y| scales the step to move_speed in the L1 sense, so
                        // diagonal flight is slower. For example, (1,1) moves 0.5 × move_speed on
                        // each axis, about 0.71 × move_speed in all. Having no target also caps
                        // duringtime at 1.5, which shortens the outward phase.
                        transform.Translate(x / (Mathf.Abs(x) + Mathf.Abs(y)) * move_speed, y / (Mathf.Abs(x) + Mathf.Abs(y)) * move_speed, 0, Space.World);
                        duringtime = 1.5f;
                    }
                    else
                    {
                        transform.position = Vector2.MoveTowards(transform.position, enemy_target.transform.position, move_speed * 0.8f);
                    }

                }
                else
                {
                    transform.Translate(x / (Mathf.Abs(x) + Mathf.Abs(y)) * move_speed, y / (Mathf.Abs(x) + Mathf.Abs(y)) * move_speed, 0, Space.World);
                }


                transform.Rotate(0, 0, 20);
                // A fixed 0.02 per tick, not Time.fixedDeltaTime.
                boomerang_blade_fly_time += 0.02f;
            }
            if (boomerang_blade_fly_time > (duringtime + arm_script.this_zengyi.duringtime_default) / 2f)
            {
                boomerang_blade_back = true;
            }
        }
        // True during the first ~10 ticks of a phantom-enabled throw, where all_fly_time lies in
        // (0, 0.2); hits in that window are weakened and leave the enemy unmarked.
        if (all_fly_time != 0 && all_fly_time < 0.2f)
        {
            is_near_attack = true;
        }
        else
        {
            is_near_attack = false;
        }

        // Runs in both the outward and return phases, because boomerang_blade_is_fly stays true
        // until the catch.
        if (boomerang_blade_is_fly && is_use_phantom)
        {
            creat_phantom();
        }
    }

    private void creat_phantom()
    {
        all_fly_time += 0.02f;
        phantom_num++;
        // The int is promoted to float, and the remainder by 3.5 is 0 only at multiples of 7, so a
        // phantom spawns every 7th tick.
        if (phantom_num % 3.5f == 0)
        {
            object_pool.use_phantom_object(GetComponent<SpriteRenderer>().sprite, transform.position, 0.25f, 1, transform.eulerAngles.z, 4);
        }
    }

    /// <summary>
    /// Called each tick in both phases. When 69 is selected, it fires a three-bullet burst on a
    /// tick interval, and the counter resets on catch.
    /// </summary>
    private void boomerang_blade_about_arm_right4()
    {
        if (skill.instance.select_deskills.Contains(69))
        {
            boomerang_blade_about_arm_right4_times++;
            // The interval in ticks shrinks with attack speed: a 0.2 bonus gives 25 - 5 = 20. A
            // bonus near 1 or more would give 0 or less, so the interval stays at least 1 tick.
            int attack_time = Mathf.Max(1, 25 - (int)(25 * (arm_script.this_zengyi.attackspeed)));
            if (boomerang_blade_about_arm_right4_times % attack_time == 0)
            {
                float all_angle = transform.eulerAngles.z;
                // Three bullets spaced 120° apart, starting from the blade's current spin angle.
                // Each carries one third of the boosted attack; for example, attack 30 with a 0.5
                // bonus gives 45 / 3 = 15 per bullet.
                for (int i = 0; i < 3; ++i)
                {
                    GameObject bullet_obj = Instantiate(arm_script.this_armobject.launcher_gameobject, transform.position, Quaternion.identity);
                    launcher bullet = bullet_obj.GetComponent<launcher>();
                    if (i == 0)
                    {
                        bullet_obj.transform.eulerAngles = new Vector3(0, 0, all_angle);
                        bullet.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1, 0), all_angle);
                    }
                    if (i == 1)
                    {
                        bullet_obj.transform.eulerAngles = new Vector3(0, 0, all_angle - 120);
                        bullet.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1, 0), all_angle - 120);
                    }
                    if (i == 2)
                    {
                        bullet_obj.transform.eulerAngles = new Vector3(0, 0, all_angle + 120);
                        bullet.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1, 0), all_angle + 120);
                    }
                    bullet.this_launcher.attacker = play_s_script.gameObject;
                    bullet.this_launcher.attack = (arm_script.this_armobject.attack + arm_script.this_zengyi.attack * arm_script.this_armobject.attack) / 3;
                    bullet.this_launcher.speed = arm_script.this_armobject.ballspeed + arm_script.this_zengyi.ballspeed * arm_script.this_armobject.ballspeed;
                    bullet.this_launcher.id = arm_script.this_armobject.id;
                    bullet.this_launcher.duringtime = arm_script.this_armobject.duringtime;
                    bullet.this_launcher.launcherform = gameobjects.launcher_form.player;
                    // Bullets take the player's sprite material.
                    bullet_obj.GetComponent<SpriteRenderer>().material = player_s.instance.this_player.creature_gameobject.GetComponent<SpriteRenderer>().material;
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Own-side and door colliders are ignored outright, with no return and no damage.
        if (collision.CompareTag("arm_ob") || collision.CompareTag("Player") || collision.name.Contains("player_coll") || collision.CompareTag("pass_door") || collision.CompareTag("iron_door"))
        { return; }

        foreach (string name in gameobjects.launcherclass.no_collision_tag_list)
        {
            if (collision.CompareTag(name))
            {
                return;
            }
        }

        // A launcher collider is destroyed only with 47 selected and boomerang_blade_is_skill set;
        // otherwise it is ignored and the rest is skipped.
        if (collision.CompareTag("launcher"))
        {
            if (skill.instance.select_deskills.Contains(47) && arm.instance.boomerang_blade_is_skill)
            {
                Destroy(collision.gameObject);
            }
            else
            {
                return;
            }
        }

        // Only outward contacts can turn the blade back. With 45 selected and
        // boomerang_blade_is_skill set, it passes everything. A non-enemy collider turns it back
        // at once. With through_enemy 2, the first two enemies count it down to 0 and the third
        // turns it back; ids 62–64 zero it, so their first enemy turns it back.
        if (boomerang_blade_is_fly && !boomerang_blade_back)
        {
            if (!(skill.instance.select_deskills.Contains(45) && arm.instance.boomerang_blade_is_skill))
            {
                if (collision.CompareTag("Enemy"))
                {
                    if (arm_script.this_armobject.id == 62 || arm_script.this_armobject.id == 63 || arm_script.this_armobject.id == 64)
                    {
                        through_enemy = 0;
                    }
                    if (through_enemy > 0)
                    {
                        through_enemy--;
                    }
                    else
                    {
                        boomerang_blade_back = true;
                    }
                }
                else
                {
                    boomerang_blade_back = true;
                }

            }
        }

        // Damage applies in both phases while the blade is flying.
        if (collision.CompareTag("Enemy") && boomerang_blade_is_fly)
        {

            arm_object r_armclass = arm_script.this_armobject;
            gameobjects.enemyclass r_enemyclass = collision.GetComponentInParent<enemy>().this_enemy;
            // deboomerang_blade_attack is set below after a non-near hit and cleared when the blade
            // is caught, so each enemy takes at most one such hit a throw from this path.
            if (r_enemyclass.invincible || collision.GetComponentInParent<enemy>().deboomerang_blade_attack)
            { return; }
            // Each hit works on its own copy of the throw's attack, so the bonuses, near-hit cuts,
            // crits and shields of one hit don't carry over into the next.
            float hit_attack = attack;

            if (skill.instance.select_deskills.Contains(70))
            {
                // Tens of kill_power, floored and capped at 10; for example, kill_power 37 gives 3
                // and ×1.24, and the most is ×1.8.
                int boli_num = (play_s_script.kill_power - play_s_script.kill_power % 10) / 10;
                if (boli_num > 10)
                { boli_num = 10; }
                hit_attack *= 1 + 0.08f * boli_num;
            }
            // A near hit is cut to 0.6 (with 66) or 0.5 and doesn't mark the enemy, so that enemy
            // can still take a full hit later in the throw.
            if (is_near_attack)
            {
                if (skill.instance.select_deskills.Contains(66))
                {
                    hit_attack *= 0.6f;
                }
                else
                {
                    hit_attack *= 0.5f;
                }

            }
            else
            {
                collision.GetComponentInParent<enemy>().deboomerang_blade_attack = true;
            }
            // Crits roll only for physical-element arms and only when crit_probability is
            // non-zero.
            if (arm_script.crit_probability != 0 && r_armclass.element == gameobjects.elements.physical && UnityEngine.Random.Range(0f, 1f) < arm_script.crit_probability)
            {
                hit_attack *= arm_script.crit;
            }

            //护盾判断
            hit_attack = gameobjects.shield.shield_removeattack(r_enemyclass.shield_list, hit_attack, r_armclass.element, gameobjects.launcher_form.player); //护盾判断，返回护盾抵消后的伤害.
            r_enemyclass.hp -= hit_attack;
            if (r_enemyclass.hp <= 0)
            {

                if (skill.instance.select_deskills.Contains(48) && arm.instance.boomerang_blade_is_skill)
                {
                    play_s_script.kill_power++;
                }
                if (skill.instance.select_deskills.Contains(46) && arm.instance.boomerang_blade_is_skill)
                {
                    // Moves skill_time toward this_skill.time by up to 25. With time 300 and
                    // skill_time 260, the gap is 40, so skill_time becomes 285. A gap of exactly
                    // 25 gives 299, and a smaller gap changes nothing.
                    int minus_time = skill.instance.this_skill.time - skill.instance.skill_time;
                    if (minus_time > 25)
                    {
                        skill.instance.skill_time += 25;
                    }
                    else if (minus_time == 25)
                    {
                        skill.instance.skill_time = skill.instance.this_skill.time - 1;
                    }
                }
                if (skill.instance.select_deskills.Contains(44) && arm.instance.boomerang_blade_is_skill)
                {
                    // Eight bullets every 45° from the dead enemy's position, each with one third
                    // of the boosted attack.
                    for (int i = 0; i < 8; i++)
                    {
                        GameObject bullet_obj = Instantiate(arm_script.this_armobject.launcher_gameobject, collision.transform.position, Quaternion.identity);
                        launcher bullet = bullet_obj.GetComponent<launcher>();
                        bullet_obj.transform.eulerAngles = new Vector3(0, 0, 45 * i);
                        bullet.this_launcher.direction = gameobjects.my_create_function.vector_rotate(new Vector2(1, 0), 45 * i);
                        bullet.this_launcher.attacker = play_s_script.gameObject;
                        bullet.this_launcher.attack = (arm_script.this_armobject.attack + arm_script.this_zengyi.attack * arm_script.this_armobject.attack) / 3;
                        bullet.this_launcher.speed = arm_script.this_armobject.ballspeed + arm_script.this_zengyi.ballspeed * arm_script.this_armobject.ballspeed;
                        bullet.this_launcher.id = arm_script.this_armobject.id;
                        bullet.this_launcher.duringtime = arm_script.this_armobject.duringtime;
                        bullet.this_launcher.launcherform = gameobjects.launcher_form.player;
                        bullet_obj.GetComponent<SpriteRenderer>().material = player_s.instance.this_player.creature_gameobject.GetComponent<SpriteRenderer>().material;
                    }
                }

            }
            // Counts every enemy hit this throw, near hits included, and is reset on catch.
            attack_enemy_num++;
            if (r_armclass.id == 57)
            {
                // The bomb spawns only on the throw's first hit, only if that hit isn't near, and
                // is destroyed after 0.45 s.
                if (attack_enemy_num == 1 && !is_near_attack)
                {
                    GameObject bomb = Instantiate(arm_script.baoyan_attack_bomb_perfab, collision.transform.position, Quaternion.identity);
                    bomb.GetComponent<water>().this_special_map_tag = gameobjects.special_map_tag.baoyan_attack_bomb;
                    Destroy(bomb, 0.45f);
                }
            }

            // The per-enemy flag means the six shield changes apply at most once to each enemy;
            // nothing here clears it.
            if (r_armclass.id == 54 && collision.GetComponentInParent<enemy>().is_jiancimeigui_addattack == false)
            {
                collision.GetComponentInParent<enemy>().is_jiancimeigui_addattack = true;
                gameobjects.shield.change_shield(collision.GetComponentInParent<enemy>().this_enemy.shield_list, 0.3f, gameobjects.elements.fire);
                gameobjects.shield.change_shield(collision.GetComponentInParent<enemy>().this_enemy.shield_list, 0.3f, gameobjects.elements.water);
                gameobjects.shield.change_shield(collision.GetComponentInParent<enemy>().this_enemy.shield_list, 0.3f, gameobjects.elements.ice);
                gameobjects.shield.change_shield(collision.GetComponentInParent<enemy>().this_enemy.shield_list, 0.3f, gameobjects.elements.physical);
                gameobjects.shield.change_shield(collision.GetComponentInParent<enemy>().this_enemy.shield_list, 0.3f, gameobjects.elements.thunder);
                gameobjects.shield.change_shield(collision.GetComponentInParent<enemy>().this_enemy.shield_list, 0.3f, gameobjects.elements.wood);
            }

            // Only original blades spawn copies, which keeps copies from spawning copies.
            if (!is_derivative)
            {
                if (r_armclass.id == 52 || r_armclass.id == 53)
                {
                    for (int i = 0; i < 2; ++i)
                    {
                        // Spawned as a child so the (0, 1.6, 0) local offset follows the blade's
                        // rotation and scale, then detached so it flies on its own.
                        GameObject bullet_obj = Instantiate(arm_script.this_armobject.arm_gameobject, transform.position, Quaternion.identity, transform);
                        bullet_obj.GetComponent<boomerang_blade_object>().boomerang_blade_is_fly = true;
                        if (i == 1)
                        {
                            // The two copies mirror the arm direction, one across each axis: (-x,
                            // y) and (x, -y).
                            bullet_obj.GetComponent<boomerang_blade_object>().fly_direction = new Vector2(-arm_script.direct_x, arm_script.direct_y);
                        }
                        else
                        {
                            bullet_obj.GetComponent<boomerang_blade_object>().fly_direction = new Vector2(arm_script.direct_x, -arm_script.direct_y);
                        }
                        bullet_obj.GetComponent<boomerang_blade_object>().is_derivative = true;
                        // With phantoms off, a copy's all_fly_time stays 0, so its hits are never
                        // near hits. A duringtime of 10 sends it out for at least 5 s.
                        bullet_obj.GetComponent<boomerang_blade_object>().is_use_phantom = false;
                        if (r_armclass.id == 52)
                        {
                            bullet_obj.GetComponent<boomerang_blade_object>().attack = 5;
                        }
                        else
                        {
                            bullet_obj.GetComponent<boomerang_blade_object>().attack = 10;
                        }                       
                        bullet_obj.GetComponent<boomerang_blade_object>().duringtime = 10;
                        bullet_obj.transform.localPosition = new Vector3(0, 1.6f, 0);
                        bullet_obj.transform.parent = null;
                    }
                }
            }


            // Damage reflected to the player when the enemy has a positive attack_to_attacker.
            if (r_enemyclass.attack_to_attacker > 0)
            {
                gameobjects.launcherclass.all_pain(play_s_script.gameObject, r_enemyclass.attack_to_attacker, r_enemyclass.element);
            }

            // Heals hit_attack × get_blood after crits and shields. The UI shows the negated
            // amount on the player as a wood-element number.
            if (hit_attack * (arm.instance.this_zengyi.get_blood) > 0)
            {
                player_s.instance.this_player.hp += hit_attack * (arm.instance.this_zengyi.get_blood);
                launcher.pain_UI(GameObject.Find("player"), -hit_attack * (arm.instance.this_zengyi.get_blood), gameobjects.elements.wood);
            }

            // Adds one poison buff per point; a total of zero or less adds none, since the loop
            // doesn't run.
            int poison = r_armclass.poison + arm_script.this_zengyi.poison;
            if (poison != 0)
            {
                for (int i = 0; i < poison; ++i)
                {
                    gameobjects.buff.add_buff(r_enemyclass.buff_list, gameobjects.buff_type.poison, gameobjects.launcher_form.player);
                }
            }
            if (r_armclass.burn)
            {
                gameobjects.buff.add_buff(r_enemyclass.buff_list, gameobjects.buff_type.burn, gameobjects.launcher_form.player);
            }
            if (r_armclass.palsy)
            {
                gameobjects.buff.add_buff(r_enemyclass.buff_list, gameobjects.buff_type.palsy, gameobjects.launcher_form.player);
            }
            if (r_armclass.unstrong)
            {
                gameobjects.buff.add_buff(r_enemyclass.buff_list, gameobjects.buff_type.unstrong, gameobjects.launcher_form.player);
            }
            if (r_armclass.slow)
            {
                gameobjects.buff.add_buff(r_enemyclass.buff_list, gameobjects.buff_type.slow, gameobjects.launcher_form.player);
            }
            if (r_armclass.shackles)
            {
                gameobjects.buff.add_buff(r_enemyclass.buff_list, gameobjects.buff_type.shackles, gameobjects.launcher_form.player);
            }
            if (r_armclass.parasitic)
            {
                gameobjects.buff.add_buff(r_enemyclass.buff_list, gameobjects.buff_type.parasitic, gameobjects.launcher_form.player);
            }
            // Bleed applies if either the arm or the bonus grants it.
            bool bleed_buff = r_armclass.bleed;
            if (arm_script.this_zengyi.bleed)
            {
                bleed_buff = true;
            }
            if (bleed_buff)
            {
                gameobjects.buff.add_buff(r_enemyclass.buff_list, gameobjects.buff_type.bleed, gameobjects.launcher_form.player);
            }
            
            gameobjects.my_create_function.element_buff_detection(collision.gameObject, hit_attack, r_armclass.element, 0.2f);
            launcher.pain_UI(r_enemyclass.creature_gameobject, hit_attack, r_armclass.element);
            gameobjects.launcherclass.extra_pain(r_enemyclass.creature_gameobject, play_s_script.this_extra_attack, gameobjects.launcher_form.player);

            // Knockback skips enemies that can't move, enemy id 16 and bosses.
            if (r_enemyclass.can_move_in_game && r_enemyclass.id != 16 && r_enemyclass.enemy_type != gameobjects.enemy_types.boss)
            {
                collision.GetComponentInParent<enemy>().repel(gameobjects.arm_types.boomerang_blade);
            }
            if (!r_enemyclass.is_blink_bool)
            {
                r_enemyclass.is_blink_bool = true;
            }
        }
    }
}
