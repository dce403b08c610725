/*
 * A walking summon that, after a short start-up, moves and strikes a nearby target directly
 * instead of firing a projectile. Its hits deal wood damage and apply poison and shackles.
 * behaviour adds 0.02 to its timers on each call. Once the start timer passes about 0.83, it
 * switches the animator to start and enables movement. After that, it calls to_attack whenever the
 * attack timer exceeds the attack interval shortened by the bonus.
 */
using System;
using UnityEngine;
//小树妖：攻击有中毒和束缚效果
namespace gameobjects
{
    public class xiaoshuyao : summonclass
    {
        //存储召唤物数量
        public static int summon_num;
        //开始运动之前，需要播放1秒的动画
        private float timer = 0;
        private bool can_move = false;

        /// <summary>
        /// Every construction raises the shared static summon_num by one.
        /// </summary>
        public xiaoshuyao(int _id, GameObject summon_gameobject) : base()
        {
            id = _id;
            name = "小树妖";
            this.maxhp = 50;
            this.hp = this.maxhp;
            this.movespeed = 30;
            this.recovery = 0;
            this.creature_gameobject = summon_gameobject;
            this.invincible = false;
            this.attack = 2;
            this.attackspeed = 3f;
            this.ballspeed = 40;
            this.duringtime = 4;
            this.life_time = 15f;
            this.detection_range = 100;
            is_follow_player = false;
            poison = 1;
            element = elements.wood;
            summon_num += 1;
        }
        //攻击方式
        public override void to_attack(GameObject this_gameobject, GameObject luancher_gameobject, GameObject target, summonzengyi this_zengyi)
        {
            // Damage is attack * (1 + bonus), so an attack of 2 with a 0.5 bonus gives 3 before
            // the target's shields reduce it.
            float real_damage = this.attack * (1 + this_zengyi.attack);

            //护盾减伤和全屏效果加成
            real_damage = shield.shield_removeattack(target.GetComponentInParent<enemy>().this_enemy.shield_list, real_damage, this.element, launcher_form.player);

            target.GetComponentInParent<enemy>().this_enemy.hp -= real_damage;
            // The hit effect is spawned half a unit below the target and destroyed after 2
            // seconds.
            UnityEngine.Object.Destroy(
                UnityEngine.Object.Instantiate(luancher_gameobject, target.transform.position - new Vector3(0, 0.5f, 0), Quaternion.identity),
                2f);//子弹碰撞动画(在对方)
            launcher.pain_UI(target, real_damage, this.element);

            //为目标增添debuff效果
            buff.add_buff(target.GetComponentInParent<enemy>().this_enemy.buff_list, buff_type.poison, launcher_form.player);
            buff.add_buff(target.GetComponentInParent<enemy>().this_enemy.buff_list, buff_type.shackles, launcher_form.player);

            //与武器不同，召唤攻击攻击对象是自己，因此伤害判定较为简单
        }

        public override void to_skill(summon summon_script)
        {
        }

        //开始之前数秒会先播放动画
        public override void behaviour(GameObject this_gameobject, summonzengyi this_zengyi, GameObject target, GameObject luancher_gameobject)
        {
            timer += 0.02f;
            // At 0.02 per call, the timer first exceeds 0.8333333 on about the 42nd call.
            if (!can_move && timer > 0.8333333f)//1秒left
            {
                this.creature_gameobject.GetComponent<Animator>().SetBool("start", true);
                can_move = true;
            }
            if (can_move)
            {
                this_gameobject.GetComponent<summon>().move();
            }
            if (target != null && Vector2.Distance(this_gameobject.transform.position, target.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                // The bonus shortens the interval proportionally: 3 seconds with a 0.2 bonus gives
                // 2.4, which is about 120 calls of 0.02 between strikes.
                if (attackspeed_time > attackspeed - attackspeed * this_zengyi.attackspeed)
                {
                    this.to_attack(this_gameobject, luancher_gameobject, target, this_zengyi);
                    attackspeed_time = 0f;
                }
            }


        }
    }
}
