/*
 * Works out and applies combat damage in both directions (an enemy launch hitting the player, or a
 * player launch hitting an enemy) and holds the small data types that combat, upgrades, rank
 * colours, achievements and reward codes use. A launcherclass instance carries one launch's stats
 * and debuff flags; pain is the entry point for a collision. It applies per-character rules and
 * crits, runs the damage through shield.shield_removeattack, subtracts hp, then applies buffs,
 * lifesteal, reflected damage and element checks through the shared player_s.instance,
 * skill.instance and arm.instance singletons. extra_pain and all_pain are static helpers for
 * separate per-element damage and for reflected damage. Both follow the same order: shield first,
 * then the hp change, then the damage UI and element detection.
 */
using System.Collections.Generic;
using UnityEngine;

namespace gameobjects
{
    /// <summary>
    /// Holds the stats of one attack from the player or an enemy. pain reads its fields and also
    /// writes some of them back (attack, shackles, poison), so an instance changes as it deals
    /// damage.
    /// </summary>
    public class launcherclass
    {
        public float element_buff_probability = 0.2f;//元素触发概率
        public bool can_attack = true;//weapon攻击判定
        public GameObject attacker;
        public GameObject launcher_effect;
        public float speed;
        public int id;
        /// <summary>
        /// Base damage of the launch. pain overwrites it with the post-crit, post-shield,
        /// post-bonus value, so after a hit it holds the damage last dealt, not the original stat.
        /// </summary>
        public float attack;
        public float crit;
        /// <summary>
        /// Compared against Random.Range(0f, 1f), so 0 never crits and 1 or more always crits. For
        /// example, 0.25 gives roughly one crit in four hits, multiplying attack by crit.
        /// </summary>
        public float crit_probability;
        public float duringtime;
        public float get_blood;
        public launcher_form launcherform;
        public launcher_ways launcher_way;
        public elements element;
        public launcher_my_tag this_launcher_my_tag;
        public bool is_derivative;//不计算穿插次数
        public extra_attack this_extra_attack;//额外攻击
        public bool is_through_wall;//无视墙体

        public Vector2 direction;
        /// <summary>
        /// When set, any hit on an enemy of type ordinary takes 999 hp off it, and pain returns
        /// 999. Other enemy types take the normal computed damage.
        /// </summary>
        public bool is_must_kill = false;//对普通敌人直接收割

        #region debuff
        //debuff
        public int poison;//中毒层数
        public bool unstrong;//虚弱
        public bool burn;//燃烧
        public bool slow;//减缓
        public bool palsy;//麻痹
        public bool shackles;//镣铐
        public bool parasitic;//寄生
        public bool bleed;//流血
        #endregion

        /// <summary>
        /// Static, so every instance shares this one list of collider tags.
        /// </summary>
        public static List<string> no_collision_tag_list=new List<string>() { "grass","blacksmith","item","gully","water","pack_up","money","halo","arm_ob" };//不会碰到的collistag

