/*
 * Turns a held UI button into a flag that FixedUpdate reads each physics step. While it is set,
 * each step calls arm.instance.attack, or use_no_point_prop while such a prop is active. On
 * release a magic_stone weapon stops its attack and the arm's audio. A bow with bow_attack_bool
 * above zero fires bow_attack_time arrows, resets its charge, raises player move speed and hides
 * the charge bar.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//攻击按钮
public class attack_button : Button
{
    /// <summary>
    /// Set on pointer down and cleared on pointer up, so holding the button repeats the action on
    /// every physics step.
    /// </summary>
    public bool is_click;

    public override void OnPointerDown(PointerEventData eventData)
    {
        is_click = true;
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        is_click = false;
        // The two weapon checks are independent, so a weapon matching neither type does nothing on
        // release.
        if (arm.instance.this_armobject.arm_type == gameobjects.arm_types.magic_stone)
        {
            arm.instance.magic_start_attack = false;
            GameObject.Find("arm").GetComponent<AudioSource>().Stop();
        }
        if (arm.instance.this_armobject.arm_type == gameobjects.arm_types.bow)
        {
            //计算伤害发射
            if (arm.instance.bow_attack_bool > 0)
            {
                
                //发射箭矢，issecond表示这是第几支箭-1
                for (int i = 0; i < arm.instance.this_armobject.bow_attack_time; i++)
                {
                    arm_object.bow_attack(arm.instance.this_armobject, arm.instance.launcher_create_point, arm.instance.this_zengyi, player_s.instance.right_handle, arm.instance.crit, arm.instance.crit_probability, arm.instance.storage_attack, i);
                }
                arm.instance.this_armobject.storage_power_time = 0;
                arm.instance.bow_attack_bool = 0;
                // Move speed rises by only 0.1 when deskill 26 is selected.
                if (skill.instance.select_deskills.Contains(26))
                {
                    player_s.instance.this_zengyi.movespeed += 0.1f;
                }
                else
                {
                    player_s.instance.this_zengyi.movespeed += 0.3f;
                }
                arm.instance.arm_animator.SetBool("is_storage_power", false);
                player_s.instance.bow_slider.gameObject.SetActive(false);//设置蓄力条不可见
            }
        }
    }

    private void FixedUpdate()
    {
        if (is_click)
        {
            if (!player_s.instance.is_use_no_point_prop)//不是在使用无落脚点道具中
            {
                arm.instance.attack();
            }
            else
            {
                player_s.instance.now_no_point_prop.use_no_point_prop();
            }
            
        }
    }
}
