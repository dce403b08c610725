/*
 * Base class for summoned creatures. It holds their combat stats and status-effect flags, declares
 * the behaviour, to_skill and to_attack hooks each summon fills in, and provides two shared ranged
 * attacks. ordinary_attack spawns one projectile from the launcher prefab aimed at the target, and
 * sector_attack spawns three spread 20 degrees apart. Both copy the summon's attack and ball
 * speed, scaled by the summonzengyi bonuses, plus its debuff flags and element, onto the
 * projectile's launcher component. Both also add extra damage for certain selected skills when the
 * player's character id is 5 and the summon's id is 1.
 */
using UnityEngine;

namespace gameobjects
{
    //召唤物体的类
    public abstract class summonclass : creature
    {
        //召唤物的攻击
        public float attack;
        //召唤物的攻速(每多少秒进行一次循环
        public float attackspeed;

        //召唤物进行动作的间隔
        public float skillcd;

        //弹道速度
        public float ballspeed;

        //弹道时间，由于弹道是通过rigidbody的velocity的方法，因此第一次碰撞开始计算后，这个时间后弹道消失
        public float duringtime;

        public float crit = 2f;

        public float crit_probability;
        /// <summary>
        /// Copied onto every projectile. In ordinary_attack, skill 139 can replace it with thunder.
        /// </summary>
        public elements element;


        public float life_time;
        /// <summary>
        /// The subclass behaviours attack only while the target is closer than this distance.
        /// </summary>
        public float detection_range;
        public bool is_follow_player;

        /// <summary>
        /// Base poison stacks. A projectile receives poison only when this is non-zero, and then
        /// gets this value plus the bonus's poison.
        /// </summary>
        public int poison;
        /// <summary>
        /// Each flag from here down is copied onto a projectile as true when set. A false flag
        /// leaves the projectile's value as the prefab has it.
        /// </summary>
        public bool unstrong;
        public bool burn;
        public bool slow;
        public bool palsy;
        public bool shackles;
        public bool parasitic;
        public bool bleed;


        /// <summary>
        /// 行为
        /// </summary>
        /// <param name="this_gameobject"></param>
        /// <param name="this_zengyi"></param>
        /// <param name="target"></param>
        /// <param name="luancher_gameobject"></param>
        public abstract void behaviour(GameObject this_gameobject, summonzengyi this_zengyi, GameObject target, GameObject luancher_gameobject);

