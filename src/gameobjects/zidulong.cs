/*
 * Drives an elite enemy whose attack is a timed burst: it opens up, sprays twenty projectiles in a
 * turning pattern, then resumes chasing. behaviour only counts attackspeed_time while the player
 * is in range. On passing the threshold it sets the attack animation, turns on near attack and
 * starts two coroutines on the enemy component. longattack enables the capsule collider, closes
 * pathfinding, waits, fires and triggers leave. return_attack reverses the collider, near-attack
 * and pathfinding changes after 3.533 s, after the burst has finished at about 2.33 s.
 */
using System.Collections;
using UnityEngine;
using static UnityEngine.Object;
using Debug = UnityEngine.Debug;


namespace gameobjects
{
    public class zidulong : enemyclass
    {
        // constructor
        public zidulong(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects; // 生物游戏物体
            id = _id;
            can_move_in_game = true;
            name = "紫毒龙";
            enemy_type = enemy_types.elite;
            attack = 8f; 
            attackspeed = 6f;
            // Starting at 4 of the 6 needed, the first attack comes after about 100 calls instead
            // of 300 (with no bonus).
            attackspeed_time = 4f;
            ballspeed = 20;
            duringtime = 3;
            movespeed = 100;
            // Copied to every projectile in longattack, plus the poison bonus.
            poison = 2;
            maxhp = 25; 
            hp = maxhp;
            element = elements.physical; // 根据设计，它有毒属性，但目前没做该发射物特效的差分，元素类型固定为物理
            can_near_attack = false; // 平时不可以近身攻击，攻击期间开启
            detection_range = 30f; // 寻路有问题是因为它（寻路的敌对方players的位置）在小地图上，寻路的目的地在大地图上
            this_race = races.beast;
        }

        // 近战攻击
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
        }

        public override void to_skill(enemy this_enemy_script)
        {
            
        }

        // 远程射击技能
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if (player != null)
            {
                if (Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range) // 在范围外不攻击，追击
                {
                    attackspeed_time += 0.02f; // 加攻速
                    if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null)
                    {
                        creature_gameobject.GetComponent<Animator>().SetBool("attack", true); // 攻击动画生效开始
                        // Stays true until return_attack clears it 3.533 s later.
                        can_near_attack = true;
                        this_gameobject.GetComponent<enemy>().StartCoroutine(return_attack(this_gameobject)); // 停止攻击，关闭动画
                        this_gameobject.GetComponent<enemy>().StartCoroutine(longattack(this_gameobject, launcher_object, player, this_enemyzengyi)); // 延迟发射
                        attackspeed_time = 0; // 重置
                    }
                }
            }
        }

        private IEnumerator longattack(GameObject this_gameobject, GameObject launcher_object, GameObject player, enemyzengyi this_enemyzengyi)
        { 
            creature_gameobject.GetComponent<CapsuleCollider2D>().enabled = true;
            my_create_function.close_pathfinding(this_gameobject);
            yield return new WaitForSeconds(1.33333333f); // 等待张口
            
            // The angle grows by 30 per shot. Shots 0 to 11 cover 0 to 330 once, and shots 12 to
            // 19 (360 to 570) repeat 0 to 210, so those eight directions are hit twice.
            float angle = 0;
            for(int i = 0; i<20; i++)
            {
                GameObject newgameobject =
                    Instantiate(launcher_object, this_gameobject.transform.position, Quaternion.identity);
                launcher newLauncher = newgameobject.GetComponent<launcher>();
                // The sprite rotation and the travel direction use the same angle.
                newgameobject.transform.eulerAngles = new Vector3(0, 0, angle);
                
                newLauncher.this_launcher.direction = my_create_function.vector_rotate(new Vector2(1, 0), angle);
                newLauncher.this_launcher.attacker = this_gameobject; // 本身，类初始化赋予的
                // Attack and speed scale by (1 + bonus), while poison is only added when the base
                // poison is non-zero.
                newLauncher.this_launcher.attack = attack + this_enemyzengyi.attack * attack;
                newLauncher.this_launcher.speed = ballspeed + this_enemyzengyi.ballspeed * ballspeed;
                newLauncher.this_launcher.id = id;
                newLauncher.this_launcher.this_extra_attack = this_gameobject.GetComponentInParent<enemy>().this_extra_attack;
                newLauncher.this_launcher.duringtime = duringtime;
                newLauncher.this_launcher.launcherform = launcher_form.enemy;
                if (poison != 0)
                {
                    newLauncher.this_launcher.poison = poison + this_enemyzengyi.poison;
                }
                if (burn)
                {
                    newLauncher.this_launcher.burn = true;
                }
                if (slow)
                {
                    newLauncher.this_launcher.slow = true;
                }
                if (unstrong)
                {
                    newLauncher.this_launcher.unstrong = true;
                }
                if (palsy)
                {
                    newLauncher.this_launcher.palsy = true;
                }
                if (shackles)
                {
                    newLauncher.this_launcher.shackles = true;
                }
                if (parasitic)
                {
                    newLauncher.this_launcher.parasitic = true;
                }
                if (bleed)
                {
                    newLauncher.this_launcher.bleed = true;
                }
                newLauncher.this_launcher.element = element;
                angle += 30;
                // One shot every 0.05 s, so the twenty shots take about one second after the 1.333
                // s wait.
                yield return new WaitForSeconds(0.05f);
            }
            // Fires after the last shot, before return_attack resets the flag, collider and
            // pathfinding.
            creature_gameobject.GetComponent<Animator>().SetTrigger("leave");
        }
        private IEnumerator return_attack(GameObject this_gameobject)
        {
            // Counted from the same moment as longattack's wait, so it outlasts that wait plus the
            // burst.
            yield return new WaitForSeconds(3.53333333f);
            creature_gameobject.GetComponent<Animator>().SetBool("attack", false);
            creature_gameobject.GetComponent<CapsuleCollider2D>().enabled = false;
            can_near_attack = false;
            my_create_function.open_pathfinding(this_gameobject);
        }
        
        
    }
}
