/*
 * Drives a moving archer enemy that aims its bow at the player and fires on a timer while the
 * player is within detection_range. Each call to behaviour advances attackspeed_time, starts the
 * bow animation and the delayed shot once the threshold is passed, re-aims the bow, and then moves
 * the enemy unless it is shackled. The bow object is public and is not assigned in this class.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;



// 技能与攻击力approach
namespace gameobjects
{
    public class huangyuanlieren : enemyclass
    {
        public GameObject huangyuanlieshou_bow; //手弓

        // constructor
        public huangyuanlieren(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects; // 生物游戏物体
            id = _id;
            can_move_in_game = true;
            name = "荒原猎人";
            enemy_type = enemy_types.ordinary;
            attack = 10f; // 由2*n + 4得出
            attackspeed = 5f;
            ballspeed = 40f;
            duringtime = 5f;
            movespeed = 20f;
            maxhp = 40f;
            hp = maxhp;
            element = elements.physical;
            can_near_attack = false; //不可以近身攻击
            detection_range = 20f; // 寻路有问题是因为它（寻路的敌对方players的位置）在小地图上，寻路的目的地在大地图上
            this_race = races.man;
        }

        // 普通攻击
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            ordinary_attack(this_object, launcher_object, player, thiszengyi);
        }


        // 技能攻击
        public override void to_skill(enemy this_enemy_script)
        {
        }

        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if (player != null)
            {
                if (Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range) // 在范围外不攻击，追击
                {
                    attackspeed_time += 0.02f; // 加攻速
                    // The threshold is attackspeed × (1 − bonus). With attackspeed 5 and a bonus
                    // of 0.2 it is 4, reached after about 200 calls of 0.02 each. Out of range the
                    // timer does not advance.
                    if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null)
                    {
                        huangyuanlieshou_bow.GetComponent<Animator>().SetBool("attack", true); // 攻击动画生效开始
                        this_gameobject.GetComponent<enemy>().StartCoroutine(my_create_function.animator_set_bool_later(huangyuanlieshou_bow, "attack", false, 0.33333333f)); // 只需要全程是0.33秒，就是 HuangYuanLieren_Bow_Attack 动画内部建了两个
                        this_gameobject.GetComponent<enemy>().StartCoroutine(later_attack(this_gameobject, launcher_object, player, this_enemyzengyi, 0.33333333f)); // 要射出去需要提前一些，否则子弹方向和弓的位置对不上
                        attackspeed_time = 0; // 重置
                    }
                    // 对准玩家射击。箭头朝向
                    if (huangyuanlieshou_bow != null)
                    {
                        // 弓箭朝向技能释放点
                        Vector2 aim = GameObject.Find("player").transform.position;
                        // Vector2.Angle is unsigned (0 to 180), so the sign is restored from which
                        // side the target is on. A target straight below the bow gives 90, flipped
                        // to -90. The aim point is looked up by name on each call, not taken from
                        // the player argument.
                        float angle = Vector2.Angle(new Vector2(aim.x - huangyuanlieshou_bow.transform.position.x, aim.y - huangyuanlieshou_bow.transform.position.y), Vector2.right);
                        if (aim.y < huangyuanlieshou_bow.transform.position.y) // 下侧
                        {
                            angle = -angle;
                        }
                        huangyuanlieshou_bow.transform.eulerAngles = new Vector3(0, 0, angle);
                    }
                }
            }
            
            //移动，距离大于detection_range不移动
            if (!bool_shackles)
            {
                // Runs even when player is null or out of range, so here movement depends only on
                // bool_shackles.
                this_gameobject.GetComponent<enemy>().move(); // 被禁锢不动,得让到执行动作处调用
            }
        }
    }
}
