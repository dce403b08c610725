/*
 * Static helpers for gameplay scripts: degree-based 2D rotation, a delayed Animator bool, a
 * chance-based element-to-status step that feeds buff.add_buff, switching the three A* pathfinding
 * components off and on, lazily filling static instance fields from named scene objects, and a
 * nearest-enemy search measured from the player singleton. polt_class keeps static integer arrays
 * and splits a TextAsset into lines with text substitutions.
 */
using gameobjects;
using Pathfinding;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace gameobjects
{
    public class my_create_function
    {
        /// <summary>
        /// Counterclockwise rotation with angle in degrees, converted by PI/180; e.g. (1,0) at 90
        /// gives about (0,1).
        /// </summary>
        public static Vector2 vector_rotate(Vector2 origin, float angle)//旋转function
        {
            float new_x = origin.x * Mathf.Cos(Mathf.PI * angle / 180) - origin.y * Mathf.Sin(Mathf.PI * angle / 180);
            float new_y = origin.x * Mathf.Sin(Mathf.PI * angle / 180) + origin.y * Mathf.Cos(Mathf.PI * angle / 180);
            return new Vector2(new_x, new_y);
        }
        /// <summary>
        /// Runs only when started with StartCoroutine; the Animator is fetched after the wait of
        /// time seconds of scaled game time.
        /// </summary>
        public static IEnumerator animator_set_bool_later(GameObject animator_object, string name, bool value, float time)
        {
            yield return new WaitForSeconds(time);
            animator_object.GetComponent<Animator>().SetBool(name, value);
            yield break;
        }

        /// <summary>
        /// A roll above probability returns early, so the default 0.2 applies a status on about one
        /// hit in five. Only Player or Enemy tags qualify; the player's list comes from the
        /// singleton, an enemy's from the enemy component on the object or a parent.
        /// </summary>
        public static void element_buff_detection(GameObject collision, float attack, elements element, float probability = 0.2f)
        {
            if (UnityEngine.Random.Range(0f, 1f) > probability)
            {
                return;
            }
            List<gameobjects.buff> enemy_buff_list;
            if (collision.gameObject.CompareTag("Player"))
            {
                enemy_buff_list = player_s.instance.this_player.buff_list;
            }
            else if (collision.gameObject.CompareTag("Enemy"))
            {
                enemy_buff_list = collision.gameObject.GetComponentInParent<enemy>().this_enemy.buff_list;
            }
            else
            {
                return;
            }
            switch (element)
            {
                case elements.fire:
                    // The form is player for a Player target and enemy for an Enemy target;
                    // add_buff can spread statuses whose form is enemy.
                    gameobjects.buff.add_buff(enemy_buff_list, buff_type.burn, (collision.gameObject.CompareTag("Player") ? launcher_form.player : launcher_form.enemy));
                    break;
                case elements.water:
                    gameobjects.buff.add_buff(enemy_buff_list, buff_type.unstrong, (collision.gameObject.CompareTag("Player") ? launcher_form.player : launcher_form.enemy));
                    break;
                case elements.ice:
                    gameobjects.buff.add_buff(enemy_buff_list, buff_type.slow, (collision.gameObject.CompareTag("Player") ? launcher_form.player : launcher_form.enemy));
                    break;
                case elements.thunder:
                    gameobjects.buff.add_buff(enemy_buff_list, buff_type.palsy, (collision.gameObject.CompareTag("Player") ? launcher_form.player : launcher_form.enemy));
                    break;
                case elements.wood:
                    // One poison call per full 5 attack: attack 23 gives (23 - 3) / 5 = 4 calls,
                    // the first creating the poison and the rest raising its hit damage by one
                    // each up to the cap; attack under 5 adds none.
                    for (int i = 0; i < (int)((attack - attack % 5) / 5); i++)
                    {
                        gameobjects.buff.add_buff(enemy_buff_list, buff_type.poison, (collision.gameObject.CompareTag("Player") ? launcher_form.player : launcher_form.enemy));
                    }
                    break;
                default:
                    break;
            }
        }

        
        /// <summary>
        /// Disables the AIPath, Seeker and AIDestinationSetter on the object itself;
        /// open_pathfinding re-enables the same three.
        /// </summary>
        public static void close_pathfinding(GameObject this_gameobject)
        {

            this_gameobject.GetComponent<AIPath>().enabled = false;
            this_gameobject.GetComponent<Seeker>().enabled = false;
            this_gameobject.GetComponent<AIDestinationSetter>().enabled = false;
        }
        public static void open_pathfinding(GameObject this_gameobject)
        {

            this_gameobject.GetComponent<AIPath>().enabled = true;
            this_gameobject.GetComponent<Seeker>().enabled = true;
            this_gameobject.GetComponent<AIDestinationSetter>().enabled = true;
        }

        /// <summary>
        /// Fills each static instance still null by finding its object by name; skill and player_s
        /// both come from the object named player. The empty catch swallows any exception, so one
        /// failed lookup silently skips every lookup after it.
        /// </summary>
        public static void all_instance_set()
        {
            try
            {
                if (datatransf_script.instance == null)
                {
                    datatransf_script.instance = GameObject.Find("data_transf").GetComponent<datatransf_script>();
                }
                if (player_s.instance == null)
                {
                    player_s.instance = GameObject.Find("player").GetComponent<player_s>();
                }
                if (skill.instance == null)
                {
                    skill.instance = GameObject.Find("player").GetComponent<skill>();
                }
                if (arm.instance == null)
                {
                    arm.instance = GameObject.Find("arm").GetComponent<arm>();
                }
                if (select_map.instance == null)
                {
                    select_map.instance = GameObject.Find("selectmap").GetComponent<select_map>();
                }
            }catch{}
        }
        /// <summary>
        /// Returns the non-invincible object tagged enemy nearest the player, or null. Starting
        /// from 100 with a strict comparison, targets 100 or more units away are never chosen and
        /// ties keep the first; e.g. distances 30 and 120 give the 30 one, 120 alone gives null.
        /// </summary>
        public static GameObject get_near_enemy()
        {
            GameObject[] all_enemy_array = GameObject.FindGameObjectsWithTag("enemy");
            if (all_enemy_array.Length == 0)
            {
                return null;
            }
            float min_dis = 100f;
            GameObject result = null;
            List<GameObject> yijingyiyou_list = new List<GameObject>();
            for (int i = 0; i < all_enemy_array.Length; i++)
            {
                if (all_enemy_array[i].GetComponent<enemy>().this_enemy.invincible == false)
                {
                    yijingyiyou_list.Add(all_enemy_array[i]);
                }
            }
            foreach (var item in yijingyiyou_list)
            {
                float this_distance = Vector2.Distance(player_s.instance.transform.position, item.transform.position);
                if (this_distance < min_dis)
                {
                    min_dis = this_distance;
                    result = item;
                }
            }

            return result;
        }
    }

    public class polt_class
    {
        public static int[] fengu_polt_num = new int[] { 6, 7, 8, 4 };
        public static int[] wanhua_polt_num = new int[2];
        public static int[] shenji_polt_num = new int[2];
        public static int[] kui_polt_num = new int[2];
        public static int[] zhujue_polt_num = new int[2];
        /// <summary>
        /// Replaces l's contents with the asset split on newline, then turns the two-character
        /// sequences /n and /t into a newline and two full-width spaces, and every occurrence of
        /// player into the saved player name, loaded once per line.
        /// </summary>
        public static void dispose_polt_textasset_data(List<string> l, TextAsset t)
        {
            l.Clear();
            var str = t.text.Split('\n');
            for (int i = 0; i < str.Length; i++)
            {
                l.Add(str[i]);
            }
            for (int j = 0; j < l.Count; j++)
                {
                    l[j] = l[j].Replace("/n", "\n");
                    l[j] = l[j].Replace("/t", "　　");
                    l[j] = l[j].Replace("player", global_data.load_global_data().player_name);
                }
        }
    }
}
