/*
 * Defines a beast-race boss whose attack only raises can_near_attack and whose skill calls
 * herd_summon and then wild_call. The constructor fills the shared enemyclass stats. behaviour is
 * called repeatedly with the player, a bonus holder and this enemy's objects. While the player is
 * inside detection_range, each call adds 0.02 to both the attack and skill timers. The enemy then
 * moves unless shackled, and the walk animation follows the pathfinder's desired velocity.
 */
using UnityEngine;
namespace gameobjects
{
    public class bailangwang : enemyclass
    {

        public bailangwang(int _id, GameObject enemy_gameobjects)
        {

            this.creature_gameobject = enemy_gameobjects;
            this.id = _id;

            can_move_in_game = true;//是否可以移动
            name = "白狼王";//敌人名称
            enemy_type = gameobjects.enemy_types.boss;//敌人属性（精英，普通，boss）
            attack = 15;//敌人的攻击力
            skillcd = 8f;
            attackspeed = 2f;//敌人的攻击速度（多少秒攻击一次）
            ballspeed = 20f;//发射子弹的速度
            duringtime = 2f;//子弹存活时长
            movespeed = 120f;//移动速度
            maxhp = 600;//最大生命值
            hp = maxhp;//敌人的当前生命值
            element = elements.physical;//敌人元素类型
            can_near_attack = false;//能不能近身攻击
            detection_range = 100f;//探测范围
            can_near_attack = false;
            this_race = races.beast;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            // Nothing is launched here; setting this flag is the whole attack.
            can_near_attack = true;

        }

        public override void to_skill(enemy this_enemy_script)
        {
            herd_summon(this_enemy_script);
            wild_call();
        }


        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)//敌人行为
        {


            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                // The wait shrinks with the attack-speed bonus: threshold = attackspeed × (1 −
                // bonus). With attackspeed 2 and a bonus of 0.25, the attack fires once the timer
                // passes 1.5, roughly 75 in-range calls.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null)
                {

                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                    attackspeed_time = 0;



                }
                skillcd_time += 0.02f;
                // With skillcd 8 the skill fires after roughly 400 in-range calls; out of range
                // both timers hold their values.
                if (skillcd_time > skillcd && player != null)
                {

                    skillcd_time = 0;
                    to_skill(this_gameobject.GetComponent<enemy>());

                }
            }
            if (!bool_shackles)
            {
                this_gameobject.GetComponent<enemy>().move();
            }

            // walk_bool follows AIPath's desired velocity, not whether move() ran on this call.
            if (this_gameobject.GetComponent<Pathfinding.AIPath>().desiredVelocity != Vector3.zero)
            {
                this_gameobject.GetComponentInChildren<Animator>().SetBool("walk_bool", true);

            }
            else
            {

                this_gameobject.GetComponentInChildren<Animator>().SetBool("walk_bool", false);

            }


        }


    }

}
