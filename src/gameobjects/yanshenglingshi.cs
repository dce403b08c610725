/*
 * A summon that follows the player and shoots projectiles at a target within detection range. It
 * adds 0.02 per call toward a 0.2 interval and fires through the shared attack helpers in
 * summonclass.
 */
using UnityEngine;
//衍生灵石：跟随玩家，对范围内的目标进行远程攻击
namespace gameobjects
{
    public class yanshenglingshi : summonclass
    {
        /// <summary>
        /// One hit point and zero movement speed. is_follow_player is true.
        /// </summary>
        public yanshenglingshi(int _id, GameObject summon_gameobject) : base()
        {
            id = _id;
            name = "衍生灵石";
            this.maxhp = 1;
            this.hp = 1;
            this.movespeed = 0;
            this.recovery = 0;
            this.creature_gameobject = summon_gameobject;
            this.invincible = false;
            this.attack = 1.5f;
            this.attackspeed = 0.2f;
            this.ballspeed = 30;
            this.duringtime = 1;
            this.element = elements.physical;
            this.life_time = 10f;
            this.detection_range = 100;
            is_follow_player = true;
        }
        //攻击方式
        public override void to_attack(GameObject this_gameobject, GameObject luancher_gameobject, GameObject target, summonzengyi this_zengyi)
        {
            //技能（狙击手）扇形攻击
            if (skill.instance.select_deskills.Contains(135) && player_s.instance.this_player.id == 5 && id == 1)//召唤物技能
            {
                // With skill 135 selected, character id 5 and summon id 1, it fires the three-way
                // spread instead of a single shot. Either way, the shots start half a unit above
                // the summon.
                sector_attack(this_gameobject, luancher_gameobject, target, this_zengyi, new Vector3(0, 0.5f, 0));
            }
            else
            {
                ordinary_attack(this_gameobject, luancher_gameobject, target, this_zengyi, new Vector3(0, 0.5f, 0));
            }

        }

        public override void to_skill(summon summon_script)
        {
        }

        public override void behaviour(GameObject this_gameobject, summonzengyi this_zengyi, GameObject target, GameObject luancher_gameobject)
        {
            if (target != null && Vector2.Distance(this_gameobject.transform.position, target.transform.position) < detection_range)
            {
                // The interval here is shortened only by skill 136 for character id 5, not by the
                // summonzengyi bonus.
                attackspeed_time += 0.02f;
                //为召唤物叠加攻速
                float attack_speed_adding = 0;
                //技能(狙击手)：召唤攻速增益增加攻击速度
                if (skill.instance.select_deskills.Contains(136) && player_s.instance.this_player.id == 5)
                {
                    // A quarter is taken off the interval: 0.2 - 0.05 = 0.15 seconds between
                    // shots.
                    attack_speed_adding = attackspeed / 4;
                    Debug.Log("wozai");
                }
                if (attackspeed_time > attackspeed - attack_speed_adding)
                {
                    to_attack(this_gameobject, luancher_gameobject, target, this_zengyi);
                    attackspeed_time = 0f;
                }
            }

        }
    }
}
