/*
 * Spawns one enemy at each child transform of this object. Start plays the spawn effect at every
 * child and destroys each effect after 0.5 seconds. After the same 0.5-second wait, the coroutine
 * instantiates enemy_perfab at each child and sets its id. The id is drawn at random from the
 * table of the first area name found in the active scene's name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class huanshuyaojing_creat_enemy_manager : MonoBehaviour
{
    public GameObject enemy_perfab;
    public GameObject creat_enemy_effect;
    private string room_name;
    /// <summary>
    /// Each table lists the ids that may spawn in one area, and an id can appear in more than one
    /// table. huoshan has six entries, so each of its ids is drawn with chance 1/6 rather than 1/4.
    /// </summary>
    int[] senlin = new int[4]{32,33,34,3};//11
    int[] duanjianshanzhuang = new int[4]{30,31,28,29};//12
    int[] bingchuan = new int[4]{13,11,14,3};//13
    int[] huoshan = new int[6]{18,23,24,25,26,27};//14
    int[] huangye = new int[4]{35,36,37,17};//15
    int[] caoyuan = new int[4]{17,19,20,21};//16
    
    private void Start()
    {
        room_name = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        for(int i = 0;i<this.transform.childCount;i++)
        {
            Destroy(Instantiate(creat_enemy_effect,this.transform.GetChild(i).position,Quaternion.identity),0.5f);
        }
        StartCoroutine(creat_enemy());
    }
    
    private void Update()
    {
        
    }

    IEnumerator creat_enemy()
    {
        yield return new WaitForSeconds(0.5f);
        for(int i = 0;i<this.transform.childCount;i++)
        {
            GameObject enemy_object = Instantiate(enemy_perfab,this.transform.GetChild(i).position,Quaternion.identity);
            int enemy_id = 0;
            // Area names are tested in this order and the first match wins. A scene name holding
            // two area names uses the earlier test, and a name matching none leaves the id at 0.
            if(room_name.Contains("huangye"))
            {
                // The int overload of Random.Range excludes its upper bound, so every index from 0
                // to Length-1 can be drawn.
                enemy_id = huangye[Random.Range(0,huangye.Length)];
            }
            else if(room_name.Contains("duanjianshanzhuang"))
            {
                enemy_id = duanjianshanzhuang[Random.Range(0,duanjianshanzhuang.Length)];
            }
            else if(room_name.Contains("caoyuan"))
            {
                enemy_id = caoyuan[Random.Range(0,caoyuan.Length)];
            }
            else if(room_name.Contains("huoshan"))
            {
                enemy_id = huoshan[Random.Range(0,huoshan.Length)];
            }
            else if(room_name.Contains("bingchuan"))
            {
                enemy_id = bingchuan[Random.Range(0,bingchuan.Length)];
            }
            else if(room_name.Contains("senlin"))
            {
                enemy_id = senlin[Random.Range(0,senlin.Length)];
            }
            // The id is set right after Instantiate, before the new enemy's Start runs.
            enemy_object.GetComponent<enemy>().id = enemy_id;
        }
    }

}
