/*
 * Runs short-lived skill objects whose behavior is chosen by id, which the spawner sets right
 * after Instantiate so that Start sees it. Start launches a coroutine that either schedules
 * destruction or, for id 15, runs a staged wait, attack and rise that ends by spawning a thorn
 * object with id 14 below the player. Id 14 configures a child launcher and shackles the player on
 * contact. Id 4 is an axe that flies along its local right each physics step. When it hits an
 * enemy part, it builds damage from the selected deskills and applies it after shields. If the hit
 * kills, it grants kill bonuses and may launch another axe toward the nearest other enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class skill_object : MonoBehaviour
{
    /// <summary>
    /// Selects the behavior branch throughout this class; ids other than 2, 4, 14 and 15 get no
    /// timed destruction and no movement here.
    /// </summary>
    [HideInInspector]public int id;
    [Header("荆棘使者技能")]
    [HideInInspector]public int creat_id = 0;
    public GameObject jingji_skill_attack_object;
    /// <summary>
    /// Set by the coroutine when an id 15 object enters its attack phase; FixedUpdate moves the
    /// object upward only while it is true.
    /// </summary>
    bool jingji_skill_attack_bool = false;

    [Header("焚谷战斧技能")]
    [HideInInspector]public float fengu_skill_zhanfu_speed;

    void Start()
    {
        StartCoroutine(skill_object_start());
        // Start runs after fields assigned right after Instantiate, so the id and rotation set
        // that way are visible here; an axe pointing leftward (z between 90 and 270) is mirrored
        // on y so its sprite is not drawn upside down.
        if (id == 4 && transform.eulerAngles.z < 270 && transform.eulerAngles.z > 90)
        {
            transform.localScale = new Vector3(transform.localScale.x,-transform.localScale.y,1);
        }
    }

    private void FixedUpdate()
    {
        if (id == 15 && jingji_skill_attack_bool)
        {
            transform.Translate(Vector2.up * 0.2f);
        }
        if (id == 4)
        {
            transform.Translate(Vector2.right * fengu_skill_zhanfu_speed * 0.01f,Space.Self);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && id == 14)
        {
           
            // Id 14 is the thorn spawned by id 15; each entry of the player applies a shackles
            // buff attributed to an enemy source.
            gameobjects.buff.add_buff(player_s.instance.this_player.buff_list,gameobjects.buff_type.shackles,gameobjects.launcher_form.enemy);
        }
        if (collision.gameObject.CompareTag("Enemy") && id == 4)
        {
            // The flag on the enemy part, set after the damage below, blocks any further axe hit
            // on that part; nothing in this class clears it.
            if (collision.gameObject.GetComponent<enemy_childobject>().is_attack_from_fenguaxeskill)//如果是新一次战斧碰撞,如果上次碰撞后冷却，则可以冲撞
            {
                return;
            }
            skill instance = skill.instance;
            float attack = instance.fengu_axe_skill_attack;

            // Damage starts from the skill's base and adds a bonus for each selected deskill: with
            // base 20, an ordinary enemy, deskills 33 and 40 and three Enemy-tagged objects,
            // attack is 20 + 5 + 12 = 37.
            if (instance.select_deskills.Contains(33) && collision.gameObject.GetComponentInParent<enemy>().this_enemy.enemy_type == gameobjects.enemy_types.ordinary)//高效破击
            {
                attack += 5f;
            }

            if (instance.select_deskills.Contains(40))
            {
                int enemynum = 0;
                try
                {
                    // Counts every GameObject tagged Enemy, including the part being hit; if the
                    // lookup throws, which Unity does for an undefined tag, the count stays 0.
                    enemynum = GameObject.FindGameObjectsWithTag("Enemy").Length;
                }
                catch
                {
                   
                }
                attack += 4 * enemynum;
            }
            if (instance.select_deskills.Contains(35))
            {
                attack += arm.instance.this_armobject.attack * 0.1f;//残雪寒烟
            }
            //处理攻击伤害

            attack = gameobjects.shield.shield_removeattack(collision.gameObject.GetComponentInParent<enemy>().this_enemy.shield_list, attack,gameobjects.elements.physical,gameobjects.launcher_form.player);

            // The shield-reduced value drives the damage display, the kill check and the hp
            // subtraction alike.
            launcher.pain_UI(collision.gameObject.GetComponentInParent<enemy>().gameObject ,attack , gameobjects.elements.physical);

            // Checked before hp is reduced at the end, so this tests whether this hit is lethal;
            // the kill bonuses below apply only then.
            if (collision.gameObject.GetComponentInParent<enemy>().this_enemy.hp <= attack)
            {
                instance.skill_cd_time += instance.fengu_axe_skill_remove_cd;
                if(instance.select_deskills.Contains(37))//多战则多利
                {
                    player_s.instance.this_player.hp += 5f;
                }
                if (instance.select_deskills.Contains(38))//野外取食者
                {
                    GameObject mony = Instantiate(collision.gameObject.GetComponentInParent<enemy>().money_gameobject, this.transform.position, Quaternion.identity);//生成钱币
                    mony.GetComponent<this_item>().money_num = 1;
                }
                if (instance.select_deskills.Contains(34))//神谕彼尼尔
                {
                    GameObject[] enemys = null;//寻找距离怪物最近的物体
                    try
                    {
                        enemys = GameObject.FindGameObjectsWithTag("Enemy");
                    }
                    catch
                    {
                        return;
                    }
                    if(enemys == null)
                    {
                        return;
                    }

                    int min_index = 0;
                    // The new axe aims at the enemy nearest the killed one, other than the killed
                    // one itself; with no other enemy it aims at index 0.
                    float min_distance = float.MaxValue;
                    for (int i = 0; i < enemys.Length; i++)
                    {
                        if (enemys[i].GetComponentInParent<enemy>() != collision.gameObject.GetComponentInParent<enemy>() && Vector2.Distance(collision.gameObject.transform.position, enemys[i].GetComponentInParent<enemy>().transform.position) < min_distance)
                        {
                            min_distance = Vector2.Distance(collision.gameObject.transform.position, enemys[i].GetComponentInParent<enemy>().transform.position);
                            min_index = i;
                        }
                    }

                    // The id, speed and rotation are assigned before this axe's Start runs, so it
                    // is destroyed after 2 s and its flip check uses the aimed angle.
                    GameObject skilobj = Instantiate(instance.fengu_axe_skillobject,this.transform.position, Quaternion.identity);//生成战斧
                    skilobj.GetComponent<skill_object>().id = 4;
                    skilobj.GetComponent<skill_object>().fengu_skill_zhanfu_speed = 30;

                    Vector2 direction = enemys[min_index].transform.position - collision.gameObject.transform.position;
                    // Vector2.Angle is unsigned (0 to 180); negating it when direction points down
                    // gives a full signed z rotation.
                    float angle = Vector2.Angle(direction, Vector2.right);
                    if (direction.y < 0)
                    {
                        angle = -angle;
                    }
                    skilobj.transform.eulerAngles = new Vector3(0, 0, angle);
                }
            }

            // Damage is subtracted after the kill bonuses; hp is not clamped here, so it can go
            // below zero.
            collision.gameObject.GetComponentInParent<enemy>().this_enemy.hp -= attack;
            collision.gameObject.GetComponent<enemy_childobject>().is_attack_from_fenguaxeskill = true;
            // Leaves a follow-up object 0.8 units left of the hit part, removed after 5 s.
            Destroy(Instantiate(skill.instance.fengu_axe_derivative_skillobject,new Vector2(collision.gameObject.transform.position.x - 0.8f,collision.gameObject.transform.position.y), Quaternion.identity),5);

        }
    }


    IEnumerator skill_object_start()
    {
        float wait_delay = 0, attack_delay = 0, thorn_delay = 0;
        // The delays stay 0 for every id except 15, so the three waits below pass straight
        // through.
        switch (this.id)
        {
            case 2:
                Destroy(this.gameObject, 0.25f);
                break;
            case 4:
                Destroy(this.gameObject,2f);
                break;
            case 14:
                // Needs a launcher on child index 1; this makes it a stationary wood attack with
                // id 15, duration 20 and attack 10, fired from the enemy side with no attacker.
                transform.GetChild(1).gameObject.GetComponent<launcher>().this_launcher.attacker = null;
                transform.GetChild(1).gameObject.GetComponent<launcher>().this_launcher.attack = 10;
                transform.GetChild(1).gameObject.GetComponent<launcher>().this_launcher.speed = 0;
                transform.GetChild(1).gameObject.GetComponent<launcher>().this_launcher.id = 15;
                transform.GetChild(1).gameObject.GetComponent<launcher>().this_launcher.duringtime = 20;
                transform.GetChild(1).gameObject.GetComponent<launcher>().this_launcher.launcherform = gameobjects.launcher_form.enemy;
                transform.GetChild(1).gameObject.GetComponent<launcher>().this_launcher.element = gameobjects.elements.wood;
                break;
            case 15:
                // For creat_id 2 the wait animation starts at 0.8 s, the attack and rise at 1.8 s,
                // and the thorn spawn and self-removal at 2.8 s.
                wait_delay = 0.8f;attack_delay = 0.5f * creat_id;thorn_delay = 1f;
                break;
        }


        yield return new WaitForSeconds(wait_delay);
        if(id == 15)
        {
            this.GetComponent<Animator>().SetBool("wait_bool", true);
        }

        yield return new WaitForSeconds(attack_delay);
        if(id == 15)
        {
            jingji_skill_attack_bool = true;
            this.GetComponent<Animator>().SetBool("attack_bool", true);
        }

        yield return new WaitForSeconds(thorn_delay);
        if (id == 15)
        {
            // The thorn appears 1.6 units below the object named player, not at this object's
            // position.
            GameObject thorn = Instantiate(jingji_skill_attack_object, new Vector2(GameObject.Find("player").transform.position.x , GameObject.Find("player").transform.position.y - 1.6f), Quaternion.identity);
            // Destroy takes effect at the end of the frame, so the lines after it still run and
            // configure the thorn.
            Destroy(this.gameObject);
            thorn.GetComponent<skill_object>().id = 14;
            Destroy(thorn, 3);
        }
    }
}
