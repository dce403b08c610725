using UnityEngine;

/// <summary>
/// 近身武器（战斧、武刃）的挥砍判定。挥砍动画开着武器的触发器，碰到的敌人各受一次伤害；
/// enemy.denear_attack 记下已受的这一下，由 arm.near_attack_animation_reset 或 player.reset_combo_fast_sword 复位。
/// </summary>
public class near_arm_object : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Enemy") || collision.GetComponentInParent<enemy>().denear_attack)
        {
            return;
        }
        enemy this_enemy = collision.GetComponentInParent<enemy>();
        this_enemy.denear_attack = true;
        arm this_arm = arm.instance;
        arm_object this_armobject = this_arm.this_armobject;
        // 武刃每段连击按各自的倍率
        float combo_multiple = 1;
        if (this_armobject.arm_type == gameobjects.arm_types.fast_sword)
        {
            combo_multiple = this_arm.combo == 1 ? this_armobject.fast_sword_attack_combo1 : this_arm.combo == 2 ? this_armobject.fast_sword_attack_combo2 : this_armobject.fast_sword_attack_combo3;
        }
        gameobjects.launcherclass hit = new gameobjects.launcherclass();
        hit.attacker = GameObject.Find("player");
        hit.id = this_armobject.id;
        hit.attack = (this_armobject.attack + this_arm.this_zengyi.attack * this_armobject.attack) * combo_multiple;
        hit.crit = this_arm.crit;
        hit.crit_probability = this_armobject.element == gameobjects.elements.physical ? this_arm.crit_probability : 0;
        hit.element = this_armobject.element;
        hit.launcherform = gameobjects.launcher_form.player;
        hit.this_extra_attack = player_s.instance.this_extra_attack;
        hit.poison = this_armobject.poison + this_arm.this_zengyi.poison;
        hit.burn = this_armobject.burn;
        hit.slow = this_armobject.slow;
        hit.unstrong = this_armobject.unstrong;
        hit.palsy = this_armobject.palsy;
        hit.shackles = this_armobject.shackles;
        hit.parasitic = this_armobject.parasitic;
        hit.bleed = this_armobject.bleed || this_arm.this_zengyi.bleed;
        launcher.pain_UI(collision.gameObject, hit.pain(collision), hit.element);
        gameobjects.launcherclass.extra_pain(collision.gameObject, hit.this_extra_attack, hit.launcherform);
        // 同弹道：不能移动的、树妖和首领不被击退
        if (this_enemy.this_enemy.can_move_in_game && this_enemy.this_enemy.id != 16 && this_enemy.this_enemy.enemy_type != gameobjects.enemy_types.boss)
        {
            this_enemy.repel(this_armobject.arm_type);
        }
    }
}
