/*
 * Defines an immobile spawner that does no damage itself. behaviour advances the attack timer by
 * 0.02 on every call, with no distance check. Each time the timer passes the scaled threshold,
 * to_attack creates a copy of the shared enemy prefab 2 units below, sets its id to 22 and marks
 * it as summoned. With attackspeed 6 and a modifier of 0, that is one spawn every 300 calls.
 */
using UnityEngine;

namespace gameobjects
{
    public class huoyanshuchaoxue : enemyclass
    {
        public huoyanshuchaoxue(int _id, GameObject enemy_gameobjects)
        {
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = false;
            name = "火焰鼠巢穴";
            enemy_type = enemy_types.ordinary;
            attack = 0;
            attackspeed = 6;
            ballspeed = 20;
            duringtime = 2;
            movespeed = 0;
            maxhp = 80;
            hp = maxhp;
            element = elements.fire;
            can_near_attack = false;
            detection_range = 20;
            this_race = races.beast;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            // The spawn point is offset 2 units downward from the spawner's position.
            GameObject thisenemy = UnityEngine.Object.Instantiate(player_s.instance.enemy_perfab, this_object.transform.position + new Vector3(0, -2, 0), Quaternion.identity);
            // The id is set right after Instantiate, so the new enemy's type depends on this
            // assignment.
            thisenemy.GetComponent<enemy>().id = 22;
            thisenemy.GetComponent<enemy>().is_summon = true;
        }
        public override void to_skill(enemy this_enemy_script)
        {
        }
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            attackspeed_time += 0.02f;
            // Only a non-null player is required; range does not matter, and nothing here limits
            // how many enemies get spawned.
            if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && player != null)
            {
                to_attack(this_gameobject, launcher_object, player, this_enemyzengyi);
                attackspeed_time = 0;
            }
        }
    }
}
