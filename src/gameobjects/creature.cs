/*
 * Shared combat data and timed status effects. creature holds hit points, movement and timing
 * values, control flags and the shield and buff lists, plus a hit-blink effect that advances one
 * tick per blink_run call; bazi_ is a creature preset with ten million hp. A buff counts ticks in
 * now_time, advanced by each buff_during call, and either deals or heals every 50 ticks or adds a
 * stat change at tick 1 and takes it back at a fixed later tick, writing into the player_s, arm
 * and enemy components' modifier objects. add_buff creates or refreshes the entry of a type, and
 * the static lookups find or remove one by type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace gameobjects
{
    public class creature
    {
        public int id;
        public string name;
        public float hp, maxhp;
        public float movespeed;
        public float recovery;
        public GameObject creature_gameobject;
        public float skillcd_time;
        public float attackspeed_time;
        public bool invincible;
        public races this_race;
        public float attack_to_attacker;
        /// <summary>
        /// Set at tick 1 and cleared at tick 100 by the palsy and shackles buffs.
        /// </summary>
        public bool bool_palsy, bool_shackles;
        public List<shield> shield_list = new List<shield>();
        public List<buff> buff_list = new List<buff>();

        /// <summary>
        /// Setting is_blink_bool starts a blink; blink_timer counts its ticks and thiscolor keeps
        /// the sprite colour captured at tick 0.
        /// </summary>
        public bool is_blink_bool;
        public int blink_timer;
        public Color thiscolor;
        /// <summary>
        /// Call once per tick. At tick 0 the player variant shakes the camera and becomes
        /// invincible, and the sprite colour is saved. The colour alternates every 5 ticks: 0 to 4,
        /// 10 to 14 and so on show the saved colour, 5 to 9, 15 to 19 and so on show it with green
        /// and blue lowered by 0.4, which reads redder.
        /// </summary>
        public void blink_run(bool is_player = true)
        {
            if (is_blink_bool)
            {
                if (blink_timer == 0)
                {
                    if (is_player)
                    {
                        GameObject.FindWithTag("MainCamera").GetComponent<camera_fllower>().camera_shoke();
                        invincible = true;
                    }
                    thiscolor = new Color(creature_gameobject.GetComponent<SpriteRenderer>().color.r, creature_gameobject.GetComponent<SpriteRenderer>().color.g, creature_gameobject.GetComponent<SpriteRenderer>().color.b, creature_gameobject.GetComponent<SpriteRenderer>().color.a);
                }
                // At 41 the blink ends; the colour step below then sees timer 0, an even phase,
                // and restores the saved colour before the increment.
                if (blink_timer == 41)
                {
                    blink_timer = 0;
                    is_blink_bool = false;
                    if (is_player)
                    {
                        invincible = false;
                    }
                }
                if (blink_timer % 5 == 0)
                {
                    if (blink_timer / 5 % 2 == 0)
                    {
                        // The three-argument Color constructor sets alpha to 1, so a captured
                        // alpha below 1 is not brought back.
                        creature_gameobject.GetComponent<SpriteRenderer>().color = new Color(thiscolor.r, thiscolor.g, thiscolor.b);
                    }
                    else
                    {
                        creature_gameobject.GetComponent<SpriteRenderer>().color = new Color(thiscolor.r, thiscolor.g - 0.4f, thiscolor.b - 0.4f);
                    }
                }
                blink_timer++;
            }
        }
    }

    public class bazi_ : creature
    {
        /// <summary>
        /// Sets id 0 and hp equal to a maxhp of ten million; the other fields keep their defaults.
        /// </summary>
        public bazi_(GameObject bazi_object)
        {
            this.maxhp = 10000000;
            this.hp = this.maxhp;
            this.id = 000;
            this.name = "靶子";
            this.creature_gameobject = bazi_object;
        }
    }

    /// <summary>
    /// One timed status effect: now_time is the tick count since creation or last refresh,
    /// during_time the length chosen by add_buff, and poison_time the damage of each poison hit.
    /// </summary>
    public class buff
    {
        public buff_type bufftype;
        public int during_time;
        public int now_time, poison_time;

        /// <summary>
        /// Leaves poison_time at 0; add_buff builds only poison with the three-argument form,
        /// starting it at 1.
        /// </summary>
        public buff(buff_type bufftype, int during_time)
        {
            this.now_time = 0;
            this.bufftype = bufftype;
            this.during_time = during_time;
        }

        public buff(buff_type bufftype, int during_time, int poison_time)
        {
            this.now_time = 0;
            this.bufftype = bufftype;
            this.during_time = during_time;
            this.poison_time = poison_time;
        }

        /// <summary>
        /// Advances one tick first, so the first call sees now_time 1 and the tick-1 steps run
        /// then. Periodic effects fire when now_time is a multiple of 50. Stat buffs change a
        /// shared modifier at tick 1 and undo it at the tick equal to add_buff's duration, so each
        /// pair of steps must stay equal and opposite or the modifier drifts.
        /// </summary>
        public void buff_during(creature trager_object)//状态栏效果
        {
            now_time++;
            switch (bufftype)
            {
                case buff_type.poison:
                    // Every 50 ticks the target loses poison_time hp, e.g. a poison raised to 4
                    // takes 4 per hit; with the poison_getblood skill on and a target whose type
                    // is exactly playerclass it gains that much instead. The damage popup shows
                    // the amount either way.
                    if (now_time % 50 == 0)
                    {
                        if (skill.instance.poison_getblood && trager_object.GetType() == typeof(playerclass))
                        {
                            trager_object.hp += poison_time;
                        }
                        else
                        {
                            trager_object.hp -= poison_time;
                        }
                        launcher.pain_UI(trager_object.creature_gameobject, poison_time, elements.poison);
                    }
                    break;
                case buff_type.burn:
                    // Deals 2% of max hp through all_pain on the creature object's parent, e.g. 10
                    // per hit at maxhp 500, so the creature object needs a parent.
                    if (now_time % 50 == 0)
                    {
                        launcherclass.all_pain(trager_object.creature_gameobject.transform.parent.gameObject, trager_object.maxhp * 0.02f, elements.fire);
                    }
                    // Rain or snow (while the weather is on: weather_num is -1 without it) sets
                    // now_time to 2163, far past burn's 150-tick duration, so the burn counts as
                    // over on this tick.
                    if ((select_map.instance.now_weather == weather.rain || select_map.instance.now_weather == weather.snow) && select_map.instance.weather_num >= 0)
                    {
                        now_time = 2163;
                    }
                    break;
                case buff_type.slow:
                    #region 减速
                    // Only a target whose type is exactly playerclass takes the player branch,
                    // while any enemyclass or subclass takes the enemy one. Movespeed drops 0.4 at
                    // tick 1 and comes back at 150.
                    if (trager_object.GetType() == typeof(playerclass))
                    {
                        if (now_time == 1)
                        {
                            player_s.instance.this_zengyi.movespeed -= 0.4f;
                        }
                        if (now_time == 3 * 50)
                        {
                            player_s.instance.this_zengyi.movespeed += 0.4f;
                        }
                    }
                    else if (trager_object is enemyclass)
                    {
                        if (now_time == 1)
                        {
                            trager_object.creature_gameobject.GetComponentInParent<enemy>().this_enemyzengyi.movespeed -= 0.4f;
                        }
                        if (now_time == 150)
                        {
                            trager_object.creature_gameobject.GetComponentInParent<enemy>().this_enemyzengyi.movespeed += 0.4f;
                        }
                    }
                    #endregion
                    break;
                case buff_type.unstrong:
                    #region 衰弱
                    // The attack modifier drops 0.2 from tick 1 until the restore step.
                    if (trager_object.GetType() == typeof(playerclass))
                    {
                        if (now_time == 1)
                        {
                            arm.instance.this_zengyi.attack -= 0.2f;
                        }
                        // The restore fires at tick 150, where add_buff's duration ends, so a
                        // refresh never restarts a window that is already restored.
                        if (now_time == 150)
                        {
                            arm.instance.this_zengyi.attack += 0.2f;
                        }
                    }
                    else if (trager_object is enemyclass)
                    {
                        if (now_time == 1)
                        {
                            trager_object.creature_gameobject.GetComponentInParent<enemy>().this_enemyzengyi.attack -= 0.2f;
                        }
                        if (now_time == 150)
                        {
                            trager_object.creature_gameobject.GetComponentInParent<enemy>().this_enemyzengyi.attack += 0.2f;
                        }
                    }
                    #endregion
                    break;
                case buff_type.palsy:
                    #region 麻痹
                    // The flag lasts from tick 1 to 100, the same 100 add_buff gives; shackles
                    // below uses the same window.
                    if (now_time == 1)
                    {
                        trager_object.bool_palsy = true;
                    }
                    if (now_time == 100)
                    {
                        trager_object.bool_palsy = false;
                    }
                    #endregion
                    break;
                case buff_type.shackles:
                    #region 缚印
                    if (now_time == 1)
                    {
                        trager_object.bool_shackles = true;
                    }
                    if (now_time == 100)
                    {
                        trager_object.bool_shackles = false;
                    }
                    #endregion
                    break;
                case buff_type.parasitic:
                    // Three wood damage to the carrier every 50 ticks.
                    if (now_time % 50 == 0)
                    {
                        launcherclass.all_pain(trager_object.creature_gameobject.transform.parent.gameObject, 3f, elements.wood);
                    }
                    // The heal goes with the damage above, every 50 ticks, so 150 ticks heal the
                    // other side by 9.
                    if (now_time % 50 == 0 && trager_object.GetType() == typeof(playerclass) && GameObject.FindGameObjectWithTag("Enemy") != null)
                    {
                        // Heals whichever object FindGameObjectWithTag returns for "Enemy", not a
                        // particular attacker; with no enemy left nobody is healed.
                        GameObject.FindGameObjectWithTag("Enemy").GetComponentInParent<enemy>().this_enemy.hp += 3;
                    }
                    else if (now_time % 50 == 0 && trager_object is enemyclass)
                    {
                        // An enemy carrier heals the player singleton by 3 on the same ticks.
                        player_s.instance.this_player.hp += 3;
                    }
                    break;
                case buff_type.violentBreathe:
                    #region
                    // Adds 0.1 attack speed and movement from tick 1 until tick 1000, its full
                    // duration, on the player's or the enemy's modifiers.
                    if (trager_object.GetType() == typeof(playerclass))
                    {
                        if (now_time == 1)
                        {
                            arm.instance.this_zengyi.attackspeed += 0.1f;
                            player_s.instance.this_zengyi.movespeed += 0.1f;
                        }
                        if (now_time == 1000)
                        {
                            arm.instance.this_zengyi.attackspeed -= 0.1f;
                            player_s.instance.this_zengyi.movespeed -= 0.1f;
                        }
                    }
                    else if (trager_object is enemyclass)
                    {
                        if (now_time == 1)
                        {
                            trager_object.creature_gameobject.GetComponentInParent<enemy>().this_enemyzengyi.attackspeed += 0.1f;
                            trager_object.creature_gameobject.GetComponentInParent<enemy>().this_enemyzengyi.movespeed += 0.1f;
                        }
                        if (now_time == 1000)
                        {
                            trager_object.creature_gameobject.GetComponentInParent<enemy>().this_enemyzengyi.attackspeed -= 0.1f;
                            trager_object.creature_gameobject.GetComponentInParent<enemy>().this_enemyzengyi.movespeed -= 0.1f;
                        }
                    }
                    #endregion
                    break;
                case buff_type.wild_call:
                    #region
                    // Adds 0.1 attack and 0.2 movement for 750 ticks; add_buff never spreads
                    // wild_call across enemies.
                    if (trager_object.GetType() == typeof(playerclass))
                    {
                        if (now_time == 1)
                        {
                            arm.instance.this_zengyi.attack += 0.1f;
                            player_s.instance.this_zengyi.movespeed += 0.2f;
                        }
                        if (now_time == 750)
                        {
                            arm.instance.this_zengyi.attack -= 0.1f;
                            player_s.instance.this_zengyi.movespeed -= 0.2f;
                        }
                    }
                    else if (trager_object is enemyclass)
                    {
                        if (now_time == 1)
                        {
                            trager_object.creature_gameobject.GetComponentInParent<enemy>().this_enemyzengyi.attack += 0.1f;
                            trager_object.creature_gameobject.GetComponentInParent<enemy>().this_enemyzengyi.movespeed += 0.2f;
                        }
                        if (now_time == 750)
                        {
                            trager_object.creature_gameobject.GetComponentInParent<enemy>().this_enemyzengyi.attack -= 0.1f;
                            trager_object.creature_gameobject.GetComponentInParent<enemy>().this_enemyzengyi.movespeed -= 0.2f;
                        }
                    }
                    #endregion
                    break;
                case buff_type.ground_thorn_hurt:
                    // Hits for 5 physical at tick 15 and then every 50 ticks; 15 is not a multiple
                    // of 50, so the first hit comes early rather than twice.
                    if (now_time % 50 == 0 || now_time == 15)
                    {
                        launcherclass.all_pain(trager_object.creature_gameobject.transform.parent.gameObject,5, elements.physical); ;
                    }
                    break;
                case buff_type.tianshu_book_buff:
                    #region
                    // Always changes the player's modifiers whatever the carrier is: +0.05
                    // movement and +0.03 attack for ticks 1 to 150.
                    if (now_time == 1)
                    {
                        player_s.instance.this_zengyi.movespeed += 0.05f;
                        arm.instance.this_zengyi.attack += 0.03f;
                    }
                    if (now_time == 150)
                    {
                        player_s.instance.this_zengyi.movespeed -= 0.05f;
                        arm.instance.this_zengyi.attack -= 0.03f;
                    }
                    #endregion
                    break;
                case buff_type.bleed:
                    // 5 physical per hit at ticks 50, 100, 150 and 200, all within the 200 given
                    // by add_buff.
                    if (now_time % 50 == 0)
                    {
                        launcherclass.all_pain(trager_object.creature_gameobject.transform.parent.gameObject, 5, elements.physical); ;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Gives bufftype to the list's owner. An existing entry of that type is refreshed and the
        /// method returns, otherwise a new one is added with its type's duration, so the list holds
        /// at most one entry per type when only this method adds to it.
        /// </summary>
        public static void add_buff(List<buff> buff_list, buff_type bufftype, launcher_form launcherform)
        {
            // With the player's is_zhouyuanbuliao flag on, a status whose form is enemy is also
            // given to every non-invincible object tagged enemy; the recursive call passes player
            // so it does not spread again.
            if (launcherform == launcher_form.enemy && bufftype != buff_type.wild_call && player_s.instance.is_zhouyuanbuliao == true)
            {
                foreach (var item in GameObject.FindGameObjectsWithTag("enemy"))
                {
                    if (item.GetComponent<enemy>().this_enemy.invincible == false)
                    {
                        add_buff(item.GetComponent<enemy>().this_enemy.buff_list, bufftype, launcher_form.player);
                    }
                }
            }
            foreach (buff item in buff_list )
            {
                if (item.bufftype == bufftype)
                {
                    // Refresh keeps the phase within the 50-tick period so the next periodic tick
                    // is not skipped; e.g. now_time 120 becomes 20, and 50 or 100 become 50, not
                    // 0. It also restarts the tick-1/tick-N stat windows, whose tick-1 step has
                    // already passed, so the stat change is not applied twice.
                    item.now_time = item.now_time > 0 && item.now_time % 50 == 0 ? 50 : item.now_time % 50;
                    if (bufftype == buff_type.poison)
                    {
                        // Poison hit damage caps at 15, raised by weapon id 61 (+5) or 72 (+15)
                        // and selected skills 24 (+15) and 30 (+10); e.g. weapon 72 with skill 24
                        // gives 45. Below the cap each refresh adds 1, at or above it the value is
                        // set to the cap, which also lowers it if the cap has shrunk.
                        int max = 15;
                        if (arm.instance.this_armobject.id == 61)
                        {
                            max += 5;
                        }
                        if (arm.instance.this_armobject.id == 72)
                        {
                            max += 15;
                        }
                        if (skill.instance.select_deskills.Contains(24))
                        {
                            max += 15;
                        }
                        if (skill.instance.select_deskills.Contains(30))
                        {
                            max += 10;
                        }
                        if (item.poison_time < max)
                        item.poison_time += 1;
                        else
                        item.poison_time = max;
                    }
                    return;
                }
            }
            // New entries start at now_time 0, and poison at 1 damage per hit. Types not listed
            // here are not added.
            switch (bufftype)
            {
                case buff_type.poison:
                     buff_list.Add(new buff(buff_type.poison, 150, 1));
                    break;
                case buff_type.burn:
                     buff_list.Add(new buff(buff_type.burn, 150));
                    break;
                case buff_type.slow:
                     buff_list.Add(new buff(buff_type.slow, 150));
                    break;
                case buff_type.unstrong:
                     buff_list.Add(new buff(buff_type.unstrong, 150));
                    break;
                case buff_type.palsy:
                     buff_list.Add(new buff(buff_type.palsy, 100));
                    break;
                case buff_type.shackles:
                     buff_list.Add(new buff(buff_type.shackles, 100));
                    break;
                case buff_type.parasitic:
                     buff_list.Add(new buff(buff_type.parasitic, 150));
                    break;
                case buff_type.violentBreathe:
                     buff_list.Add(new buff(buff_type.violentBreathe, 1000));
                    break;
                case buff_type.wild_call:
                     buff_list.Add(new buff(buff_type.wild_call, 750));
                    break;
                case buff_type.ground_thorn_hurt:
                    // 60 * 60 * 20 * 60 = 4,320,000 ticks.
                    buff_list.Add(new buff(buff_type.ground_thorn_hurt, 60 * 60 * 20 * 60));
                    break;
                case buff_type.tianshu_book_buff:
                    buff_list.Add(new buff(buff_type.tianshu_book_buff, 150));
                    break;
                case buff_type.bleed:
                    buff_list.Add(new buff(buff_type.bleed, 200));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Linear scan; true on the first entry of that type.
        /// </summary>
        public static bool exist_buff(List<buff> buff_list, buff_type bufftype)
        {
            foreach (buff item in buff_list)
            {
                if (item.bufftype == bufftype)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first matching index, or 0 when there is none, which looks the same as a
        /// match at 0; callers check exist_buff first.
        /// </summary>
        public static int get_buff_index(List<buff> buff_list, buff_type bufftype)
        {
            for (int i = 0; i < buff_list.Count; i++)
            {
                if (buff_list[i].bufftype == bufftype)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Removes only the first entry of that type; a type not in the list leaves it untouched.
        /// </summary>
        public static void remove_buff_in_bufflist(List<buff> buff_list, buff_type bufftype)
        {
            if (!exist_buff(buff_list, bufftype))
            {
                return;
            }
            int index = get_buff_index(buff_list, bufftype);
            buff_list.RemoveAt(index);
        }


    }
}