        /// <summary>
        /// Both summons in this code leave this method empty.
        /// </summary>
        public abstract void to_skill(summon summon_script);
        /// <summary>
        /// 攻击方式
        /// 根据传入对象类和发射物对象与目标进行攻击
        /// 这里不含有其他类型的攻击
        /// </summary>
        /// <param name="this_gameobject"></param>
        /// <param name="luancher_gameobject"></param>
        /// <param name="target"></param>
        /// <param name="this_zengyi"></param>
        public abstract void to_attack(GameObject this_gameobject, GameObject luancher_gameobject, GameObject target, summonzengyi this_zengyi);

       
        //普通远程攻击
        //参数
        //1.攻击对象，用于计算
        //2.发射器
        //3.目标
        //4.食用增益
        //5.偏移
        public void ordinary_attack(GameObject this_object, GameObject launcher_object, GameObject target, summonzengyi thiszengyi, Vector3 attack_off)
        {
            // The projectile starts at the summon's position shifted by attack_off, for example
            // half a unit upward for subclasses that pass (0, 0.5, 0).
            GameObject created_launcher = GameObject.Instantiate(launcher_object, this_object.transform.position + attack_off, Quaternion.identity);
            launcher created_launcher_script = created_launcher.GetComponent<launcher>();
            Vector2 target_position = target.transform.position;
            // Vector2.Angle returns an unsigned angle from 0 to 180 degrees, so a target below and
            // to the left at offset (-1, -1) first gives 135.
            float angle = Vector2.Angle(new Vector2(target_position.x - created_launcher.transform.position.x, target_position.y - created_launcher.transform.position.y), Vector2.right);
            //解决公式线性问题
            if (target_position.y < created_launcher.transform.position.y)
            {
                // Flipping the sign for targets below turns that 135 into -135, covering the full
                // -180 to 180 range for both rotation and direction.
                angle = -angle;
            }
            created_launcher.transform.eulerAngles = new Vector3(0f, 0f, angle);
            // The direction passes (1, 0) and the same angle used for the sprite rotation to
            // vector_rotate, so flight and drawn orientation use one angle.
            created_launcher_script.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1,0), angle);
            created_launcher_script.this_launcher.attacker = this_object.gameObject;
            // attack + bonus * attack equals attack * (1 + bonus): an attack of 1.5 with a bonus
            // of 0.2 gives 1.8. Speed is scaled the same way.
            created_launcher_script.this_launcher.attack = attack + thiszengyi.attack * attack;
            created_launcher_script.this_launcher.speed = ballspeed + thiszengyi.ballspeed * ballspeed;
            created_launcher_script.this_launcher.id = id;
            // launcher_way summon and launcherform player record the shot as a player-side summon
            // projectile.
            created_launcher_script.this_launcher.launcher_way = launcher_ways.summon;
            // duringtime is copied unchanged, and no bonus scales it.
            created_launcher_script.this_launcher.duringtime = duringtime;
            created_launcher_script.this_launcher.launcherform = launcher_form.player;
            // The projectile is drawn with the same material as the player character's sprite.
            created_launcher.GetComponent<SpriteRenderer>().material = player_s.instance.this_player.creature_gameobject.GetComponent<SpriteRenderer>().material;
            if (poison != 0)
            {
                created_launcher_script.this_launcher.poison = poison + thiszengyi.poison;
            }
            if (burn)
            {
                created_launcher_script.this_launcher.burn = true;
            }
            if (slow)
            {
                created_launcher_script.this_launcher.slow = true;
            }
            if (unstrong)
            {
                created_launcher_script.this_launcher.unstrong = true;
            }
            if (palsy)
            {
                created_launcher_script.this_launcher.palsy = true;
            }
            if (shackles)
            {
                created_launcher_script.this_launcher.shackles = true;
            }
            if (parasitic)
            {
                created_launcher_script.this_launcher.parasitic = true;
            }

            if (bleed)
            {
                created_launcher_script.this_launcher.bleed = true;
            }

            //额外技能
            //狙击手，召唤物不仅获得原本的攻击范围加成，还额外增加一点伤害
            if (skill.instance.select_deskills.Contains(137) && player_s.instance.this_player.id == 5 && id == 1)//召唤物技能
            {
                // Skill 137 adds 1 before skill 134 doubles the attack. With both skills, 1.8
                // becomes (1.8 + 1) * 2 = 5.6 rather than 4.6, so swapping the two blocks changes
                // the result.
                created_launcher_script.this_launcher.attack += 1;
            }
            //大豪杰的技能：召唤的伤害翻倍（共同的伤害）
            if (skill.instance.select_deskills.Contains(134) && player_s.instance.this_player.id == 5 && id == 1)//召唤物技能
            {
                created_launcher_script.this_launcher.attack *= 2;
            }
            // The element is set after the damage bonuses and before the skill 139 check. That
            // check has to come later so it can override the element with thunder.
            created_launcher_script.this_launcher.element = element;