        #region 攻击判定 人 敌人 额外情况 击杀判定
        /// <summary>
        /// Returns the damage dealt for a collision, 0 when the target is invincible or gang-air
        /// reduction leaves nothing, or -500 when the tag does not match the launch's side. Every
        /// effect of the hit is applied here as a side effect: hp, buffs, shields, lifesteal,
        /// reflected damage and the kill check.
        /// </summary>
        public float pain(Collider2D collision)
        {
            // Enemy launches only hurt objects tagged Player. A player-form launch touching the
            // player, or an enemy launch touching an enemy, falls through to -500.
            if (launcherform == launcher_form.enemy && collision.gameObject.CompareTag("Player"))//攻击人
            {
                // Invincibility is checked before anything else, so an invincible player gets no
                // hp loss, no buffs and no no_hurt_time reset.
                if (player_s.instance.this_player.invincible)
                {
                    return 0;
                }
                // The no_hurt_time reset uses the raw attack, before gang-air, crit or shield
                // changes, so any positive base attack resets it even if the final damage ends up
                // 0.
                if (attack > 0)
                {
                    player_s.instance.this_player.no_hurt_time = 0;
                }
                // For player ids 3 and 5, gang_air_remove runs first and may cancel the hit
                // entirely. The early return then skips the crit, the shield, the buffs and the
                // skill 4 heal.
                if (player_s.instance.this_player.id == 3 || player_s.instance.this_player.id == 5)//蜀王、阴阳师特殊机制
                {
                    attack = playerclass.gang_air_remove(attack);
                    if (attack == 0)
                    {
                        return 0;
                    }
                }
                // The crit roll comes after gang-air reduction and before the shield. For example,
                // 10 reduced to 8 with crit 1.5 becomes 12, and then the shield multiplier
                // applies.
                if (!(crit_probability == 0))
                {
                    if (Random.Range(0f, 1f) < crit_probability)
                        attack *= crit;
                }
                // The shield result is both subtracted from hp and returned, so shield multipliers
                // directly scale the damage the caller sees.
                attack = shield.shield_removeattack(player_s.instance.this_player.shield_list, attack, element, launcher_form.enemy);//伤害结算，盾牌结算
                player_s.instance.this_player.hp -= attack;
                if (player_s.instance.tianshu_book_bool)
                {
                    buff.add_buff(player_s.instance.this_player.buff_list, buff_type.tianshu_book_buff, launcher_form.player);
                }
                // Reflected damage is a fixed amount set by the player's attack_to_attacker. It is
                // sent as physical damage to the attacker object stored on this launch, not
                // derived from the hit size.
                if (player_s.instance.this_player.attack_to_attacker > 0)
                {
                    all_pain(attacker, player_s.instance.this_player.attack_to_attacker, elements.physical);
                }
                if (!player_s.instance.this_player.is_blink_bool)
                {
                    player_s.instance.this_player.is_blink_bool = true;
                }
                if (player_s.instance.id == 3 || player_s.instance.id == 5)//蜀王、阴阳师特殊机制
                {
                    // With skill 118, ids 3 and 5 gain 2 gang_air on each hit whose final damage
                    // is above 0.
                    if (skill.instance.select_deskills.Contains(118) && attack>0 )
                    {
                        player_s.instance.this_player.gang_air += 2;
                    }
                }
                // Launch ids 8 and 9 get a 20% chance per hit to turn shackles on. The flag is
                // written to the field, so it stays on for later hits by the same instance.
                if((id== 8 || id == 9) && Random.Range(0f, 1f)<0.2f)
                {
                    shackles = true;
                }
                // All debuffs and the element detection for hits on the player sit behind
                // debuff_enable. Poison also needs poison_enable. When debuff_enable is off, only
                // the raw damage lands.
                if (skill.instance.debuff_enable)
                {
                    if (skill.instance.poison_enable)
                    {
                        if (poison != 0)
                        {
                            // One poison buff is added per layer, so poison 3 calls add_buff three
                            // times.
                            for (int i = 0; i < poison; i++)
                            {
                                buff.add_buff(player_s.instance.this_player.buff_list, buff_type.poison, launcher_form.enemy);
                            }
                        }
                    }
                    if (burn)
                    {
                        buff.add_buff(player_s.instance.this_player.buff_list, buff_type.burn, launcher_form.enemy);
                    }
                    if (palsy)
                    {
                        buff.add_buff(player_s.instance.this_player.buff_list, buff_type.palsy, launcher_form.enemy);
                    }
                    if (unstrong)
                    {
                        buff.add_buff(player_s.instance.this_player.buff_list, buff_type.unstrong, launcher_form.enemy);
                    }
                    if (slow)
                    {
                        buff.add_buff(player_s.instance.this_player.buff_list, buff_type.slow, launcher_form.enemy);
                    }
                    if (shackles)
                    {
                        buff.add_buff(player_s.instance.this_player.buff_list, buff_type.shackles, launcher_form.enemy);
                    }
                    if (parasitic)
                    {
                        buff.add_buff(player_s.instance.this_player.buff_list, buff_type.parasitic, launcher_form.enemy);
                    }
                    if (bleed)
                    {
                        buff.add_buff(player_s.instance.this_player.buff_list, buff_type.bleed, launcher_form.enemy);
                    }
                    // Element detection uses the final damage after the shield and a fixed 0.2
                    // chance; element_buff_probability is not read here.
                    my_create_function.element_buff_detection(collision.gameObject, attack, element, 0.2f);
                }
                // The heal is applied after the hp loss and is 1% of the now-missing hp. For
                // example, maxhp 100 and hp 60 after the hit heals 0.4.
                if (skill.instance.select_deskills.Contains(4))//受到攻击时回复已损失生命值的1%
                {
                    player_s.instance.this_player.hp += (player_s.instance.this_player.maxhp - player_s.instance.this_player.hp) / 100f;
                }
                return attack;
            }
            else if (launcherform == launcher_form.player && collision.gameObject.CompareTag("Enemy"))//攻击敌人
            {
                // The hit sound plays before the invincibility check, so it also plays on hits
                // that deal nothing.
                datatransf_script.effect_audio_play(player_s.instance.deattack_clip);
                // Invincible enemies return 0 with no shield, buff, lifesteal or reflected
                // effects.
                if (collision.gameObject.GetComponentInParent<enemy>().this_enemy.invincible)//不攻击无敌敌人
                {
                    return 0;
                }
                // Launch ids 31 and 32 get ×1.1 and ×1.2 only against ordinary enemies. These
                // apply before the crit, so a crit multiplies the boosted value.
                if (id == 31 && collision.gameObject.GetComponentInParent<enemy>().this_enemy.enemy_type == enemy_types.ordinary)
                {
                    attack *= 1.1f;
                }
                if (id == 32 && collision.gameObject.GetComponentInParent<enemy>().this_enemy.enemy_type == enemy_types.ordinary)
                {
                    attack *= 1.2f;
                }
                // Crit for player launches works as in the enemy branch. Launch id 78 also spawns
                // a bomb at the target on each crit and destroys it after 0.45 s.
                if (!(crit_probability == 0))
                {
                    if (Random.Range(0f, 1f) < crit_probability)
                    {
                        attack *= crit;
                        if(id== 78)
                        {
                            // The spawned object's water component is tagged baoyan_attack_bomb.
                            // The effect of that tag is handled wherever that component reads it.
                            GameObject bomb = Object.Instantiate(arm.instance.baoyan_attack_bomb_perfab, collision.transform.position, Quaternion.identity);
                            bomb.GetComponent<water>().this_special_map_tag = special_map_tag.baoyan_attack_bomb;
                            Object.Destroy(bomb, 0.45f);
                        }
                    }
                }
                // Skill multipliers are applied after the enemy's shield, so they scale the
                // shielded value. For example, 100 through a 0.5 shield is 50; skill 28 makes it
                // 25; skill 22 against an ordinary enemy then makes it 27.5.
                attack = shield.shield_removeattack(collision.gameObject.GetComponentInParent<enemy>().this_enemy.shield_list, attack, element, launcher_form.player);//盾牌机制结算
                if (skill.instance.select_deskills.Contains(28))//奇物攻击-50%
                {
                    attack = 0.5f * attack;
                }
                if (collision.gameObject.GetComponentInParent<enemy>().this_enemy.enemy_type == enemy_types.ordinary && skill.instance.select_deskills.Contains(22))//普通敌人伤害+10%
                {
                    attack = 1.1f * attack;
                }
                if (collision.gameObject.GetComponentInParent<enemy>().this_enemy.enemy_type == enemy_types.elite && skill.instance.select_deskills.Contains(23))//菁英伤害+20%
                {
                    attack = 1.2f * attack;
                }
                if (collision.gameObject.GetComponentInParent<enemy>().this_enemy.enemy_type == enemy_types.things && skill.instance.select_deskills.Contains(29))//特殊机制+15%
                {
                    attack = 1.15f * attack;
                }
                // The bonus scales with elites killed. With kill_elite_num 3, damage is ×1.15.
                // With 0 the branch is skipped, which gives the same result as ×1.
                if (player_s.instance.kill_elite_num != 0 && skill.instance.select_deskills.Contains(25))//每击败精英，伤害+5%
                {
                    attack = (player_s.instance.kill_elite_num * 0.05f + 1) * attack;
                }
                // Skills 29 and 127 both target things-type enemies and stack multiplicatively,
                // ×1.15 then ×1.1, for about ×1.265.
                if (collision.gameObject.GetComponentInParent<enemy>().this_enemy.enemy_type == enemy_types.things && skill.instance.select_deskills.Contains(127))//特殊机制+10%
                {
                    attack = 1.1f * attack;
                }
                // With skill 128, player id 3 gains 1 gang_air per enemy hit that gets past the
                // invincibility check, whatever the damage.
                if (skill.instance.select_deskills.Contains(128)&& player_s.instance.this_player.id==3)//特殊机制
                {
                    player_s.instance.this_player.gang_air+=1;
                }
                // The computed damage is saved here so the must-kill override below only affects
                // the hp change. Lifesteal, poison, element detection and the stored attack all
                // use this computed value.
                float real_damage = attack;
                if (collision.gameObject.GetComponentInParent<enemy>().this_enemy.enemy_type == enemy_types.ordinary && is_must_kill)
                {
                    attack = 999;
                }
                // For a must-kill hit on an ordinary enemy, 999 is subtracted here. attack is then
                // restored, so later effects see the real damage, not 999.
                collision.gameObject.GetComponentInParent<enemy>().this_enemy.hp -= attack;
                attack = real_damage;
                // The kill check runs right after the hp change, before reflected damage and
                // debuffs. make_enemy_dead only handles summon-kill rewards here.
                if (collision.gameObject.GetComponentInParent<enemy>().this_enemy.hp <= 0f)
                {
                    make_enemy_dead();
                }
                // An enemy with attack_to_attacker sends that fixed amount back as physical damage
                // to the object named player, found by GameObject.Find.
                if (collision.gameObject.GetComponentInParent<enemy>().this_enemy.attack_to_attacker > 0)
                {
                    all_pain(GameObject.Find("player"), collision.gameObject.GetComponentInParent<enemy>().this_enemy.attack_to_attacker, elements.physical);
                }
                // The lifesteal rate is read from arm.instance.this_zengyi.get_blood, not from
                // this object's get_blood field. For example, 50 damage at rate 0.1 heals 5, and
                // pain_UI shows -5 in the wood style.
                if (attack * arm.instance.this_zengyi.get_blood > 0)//吸血
                {
                    player_s.instance.this_player.hp += attack * arm.instance.this_zengyi.get_blood;
                    launcher.pain_UI(GameObject.Find("player"), -attack * arm.instance.this_zengyi.get_blood, elements.wood);
                }
                // Skills 24 and 28 each double the layer count and write it back to the field.
                // With both, 3 layers become 12, and a later hit by the same instance starts from
                // 12.
                if (poison != 0)
                {
                    if(skill.instance.select_deskills.Contains(24))//中毒层数翻倍
                    {
                        poison *= 2;
                    }
                    if (skill.instance.select_deskills.Contains(28))//中毒层数翻倍
                    {
                        poison *= 2;
                    }
                    for (int i = 0; i < poison; i++)
                    {
                        buff.add_buff(collision.gameObject.GetComponentInParent<enemy>().this_enemy.buff_list, buff_type.poison, launcher_form.player);
                    }
                }
                if (burn)
                {
                    buff.add_buff(collision.gameObject.GetComponentInParent<enemy>().this_enemy.buff_list, buff_type.burn, launcher_form.player);
                }
                if (palsy)
                {
                    buff.add_buff(collision.gameObject.GetComponentInParent<enemy>().this_enemy.buff_list, buff_type.palsy, launcher_form.player);
                }
                if (unstrong)
                {
                    buff.add_buff(collision.gameObject.GetComponentInParent<enemy>().this_enemy.buff_list, buff_type.unstrong, launcher_form.player);
                }
                if (slow)
                {
                    buff.add_buff(collision.gameObject.GetComponentInParent<enemy>().this_enemy.buff_list, buff_type.slow, launcher_form.player);
                }
                if (shackles)
                {
                    buff.add_buff(collision.gameObject.GetComponentInParent<enemy>().this_enemy.buff_list, buff_type.shackles, launcher_form.player);
                }
                if (parasitic)
                {
                    buff.add_buff(collision.gameObject.GetComponentInParent<enemy>().this_enemy.buff_list, buff_type.parasitic, launcher_form.player);
                }
                if (bleed)
                {
                    buff.add_buff(collision.gameObject.GetComponentInParent<enemy>().this_enemy.buff_list, buff_type.bleed, launcher_form.player);
                }
                // For player id 2, element detection only happens through skill 98 (wood launches,
                // 0.4 chance) or skill 99 (flower small arms, as thunder at 0.2). Without either,
                // id 2 hits trigger no element detection. Every other character always gets the
                // standard 0.2 check.
                if (player_s.instance.this_player.id == 2)//剑魂能力
                {
                    if (element==elements.wood && skill.instance.select_deskills.Contains(98))
                    {
                        my_create_function.element_buff_detection(collision.gameObject, attack, element, 0.4f);
                    }
                    if (arm.instance.this_armobject.small_arm_type == small_arm_types.flower && skill.instance.select_deskills.Contains(99))
                    {
                        my_create_function.element_buff_detection(collision.gameObject, attack, elements.thunder, 0.2f);
                    }
                }
                else
                {
                    my_create_function.element_buff_detection(collision.gameObject, attack, element, 0.2f);
                }
                if (!collision.gameObject.GetComponentInParent<enemy>().this_enemy.is_blink_bool)
                {
                    collision.gameObject.GetComponentInParent<enemy>().this_enemy.is_blink_bool = true;
                }
                // Enemy id 35 runs its ciji_deattack_double_attack reaction on every hit that gets
                // this far, including hits that killed it.
                if (collision.gameObject.GetComponentInParent<enemy>().this_enemy.id == 35)
                {
                    collision.gameObject.GetComponentInParent<enemy>().ciji_deattack_double_attack();
                }
                // The caller gets 999 for must-kill hits on ordinary enemies, even though
                // lifesteal and the other effects used the real damage.
                if (collision.gameObject.GetComponentInParent<enemy>().this_enemy.enemy_type == enemy_types.ordinary && is_must_kill)
                {
                    return 999;
                }//伤害返回
                return attack;
            }
            // This value means the collider did not match the launch's side. It differs from the 0
            // returned for invincible targets or fully absorbed hits.
            return -500f;
        }
        #endregion
        /// <summary>
        /// Applies each non-zero element of an extra_attack as its own damage instance on the
        /// player or an enemy. Each element goes through the shield, the hp change, its own
        /// damage-UI slot and, for most elements, element detection. A null extra_attack, or one
        /// with all six values at zero, does nothing.
        /// </summary>
        public static void extra_pain(GameObject gameObject, extra_attack this_extra_attack, launcher_form this_launcherform)
        {
            if (this_extra_attack == null)
            {
                return;
            }
            // Advances once per element that deals damage, choosing the next entry in
            // extra_pain_UI_position. This keeps up to six numbers from overlapping. The order is
            // physical, fire, water, ice, thunder, wood.
            int pain_ui_index = 0;
            extra_attack real_attack = new extra_attack();
            bool have_attack = false;
            // Copies the six element values into a fresh extra_attack one at a time, so the
            // reductions below never change the caller's object. Its real_attack field is not
            // copied and stays 0.
            for (int i = 0; i < 6; i++)
            {
                switch (i)
                {
                    case 0:
                        real_attack.physical_attack = this_extra_attack.physical_attack;
                        break;
                    case 1:
                        real_attack.ice_attack = this_extra_attack.ice_attack;
                        break;
                    case 2:
                        real_attack.water_attack = this_extra_attack.water_attack;
                        break;
                    case 3:
                        real_attack.fire_attack = this_extra_attack.fire_attack;
                        break;
                    case 4:
                        real_attack.thunder_attack = this_extra_attack.thunder_attack;
                        break;
                    case 5:
                        real_attack.wood_attack = this_extra_attack.wood_attack;
                        break;
                    default:
                        break;
                }
            }
            // If all six elements are zero the method returns here, before any invincibility check
            // or no_hurt_time reset.
            if (real_attack.ice_attack == 0 && real_attack.wood_attack == 0 && real_attack.fire_attack == 0 && real_attack.water_attack == 0 && real_attack.physical_attack == 0 && real_attack.thunder_attack == 0)
            {
                return;
            }
            else
            {
                // Past the zero check have_attack is always true, so a non-zero extra attack on
                // the player always resets no_hurt_time.
                have_attack = true;
            }
            if (this_launcherform == launcher_form.enemy)//攻击人
            {
                if (gameObject.CompareTag("Player"))
                {
                    if (player_s.instance.this_player.invincible)
                    {
                        return;
                    }
                    if (have_attack)
                    {
                        player_s.instance.this_player.no_hurt_time = 0;
                    }
                    // For ids 3 and 5, gang_air_remove runs once per element, zero elements
                    // included, before any element is applied.
                    if (player_s.instance.this_player.id == 3 || player_s.instance.this_player.id == 5)
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    real_attack.physical_attack = playerclass.gang_air_remove(real_attack.physical_attack);
                                    break;
                                case 1:
                                    real_attack.ice_attack = playerclass.gang_air_remove(real_attack.ice_attack);
                                    break;
                                case 2:
                                    real_attack.water_attack = playerclass.gang_air_remove(real_attack.water_attack);
                                    break;
                                case 3:
                                    real_attack.fire_attack = playerclass.gang_air_remove(real_attack.fire_attack);
                                    break;
                                case 4:
                                    real_attack.thunder_attack = playerclass.gang_air_remove(real_attack.thunder_attack);
                                    break;
                                case 5:
                                    real_attack.wood_attack = playerclass.gang_air_remove(real_attack.wood_attack);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    // Physical damage goes through the shield and the UI but never triggers
                    // element detection, in either branch.
                    if (real_attack.physical_attack > 0)
                    {
                        real_attack.physical_attack = shield.shield_removeattack(player_s.instance.this_player.shield_list, real_attack.physical_attack, elements.physical, launcher_form.enemy);//伤害结算，盾牌结算
                        player_s.instance.this_player.hp -= real_attack.physical_attack;
                        launcher.pain_UI(player_s.instance.extra_pain_UI_position[pain_ui_index], real_attack.physical_attack, elements.physical);
                        pain_ui_index += 1;
                    }
                    if (real_attack.fire_attack > 0)
                    {
                        real_attack.fire_attack = shield.shield_removeattack(player_s.instance.this_player.shield_list, real_attack.fire_attack, elements.fire, launcher_form.enemy);//伤害结算，盾牌结算
                        player_s.instance.this_player.hp -= real_attack.fire_attack;
                        launcher.pain_UI(player_s.instance.extra_pain_UI_position[pain_ui_index], real_attack.fire_attack, elements.fire);
                        pain_ui_index += 1;
                        my_create_function.element_buff_detection(gameObject, real_attack.fire_attack, elements.fire, 0.2f);
                    }
                    if (real_attack.water_attack > 0)
                    {
                        real_attack.water_attack = shield.shield_removeattack(player_s.instance.this_player.shield_list, real_attack.water_attack, elements.water, launcher_form.enemy);//伤害结算，盾牌结算
                        player_s.instance.this_player.hp -= real_attack.water_attack;
                        launcher.pain_UI(player_s.instance.extra_pain_UI_position[pain_ui_index], real_attack.water_attack, elements.water);
                        pain_ui_index += 1;
                        my_create_function.element_buff_detection(gameObject, real_attack.water_attack, elements.water, 0.2f);
                    }
                    if (real_attack.ice_attack > 0)
                    {
                        real_attack.ice_attack = shield.shield_removeattack(player_s.instance.this_player.shield_list, real_attack.ice_attack, elements.ice, launcher_form.enemy);//伤害结算，盾牌结算
                        player_s.instance.this_player.hp -= real_attack.ice_attack;
                        launcher.pain_UI(player_s.instance.extra_pain_UI_position[pain_ui_index], real_attack.ice_attack, elements.ice);
                        pain_ui_index += 1;
                        my_create_function.element_buff_detection(gameObject, real_attack.ice_attack, elements.ice, 0.2f);
                    }
                    if (real_attack.thunder_attack > 0)
                    {
                        real_attack.thunder_attack = shield.shield_removeattack(player_s.instance.this_player.shield_list, real_attack.thunder_attack, elements.thunder, launcher_form.enemy);//伤害结算，盾牌结算
                        player_s.instance.this_player.hp -= real_attack.thunder_attack;
                        launcher.pain_UI(player_s.instance.extra_pain_UI_position[pain_ui_index], real_attack.thunder_attack, elements.thunder);
                        pain_ui_index += 1;
                        my_create_function.element_buff_detection(gameObject, real_attack.thunder_attack, elements.thunder, 0.2f);
                    }
                    if (real_attack.wood_attack > 0)
                    {
                        real_attack.wood_attack = shield.shield_removeattack(player_s.instance.this_player.shield_list, real_attack.wood_attack, elements.wood, launcher_form.enemy);//伤害结算，盾牌结算
                        player_s.instance.this_player.hp -= real_attack.wood_attack;
                        launcher.pain_UI(player_s.instance.extra_pain_UI_position[pain_ui_index], real_attack.wood_attack, elements.wood);
                        pain_ui_index += 1;
                    }
                    // On the player, wood element detection needs both debuff_enable and
                    // poison_enable. The other elements trigger detection with no such gate.
                    if (skill.instance.debuff_enable)
                    {
                        if (skill.instance.poison_enable && real_attack.wood_attack > 0)
                        {
                            my_create_function.element_buff_detection(gameObject, real_attack.wood_attack, elements.wood, 0.2f);
                        }
                    }
                }
            }
            else if (this_launcherform == launcher_form.player)//攻击敌人
            {
                // Only objects tagged Enemy are damaged in this branch; anything else returns
                // quietly.
                if (gameObject.CompareTag("Enemy"))
                {
                    if (gameObject.GetComponentInParent<enemy>().this_enemy.invincible)//不攻击无敌敌人
                    {
                        return;
                    }
                    if (real_attack.physical_attack > 0)
                    {
                        real_attack.physical_attack = shield.shield_removeattack(gameObject.GetComponentInParent<enemy>().this_enemy.shield_list, real_attack.physical_attack, elements.physical, launcher_form.player);//伤害结算，盾牌结算
                        gameObject.GetComponentInParent<enemy>().this_enemy.hp -= real_attack.physical_attack;
                        launcher.pain_UI(gameObject.GetComponentInParent<enemy>().extra_pain_UI_position[pain_ui_index], real_attack.physical_attack, elements.physical);
                        pain_ui_index += 1;
                    }
                    if (real_attack.fire_attack > 0)
                    {
                        real_attack.fire_attack = shield.shield_removeattack(gameObject.GetComponentInParent<enemy>().this_enemy.shield_list, real_attack.fire_attack, elements.fire, launcher_form.player);//伤害结算，盾牌结算
                        gameObject.GetComponentInParent<enemy>().this_enemy.hp -= real_attack.fire_attack;
                        launcher.pain_UI(gameObject.GetComponentInParent<enemy>().extra_pain_UI_position[pain_ui_index], real_attack.fire_attack, elements.fire);
                        pain_ui_index += 1;
                        my_create_function.element_buff_detection(gameObject, real_attack.fire_attack, elements.fire, 0.2f);
                    }
                    if (real_attack.water_attack > 0)
                    {
                        real_attack.water_attack = shield.shield_removeattack(gameObject.GetComponentInParent<enemy>().this_enemy.shield_list, real_attack.water_attack, elements.water, launcher_form.player);//伤害结算，盾牌结算
                        gameObject.GetComponentInParent<enemy>().this_enemy.hp -= real_attack.water_attack;
                        launcher.pain_UI(gameObject.GetComponentInParent<enemy>().extra_pain_UI_position[pain_ui_index], real_attack.water_attack, elements.water);
                        pain_ui_index += 1;
                        my_create_function.element_buff_detection(gameObject, real_attack.water_attack, elements.water, 0.2f);
                    }
                    if (real_attack.ice_attack > 0)
                    {
                        real_attack.ice_attack = shield.shield_removeattack(gameObject.GetComponentInParent<enemy>().this_enemy.shield_list, real_attack.ice_attack, elements.ice, launcher_form.player);//伤害结算，盾牌结算
                        gameObject.GetComponentInParent<enemy>().this_enemy.hp -= real_attack.ice_attack;
                        launcher.pain_UI(gameObject.GetComponentInParent<enemy>().extra_pain_UI_position[pain_ui_index], real_attack.ice_attack, elements.ice);
                        pain_ui_index += 1;
                        my_create_function.element_buff_detection(gameObject, real_attack.ice_attack, elements.ice, 0.2f);
                    }
                    if (real_attack.thunder_attack > 0)
                    {
                        real_attack.thunder_attack = shield.shield_removeattack(gameObject.GetComponentInParent<enemy>().this_enemy.shield_list, real_attack.thunder_attack, elements.thunder, launcher_form.player);//伤害结算，盾牌结算
                        gameObject.GetComponentInParent<enemy>().this_enemy.hp -= real_attack.thunder_attack;
                        launcher.pain_UI(gameObject.GetComponentInParent<enemy>().extra_pain_UI_position[pain_ui_index], real_attack.thunder_attack, elements.thunder);
                        pain_ui_index += 1;
                        my_create_function.element_buff_detection(gameObject, real_attack.thunder_attack, elements.thunder, 0.2f);
                    }
                    if (real_attack.wood_attack > 0)
                    {
                        real_attack.wood_attack = shield.shield_removeattack(gameObject.GetComponentInParent<enemy>().this_enemy.shield_list, real_attack.wood_attack, elements.wood, launcher_form.player);//伤害结算，盾牌结算
                        gameObject.GetComponentInParent<enemy>().this_enemy.hp -= real_attack.wood_attack;
                        launcher.pain_UI(gameObject.GetComponentInParent<enemy>().extra_pain_UI_position[pain_ui_index], real_attack.wood_attack, elements.wood);
                        pain_ui_index += 1;
                    }
                    // On enemies, wood detection runs whenever wood damage after the shield is
                    // above 0, with no debuff switch. This differs from the player branch.
                    if (real_attack.wood_attack > 0)
                    {
                        my_create_function.element_buff_detection(gameObject, real_attack.wood_attack, elements.wood, 0.2f);
                    }
                }
            }
        }
        /// <summary>
        /// Kill rewards for the summon characters. They only apply when the player's id is 5 and
        /// the launch way is summon. Skills 133 and 147 each add 5 to now_launcher_count, so with
        /// both a kill adds 10. Skill 138 heals 5 hp.
        /// </summary>
        public void make_enemy_dead()
        {
            if (skill.instance.select_deskills.Contains(133) && player_s.instance.this_player.id==5 && launcher_way ==launcher_ways.summon)//特殊机制（召唤鬼）
            {
                arm.instance.now_launcher_count += 5;
            }
            if (skill.instance.select_deskills.Contains(138) && player_s.instance.this_player.id == 5 && launcher_way == launcher_ways.summon)
            {
                player_s.instance.this_player.hp += 5;
            }
            if (skill.instance.select_deskills.Contains(147) && player_s.instance.this_player.id == 5 && launcher_way == launcher_ways.summon)
            {
                arm.instance.now_launcher_count += 5;
            }
        }

