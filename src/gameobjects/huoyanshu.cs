/*
 * Defines a self-destructing enemy. behaviour does nothing until the player comes within 2 units.
 * Then, once only, it stops pathfinding, starts the bomb animation and starts a coroutine on the
 * enemy component. After one second the coroutine spawns an explosion effect at the enemy's
 * position, gives it 15 damage, removes it after 0.45 seconds and sets hp to 0. to_attack and
 * to_skill are empty, so the explosion is its only way to deal damage.
 */
using System.Collections;
using UnityEngine;

namespace gameobjects
{
    public class huoyanshu : enemyclass
    {
        /// <summary>
        /// Latches after the first trigger so that the one-second wait is not restarted, because
        /// behaviour keeps being called during it.
        /// </summary>
        private bool bomb_bool;
        public huoyanshu(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = true;
            name = "火焰鼠";
            enemy_type = enemy_types.ordinary;
            attack = 15;
            attackspeed = 4;
            ballspeed = 20;
            duringtime = 2;
            movespeed = 40;
            maxhp = 10;
            hp = maxhp;
            element = elements.fire;
            can_near_attack = false;
            detection_range = 20;
            this_race = races.beast;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            
        }
        public override void to_skill(enemy this_enemy_script)
        {
        }
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if (Vector2.Distance(this_gameobject.transform.position, player.transform.position) < 2 && !bomb_bool)
            {
                bomb_bool=true;
                this_gameobject.GetComponent<enemy>().delete_pathfinding();
                creature_gameobject.GetComponent<Animator>().SetBool("bomb", true);
                // The coroutine runs on the enemy MonoBehaviour, because this class cannot host
                // one; Unity stops it if that component's object is deactivated or destroyed.
                this_gameobject.GetComponent<enemy>().StartCoroutine( bomb());
            }
                
        }
        private IEnumerator bomb() {
            yield return new WaitForSeconds(1);
            // The effect prefab and the position both come from the enemy component above
            // creature_gameobject, not from creature_gameobject itself.
            GameObject bomb_object = Object.Instantiate(creature_gameobject.GetComponentInParent<enemy>().huoshan_bomb_effect, creature_gameobject.GetComponentInParent<enemy>().transform.position, Quaternion.identity);
            // Explosion damage is written onto the spawned effect and matches the attack value of
            // 15.
            bomb_object.GetComponent<water>().this_bomb_attack = 15;
            Object.Destroy(bomb_object,0.45000002f);
            // Setting hp to 0 is the only death step this class takes; it destroys nothing itself.
            hp = 0;//死亡
        }
    }

}