            //技能：“法师”大豪杰加成，召唤物的闪电攻击
            if (skill.instance.select_deskills.Contains(139) && player_s.instance.this_player.id == 5 && id == 1)//召唤物技能
            {
                created_launcher_script.this_launcher.element=elements.thunder;
            }

        }

        /// <summary>
        /// 辐射远程攻击
        /// </summary>
        /// <param name="this_object"></param>
        /// <param name="launcher_object"></param>
        /// <param name="target"></param>
        /// <param name="thiszengyi"></param>
        /// <param name="attack_off"></param>
        public void sector_attack(GameObject this_object, GameObject launcher_object, GameObject target, summonzengyi thiszengyi, Vector3 attack_off)
        {
            // Each pass repeats the full projectile setup; only the rotation differs, at angle -
            // 20, angle and angle + 20 degrees.
            for (int ii = 0; ii < 3; ii++)
            {
                GameObject created_launcher = GameObject.Instantiate(launcher_object, this_object.transform.position + attack_off, Quaternion.identity);
                launcher created_launcher_script = created_launcher.GetComponent<launcher>();
                Vector2 target_position = target.transform.position;
                float angle = Vector2.Angle(new Vector2(target_position.x - created_launcher.transform.position.x, target_position.y - created_launcher.transform.position.y), Vector2.right);
                //解决公式线性问题
                if (target_position.y < created_launcher.transform.position.y)
                {
                    angle = -angle;
                }

                //修正攻击方向
                if (ii == 0)
                {
                    created_launcher.transform.eulerAngles = new Vector3(0f, 0f, angle - 20);
                    created_launcher_script.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), angle -20);
                }
                else if (ii == 1)
                {
                    created_launcher.transform.eulerAngles = new Vector3(0f, 0f, angle);
                    created_launcher_script.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), angle);

                }
                else if (ii == 2)
                {
                    created_launcher.transform.eulerAngles = new Vector3(0f, 0f, angle + 20);
                    created_launcher_script.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), angle + 20);

                }

                created_launcher_script.this_launcher.attacker = this_object.gameObject;
                created_launcher_script.this_launcher.attack = attack + thiszengyi.attack * attack;
                created_launcher_script.this_launcher.speed = ballspeed + thiszengyi.ballspeed * ballspeed;
                created_launcher_script.this_launcher.id = id;
                created_launcher_script.this_launcher.launcher_way = launcher_ways.summon;
                created_launcher_script.this_launcher.duringtime = duringtime;
                created_launcher_script.this_launcher.launcherform = launcher_form.player;
                // In this spread attack, a summon with id 3 fires projectiles that pass through
                // walls.
                if(id==3)
                {
                    created_launcher_script.this_launcher.is_through_wall = true;
                }
                created_launcher.GetComponent<SpriteRenderer>().material = player_s.instance.this_player.creature_gameobject.GetComponent<SpriteRenderer>().material;
                if (poison != 0)
                {
                    created_launcher_script.this_launcher.poison = poison + thiszengyi.poison;
                }
                if (burn)
                {
                    created_launcher_script.this_launcher.burn = true;
                }

                if (slow)
                {
                    created_launcher_script.this_launcher.slow = true;
                }
                if (unstrong)
                {
                    created_launcher_script.this_launcher.unstrong = true;
                }
                if (palsy)
                {
                    created_launcher_script.this_launcher.palsy = true;
                }
                if (shackles)
                {
                    created_launcher_script.this_launcher.shackles = true;
                }
                if (parasitic)
                {
                    created_launcher_script.this_launcher.parasitic = true;
                }

                if (bleed)
                {
                    created_launcher_script.this_launcher.bleed = true;
                }
                //额外技能
                //狙击手，召唤物不仅获得原本的攻击范围加成，还额外增加一点伤害
                if (skill.instance.select_deskills.Contains(137) && player_s.instance.this_player.id == 5 && id == 1)//召唤物技能
                {
                    // Same 137-then-134 order as in ordinary_attack, applied to each of the three
                    // projectiles.
                    created_launcher_script.this_launcher.attack += 1;
                }
                //大豪杰的技能：召唤的伤害翻倍（共同的伤害）
                if (skill.instance.select_deskills.Contains(134) && player_s.instance.this_player.id == 5 && id == 1)//召唤物技能
                {
                    created_launcher_script.this_launcher.attack *= 2;
                }
                created_launcher_script.this_launcher.element = element;
            }

        }



    }
}
