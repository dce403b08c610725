/*
 * Defines a stationary drum enemy with no damage of its own that, on a timer while the player is
 * within 20 units, speeds up the other tagged enemies. behaviour raises the animator's attack
 * flag, schedules it to drop after 1.5 seconds and starts later_attack with the same 1.5 delay.
 * to_attack does the boost by adding each target's base attackspeed to that target's attack
 * counter.
 */
using UnityEngine;
using static gameobjects.my_create_function;
using gameobjects;
using Pathfinding;
using UnityEngine.SceneManagement;
namespace gameobjects
{
    public class fulingzhangu : enemyclass
    {
        public fulingzhangu(int _id, GameObject enemy_gameobjects)
        { 
            creature_gameobject = enemy_gameobjects;
            id = _id;
            can_move_in_game = false; 
            name = "附灵战鼓"; enemy_type = enemy_types.ordinary;
            attack = 0; attackspeed = 8; ballspeed = 20; duringtime = 1.75f; movespeed = 0;
            maxhp = 40; hp = maxhp;
            element =  elements.physical;
            can_near_attack = false;
            detection_range = 20f;
            this_race = races.man_create;
        }
        public override void to_attack(GameObject this_object, GameObject launcher_object, GameObject player, enemyzengyi thiszengyi)
        {
            GameObject[] all_enemy = new GameObject[0];
            try
            {
                // FindGameObjectsWithTag throws when the tag is not defined. The catch leaves the
                // array empty, so the loop does nothing.
                all_enemy = GameObject.FindGameObjectsWithTag("Enemy");
            }
            catch
            {
                Debug.Log("no_our_enenmy");
            }

            foreach(GameObject enemy_object in all_enemy){
                // The script is looked up on the object or its parents, so tagged child objects
                // resolve to their owning enemy.
                enemy enemy_script = enemy_object.GetComponentInParent<enemy>();
                // Enemies whose id is 28 are skipped.
                if(enemy_script.this_enemy.id!=28){
                    // A target's own behaviour adds 0.02 before it compares against attackspeed ×
                    // (1 − bonus). After this boost, any counter of 0 or more with a non-negative
                    // bonus therefore passes on that target's next in-range call. For example, a
                    // counter of 0 and attackspeed 6 becomes 6.02 > 6.
                    enemy_script.this_enemy.attackspeed_time+= enemy_script.this_enemy.attackspeed;
                }
                
            }     
        }
        public override void to_skill(enemy this_enemy_script)
        {

        }
        public override void behaviour(GameObject player, enemyzengyi this_enemyzengyi, GameObject this_gameobject, GameObject launcher_object)
        {
            if (player != null && Vector2.Distance(this_gameobject.transform.position, player.transform.position) < detection_range)
            {
                attackspeed_time += 0.02f;
                // With attackspeed 8 and no bonus, this needs just over 400 calls. The counter
                // only grows while the player is in range and is kept when the player leaves.
                if (attackspeed_time > attackspeed - this_enemyzengyi.attackspeed * attackspeed && (player != null))
                {
                    this.creature_gameobject.GetComponent<Animator>().SetBool("attack", true);
                    this_gameobject.GetComponent<enemy>().StartCoroutine(my_create_function.animator_set_bool_later(creature_gameobject, "attack", false, 1.5f));
                    this_gameobject.GetComponent<enemy>().StartCoroutine(later_attack(this_gameobject, launcher_object, player, this_enemyzengyi, 1.50f));
                    attackspeed_time = 0;
                }
            }
        }
    }
}