        /// <summary>
        /// Deals a given amount of one element to whatever object is passed in. The target is
        /// chosen by which component is found in its parents: player_s is checked before enemy.
        /// Used for reflected damage in pain.
        /// </summary>
        public static void all_pain(GameObject deattacker, float attack, elements element)
        {
            if (deattacker.GetComponentInParent<player_s>())
            {
                // Only the player path applies gang-air reduction. If that leaves 0, nothing is
                // shown or subtracted.
                if (player_s.instance.this_player.id == 3 || player_s.instance.this_player.id == 5)//蜀王、阴阳师特殊机制
                {
                    attack = playerclass.gang_air_remove(attack);
                    if (attack == 0)
                    {
                        return;
                    }
                }
                // The shield is applied before pain_UI and before the hp change, so the number
                // shown equals the hp actually lost.
                float shielded_attack = shield.shield_removeattack(player_s.instance.this_player.shield_list, attack, element, launcher_form.enemy);//伤害结算，盾牌结算
                launcher.pain_UI(deattacker, shielded_attack, element);
                my_create_function.element_buff_detection(player_s.instance.this_player.creature_gameobject, shielded_attack, element, 0.2f);
                player_s.instance.this_player.hp -= shielded_attack;
            }//攻击主角
            else if (deattacker.GetComponentInParent<enemy>())
            {
                float shielded_attack = shield.shield_removeattack(deattacker.GetComponentInParent<enemy>().this_enemy.shield_list, attack, element, launcher_form.player);//伤害结算，盾牌结算
                launcher.pain_UI(deattacker, shielded_attack, element);
                my_create_function.element_buff_detection(deattacker.GetComponentInParent<enemy>().this_enemy.creature_gameobject, shielded_attack, element, 0.2f);
                deattacker.GetComponentInParent<enemy>().this_enemy.hp -= shielded_attack;
            }
            else
            {
                // Reached when the target has neither a player_s nor an enemy component in its
                // parents. No damage is dealt.
                Debug.LogWarning("未知伤害");
            }
        }

    }
    #region 类extra
    /// <summary>
    /// Plain data for one skill entry; no logic reads these fields here.
    /// </summary>
    public class skills
    {
        public int id;
        public string name = "";
        public int cd;//1000为一秒，
        public int time;
    }//技能数据
    /// <summary>
    /// Upgrade values for the player's weapons. Only get_blood is read in this file, through
    /// arm.instance.this_zengyi in pain's lifesteal step.
    /// </summary>
    public class armzengyi//增幅数据
    {
        public float attack;//攻击力变化值
        public float attackspeed;//攻击速度变化值
        public float ballspeed;//弹速变化值
        public int poison;//中毒
        public float repel;//击退距离变化值
        public float get_blood;//吸血比率
        public int through_num;//穿插次数
        public float duringtime_default;//使用时间（如火焮），初始值
        public float model_add;//武器体积
        public float launcher_count;//召唤武器或CD器的上限
        public float launcher_recovery_speed;//武器或CD器的恢复速度（单位：个/秒 单位时间： Player.FixedUpdate（速度为0.02s））
        public bool bleed;//流血
        public float bow_storage_power_speed;//弓蓄力速度
    }
    /// <summary>
    /// Upgrade values for the player's own stats; nothing here reads them.
    /// </summary>
    public class playerzengyi//增加主角数值
    {
        public float maxhp;//最大生命值,倍率
        public float maxhp_value;//最大生命值，数值
        public float movespeed;//移动速度变化值
        public float gang_air_remove_attack;//蜀王随缘减少的伤害
        public float camera_size;//视野提高
    }
    /// <summary>
    /// Stat changes for enemies; plain data with no logic here.
    /// </summary>
    public class enemyzengyi//增加敌人数值
    {
        public float attack;//攻击力变化值
        public float attackspeed;//攻击速度变化值
        public float ballspeed;//弹速变化值
        public int poison;//中毒
        public float movespeed;//移动速度变化值
    }
    /// <summary>
    /// Stat changes for summons; plain data with no logic here.
    /// </summary>
    public class summonzengyi//召唤物增幅属性
    {
        public float attack;//攻击力变化值
        public float attackspeed;//攻击速度变化值
        public float ballspeed;//弹速变化值
        public int poison;//中毒
        public float movespeed;//移动速度变化值
        public float lifetime;//生存时间变化值
        public float lifetime_value;//生命值
        public float maxhp_value;//生命值
    }
    /// <summary>
    /// One damage multiplier for one element, not an absorbing pool: shield_num scales incoming
    /// damage of its shield_type. Below 1 reduces damage and above 1 increases it.
    /// </summary>
    public class shield//盾牌类
    {
        public float shield_num;
        public elements shield_type;
        public shield(float _shield_num, elements _shield_type)
        {
            shield_num = _shield_num;
            shield_type = _shield_type;
        }
        /// <summary>
        /// Adds change_shield_num to every existing entry of the same element. A new entry is
        /// created only when none matches.
        /// </summary>
        public static void change_shield(List<shield> shield_list, float change_shield_num, elements _shield_type)//改变护盾属性
        {
            bool need_new_shield = true;
            foreach (shield var in shield_list)
            {
                if (_shield_type == var.shield_type)
                {
                    var.shield_num += change_shield_num;
                    need_new_shield = false;
                }
            }
            if (need_new_shield)
            {
                // A new entry starts from the neutral multiplier 1. For example, a change of -0.3
                // on a list with no fire entry creates a fire shield of 0.7.
                shield_list.Add(new shield(1f + change_shield_num, _shield_type));
            }
        }
        /// <summary>
        /// Multiplies attack by every entry whose element matches and returns the result. Other
        /// elements pass unchanged, and an empty list returns attack as is.
        /// </summary>
        public static float shield_removeattack(List<shield> shield_list, float attack, elements element, launcher_form launcherform)//伤害结算
        {
            // With skill 93, wood damage dealt by the player (launcher_form.player, used when
            // enemies are hit) skips all enemy shields.
            if (element == elements.wood && launcherform == launcher_form.player && skill.instance.select_deskills.Contains(93))//特殊机制，主角木属性不触发盾牌
            {
                return attack;
            }
            // Duplicate entries for one element compound. Two water entries of 0.5 turn 10 water
            // damage into 2.5.
            foreach (shield var in shield_list)
            {
                if (var.shield_type == element)
                {
                    attack *= var.shield_num;
                }
            }
            return attack;
        }
        /// <summary>
        /// Returns the multiplier of the first matching entry only. Unlike shield_removeattack, it
        /// does not combine duplicates.
        /// </summary>
        public static float shield_find_element_num(List<shield> shield_list, elements element)
        {
            foreach (shield var in shield_list)
            {
                if (element == var.shield_type)
                {
                    return var.shield_num;
                }
            }
            // 1 means no shield effect for that element, matching the start value change_shield
            // uses.
            return 1;
        }
    }
    /// <summary>
    /// Per-element damage amounts that extra_pain applies separately. Elements left at 0 are
    /// skipped.
    /// </summary>
    public class extra_attack
    {
        public float wood_attack;
        public float water_attack;
        public float fire_attack;
        public float physical_attack;
        public float thunder_attack;
        public float ice_attack;
        /// <summary>
        /// extra_pain neither copies nor reads this field.
        /// </summary>
        public float real_attack;

