/*
 * Defines a fire-element summon whose constructor fixes its stats and whose behaviour method is
 * called repeatedly, adding 0.02 to its timers on each call. Behaviour starts the spawn animation
 * after a delay, moves the summon while can_move is set, and counts an attack cooldown only while
 * a target is within detection range. Each attack faces the sprite toward the target, halts
 * movement, and starts a coroutine on the summon component. That coroutine later performs a sector
 * attack and restores movement, so can_move is the shared state that pauses walking during an
 * attack.
 */
using System.Collections;
using System.Collections.Generic;//导入List
using UnityEngine;

namespace gameobjects
{
    /// <summary>
    /// Summon就是召唤物，服务于召唤师
    /// </summary>
    public class huodou_summon : summonclass
    {
        //控制和角色同步动作的计时器
        private float timer;
        /// <summary>
        /// Cleared by to_attack and set again when the start animation fires or the attack
        /// coroutine ends; gates each call to move.
        /// </summary>
        public bool can_move;
        /// <summary>
        /// Shared by all instances; each constructor call adds one.
        /// </summary>
        public static int summon_num;
        public huodou_summon(
            int _id,
            GameObject summon_gameobject
            ) :
            base(
            )
        {
            id = _id;
            name = "祸斗";
            maxhp = 400f;
            hp = maxhp;
            movespeed = 30;
            recovery = 0;
            creature_gameobject = summon_gameobject;
            invincible = false;
            attack = 9;
            attackspeed = 4;
            ballspeed = 30;
            duringtime = 4;
            element = elements.fire;
            life_time = 40;
            detection_range = 100f;
            is_follow_player = false;
            summon_num++;
        }
        public override void to_attack(GameObject this_gameobject
            , GameObject luancher_gameobject, GameObject target, summonzengyi this_zengyi)
        {
            // Reads the starting scale from the summon component, so a flip sets x to plus or
            // minus that value instead of compounding earlier flips.
            Vector3 local_scale = this_gameobject.GetComponent<summon>().start_localscale;
            //控制贴图翻转
            if (target.transform.position.x - this_gameobject.transform.position.x < 0)
            {
                creature_gameobject.transform.localScale
                    = new Vector3(-local_scale.x, local_scale.y, local_scale.z);
            }
            else
            {
                creature_gameobject.transform.localScale
                    = new Vector3(local_scale.x, local_scale.y, local_scale.z);
            }
            can_move = false;
            creature_gameobject.GetComponent<Animator>().SetBool("attack", true);
            // Runs on the summon component, so it continues across later behaviour calls while
            // can_move stays false.
            this_gameobject.GetComponent<summon>().StartCoroutine(continue_attack(this_gameobject, luancher_gameobject, target, this_zengyi));
        }

        public override void to_skill(summon summon_script)
        {

        }
        public override void behaviour(GameObject this_gameobject, summonzengyi this_zengyi, GameObject target, GameObject luancher_gameobject)
        {
            timer = timer + 0.02f;
            // After about 1.33 s (4/3) of spawn animation, the summon plays "start" once and
            // begins moving; later stops (an attack, the death animation) are left to their
            // own code.
            if (!creature_gameobject.GetComponent<Animator>().GetBool("start") && timer > 4.0f / 3.0f)
            {
                creature_gameobject.GetComponent<Animator>().SetBool("start", true);
                can_move = true;
            }
            if (can_move == true)
            {
                this_gameobject.GetComponent<summon>().move();
            }
            if (target != null && Vector2.Distance(this_gameobject.transform.position, target.transform.position) < detection_range)
            {
                attackspeed_time = attackspeed_time + 0.02f;
                // The threshold shrinks with the bonus: attackspeed 4 and a bonus of 0.25 give 4 -
                // 1 = 3, which is passed after about 150 calls.
                if (attackspeed_time > attackspeed - attackspeed * this_zengyi.attackspeed)
                {
                    to_attack(this_gameobject, luancher_gameobject, target, this_zengyi);
                    attackspeed_time = 0;
                }
            }
        }

        private IEnumerator continue_attack(GameObject this_gameobject, GameObject luancher_gameobject, GameObject target, summonzengyi this_zengyi)
        {
            // The hit lands a third of a second into the attack animation; the flag and movement
            // are restored a third of a second later.
            yield return new WaitForSeconds(1.0f / 3.0f);
            sector_attack(this_gameobject, luancher_gameobject, target, this_zengyi, new Vector3(0, 0.5f, 0));
            yield return new WaitForSeconds(1.0f / 3.0f);
            creature_gameobject.GetComponent<Animator>().SetBool("attack", false);
            can_move = true;

        }
    }

}
