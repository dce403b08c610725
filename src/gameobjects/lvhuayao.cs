/*
 * Defines a plant enemy whose behaviour never calls move(); when the player is within 25 units, it
 * sprays ten shots in a random fan. Each attack spawns shots through ordinary_attack, then
 * overrides their direction, rotation and speed. The fan is turned by 180 degrees when the enemy
 * faces the other way. The skill is empty and no skill timer is advanced.
 */
using UnityEngine;
namespace gameobjects
{
    public class lvhuayao : enemyclass
    {


        public lvhuayao(int _id, GameObject enemy_gameobjects)
        {

            this.creature_gameobject = enemy_gameobjects;
            this.id = _id;
            can_move_in_game = true;//是否可以移动
            name = "绿花妖";//敌人名称
            enemy_type = gameobjects.enemy_types.ordinary;//敌人属性（精英，普通，boss）
            attack = 7;//敌人的攻击力
            attackspeed = 4f;//敌人的攻击速度（多少秒攻击一次）
            ballspeed = 30f;//发射子弹的速度
            duringtime = 4f;//子弹存活时长
            movespeed = 20f;//移动速度
            maxhp = 30;//最大生命值
            hp = maxhp;//敌人的当前生命值
            can_near_attack = false;//能不能近身攻击
            detection_range = 25f;//探测范围
            element = elements.wood;
            this_race = races.plant;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            // The ratio is negative when the enemy's x and the creature's scale x have opposite
            // signs; that case flips the fan.
            float x = this_object.GetComponent<enemy>().x / creature_gameobject.transform.localScale.x;
            for (int i = 0; i < 10; i++)
            {
                GameObject g = ordinary_attack(this_object, launcher_object, player, thiszengyi);
                // The float overload spans −60 to 60 degrees around the +x axis. For example, 30
                // becomes 210 when x is negative, aiming the shot down and to the left.
                float random_angle = Random.Range(-60, 60f);
                if (x < 0)
                {
                    random_angle += 180;
                }
                // Direction and sprite rotation come from the same angle, so each projectile faces
                // the way it travels.
                g.GetComponent<launcher>().this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), random_angle);
                g.transform.eulerAngles = new Vector3(0, 0, random_angle);
                // The integer overload excludes its maximum, so each shot gets a whole speed from
                // 10 to 39, replacing ballspeed.
                g.GetComponent<launcher>().this_launcher.speed = Random.Range(10, 4 * 10);

            }
        }

        public override void to_skill(enemy this_enemy_script)
        {

        }


        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)//敌人行为
        {


            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null)
                {
                    to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                    attackspeed_time = 0;
                }
            }



        }





    }

}