        public extra_attack()
        {
            wood_attack = 0;
            water_attack = 0;
            fire_attack = 0;
            physical_attack = 0;
            thunder_attack = 0;
            ice_attack = 0;
            real_attack = 0;
        }
    }//额外攻击类
    #endregion

    /// <summary>
    /// Maps an item rank to its display colour, either as a rich-text hex string or as a Unity
    /// Color.
    /// </summary>
    public static class rank_color
    {
        /// <summary>
        /// Returns an RGBA hex string with full alpha. White, and any rank not listed, share the
        /// default colour.
        /// </summary>
        public static string get_rank_color_string_hexadecimal(ranks _rank)
        {
            switch (_rank)
            {
                case ranks.green:
                    return "#6cc96eff";
                case ranks.blue:
                    return "#859dc2ff";
                case ranks.pink:
                    return "#e19ab0ff";
                case ranks.gold:
                    return "#dcc674ff";
                case ranks.red:
                    return "#e48572ff";
                case ranks.white:
                default:
                    return "#d5dadaff";
            }
        }
        /// <summary>
        /// Each two-digit hex pair is converted to an int, turned into text, parsed back to a float
        /// and divided by 255. A pair of ff would give 1. The RGB pairs match those in
        /// get_rank_color_string_hexadecimal, and alpha is left at Color's default.
        /// </summary>
        public static Color get_rank_color(ranks _rank)
        {
            switch (_rank)
            {
                case ranks.green:
                    return new Color(float.Parse(System.Convert.ToInt32("6c", 16).ToString()) / 255f, float.Parse(System.Convert.ToInt32("c9", 16).ToString()) / 255f, float.Parse(System.Convert.ToInt32("6e", 16).ToString()) / 255f);
                case ranks.blue:
                    return new Color(float.Parse(System.Convert.ToInt32("85", 16).ToString()) / 255f, float.Parse(System.Convert.ToInt32("9d", 16).ToString()) / 255f, float.Parse(System.Convert.ToInt32("c2", 16).ToString()) / 255f);
                case ranks.pink:
                    return new Color(float.Parse(System.Convert.ToInt32("e1", 16).ToString()) / 255f, float.Parse(System.Convert.ToInt32("9a", 16).ToString()) / 255f, float.Parse(System.Convert.ToInt32("b0", 16).ToString()) / 255f);
                case ranks.gold:
                    return new Color(float.Parse(System.Convert.ToInt32("dc", 16).ToString()) / 255f, float.Parse(System.Convert.ToInt32("c6", 16).ToString()) / 255f, float.Parse(System.Convert.ToInt32("74", 16).ToString()) / 255f);
                case ranks.red:
                    return new Color(float.Parse(System.Convert.ToInt32("e4", 16).ToString()) / 255f, float.Parse(System.Convert.ToInt32("85", 16).ToString()) / 255f, float.Parse(System.Convert.ToInt32("72", 16).ToString()) / 255f);
                case ranks.white:
                default:
                    return new Color(float.Parse(System.Convert.ToInt32("d5", 16).ToString()) / 255f, float.Parse(System.Convert.ToInt32("da", 16).ToString()) / 255f, float.Parse(System.Convert.ToInt32("da", 16).ToString()) / 255f);
            }

        }
    }
    /// <summary>
    /// Progress record for one achievement, with a static table of the target each id needs.
    /// </summary>
    public class achievements
    {
        public int id;
        public bool is_complete;
        public int now_progress;
        public int max_progress;
        public bool is_get_reward;
        /// <summary>
        /// max_progress starts at 1 so a new record needs a single step until max_process_dual sets
        /// its real target.
        /// </summary>
        public achievements()
        {
            id = 0;
            is_complete = false;
            now_progress = 0;
            max_progress = 1;
            is_get_reward = false;
        }
        /// <summary>
        /// Matches the ids 1 to 14 handled in max_process_dual.
        /// </summary>
        public static int achievement_num = 14;
        /// <summary>
        /// Sets max_progress from each entry's id and overwrites any stored value. For example, id
        /// 6 gets 60 and id 8 gets 8. is_complete and now_progress are left untouched.
        /// </summary>
        public static void max_process_dual(List<achievements> data)
        {
            foreach (achievements var in data)
            {
                switch (var.id)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 9:
                    case 10:
                    case 13:
                    case 14:
                        var.max_progress = 1;
                        break;
                    case 4:
                    case 7:
                        var.max_progress = 30;
                        break;
                    case 5:
                        var.max_progress = 10;
                        break;
                    case 6:
                        var.max_progress = 60;
                        break;
                    case 8:
                        var.max_progress = 8;
                        break;
                    case 11:
                        var.max_progress = 50;
                        break;
                    case 12:
                        var.max_progress = 5;
                        break;
                    // Ids outside 1 to 14 keep whatever max_progress they already had.
                    default:
                        break;
                }
            }
        }
    }//成就类
    /// <summary>
    /// Plain data tying a code string to an id and a count; no logic here.
    /// </summary>
    public class reward_code
    {
        public string code;
        public int id;
        public int num;
    }//兑换码类
}
