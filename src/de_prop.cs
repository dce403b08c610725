/*
 * Passive-item asset whose static get_de_prop applies the effect for an id directly to the live
 * singletons arm.instance, player_s.instance and skill.instance.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "自定义/新物品/新被动道具",fileName = "新被动道具")]
public class de_prop : item
{
    /// <summary>
    /// Fixes the item type so every passive asset reports itself as de_prop.
    /// </summary>
    public de_prop()
    {
        this.itemtype = item_type.de_prop;
    }

    /// <summary>
    /// Effects stack: calling twice with the same id applies the effect twice. Ids without a case
    /// do nothing.
    /// </summary>
    public static void get_de_prop(int id)
    {
        switch (id)
        {
            case 1:
                arm.instance.storage_attack += 0.1f;
                break;
            // Raises the chance of one extra crossbow shot per burst used by crossbow_attack.
            case 2:
                arm.instance.shenji_extra_attacktimes_probability += 0.1f;
                break;
            case 3:
                skill.instance.poison_enable = true;
                break;
            // Adds 20 fire charges. Each spawned non-fire projectile spends one to turn fire.
            case 4:
                arm.instance.fire_attack_num += 20;
                break;
            case 5:
                player_s.instance.this_player.kill_recovery += 2;
                break;
            case 6:
                skill.instance.wanhua_skill_attack += 5;
                break;
            case 7:
                gameobjects.shield.change_shield(player_s.instance.this_player.shield_list, -0.1f,
                    gameobjects.elements.wood);
                break;
            case 8:
                player_s.instance.this_player.attack_to_attacker += 5;
                break;
            case 9:
                arm.instance.this_zengyi.attack += 0.05f;
                break;
            case 10:
                player_s.instance.this_zengyi.maxhp_value += 10;
                player_s.instance.achievement_add(8);
                break;
            case 11:
                player_s.instance.this_zengyi.movespeed += 0.05f;
                break;
            // Depends on the current character: player id 1 and player id 4 get different bonuses,
            // and any other id gets nothing.
            case 12:
                if (player_s.instance.id == 1)
                {
                    skill.instance.fengu_skill_attack_zengyi += 0.1f;
                }

                if (player_s.instance.id == 4)
                {
                    skill.instance.fengu_axe_skill_attack += 5;
                }

                break;
            case 13:
                player_s.instance.tianshu_book_bool = true;
                break;
            case 14:
                player_s.instance.huodou_yaohunshi_bool = true;
                break;
            case 15:
                player_s.instance.player_summonzengyi.lifetime_value += 6;
                player_s.instance.player_summonzengyi.maxhp_value += 10;
                break;
            case 16:
                player_s.instance.this_zengyi.maxhp_value -= 15;
                player_s.instance.player_summonzengyi.lifetime_value += 4;
                player_s.instance.player_summonzengyi.attack += 0.1f;
                break;
            case 17:
                gameobjects.shield.change_shield(player_s.instance.this_player.shield_list, -0.6f,
                    gameobjects.elements.ice);
                gameobjects.shield.change_shield(player_s.instance.this_player.shield_list, -0.6f,
                    gameobjects.elements.water);
                player_s.instance.this_zengyi.movespeed += 0.1f;
                arm.instance.this_zengyi.attack += 0.1f;
                break;
            // Ids 18 and 19 both speed up bow charging in bow_attack, by 0.1 and 0.15 of the base
            // rate.
            case 18:
                arm.instance.this_zengyi.bow_storage_power_speed += 0.1f;
                break;
            case 19:
                arm.instance.this_zengyi.bow_storage_power_speed += 0.15f;
                break;
            // Trades all max HP above 1 for attack bonus at 0.01 per point. For example, maxhp 101
            // adds 1.0 (+100% of base attack), then maxhp becomes 1.
            case 20:
                    arm.instance.this_zengyi.attack += (player_s.instance.this_player.maxhp-1)/100;
                    player_s.instance.this_player.maxhp = 1;
                break;
        }
    }
}
