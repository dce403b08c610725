/*
 * Runs a wave-based room. Awake hides the exit door, shows the player's wave UI and draws 11
 * distinct wave prefabs at random from all_creat_enemy_gameobjects. After start_waves is called,
 * each FixedUpdate starts the next wave once the tracked enemy count reaches zero, with the boss
 * named in select_map as wave 12. Enemies lower the count through enemy_dead_wave_enemy_num.
 * Clearing the boss marks the room as having no enemies and pushes the counter past 12, which
 * opens the door.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using gameobjects;

public class huanshuyaojing_map_manager : MonoBehaviour
{
    [Header("波数显示")]
    public GameObject transform_door;
    Image huanshuyaojing_add_image;
    Text huanshuyaojing_add_text;
    private int wave_num;
    private int now_enemy_num;
    private bool room_state;
    public GameObject enemy_perfab;
    [Header("控制敌人出现")]
    //前10关游戏物体数组
    public List<GameObject> all_creat_enemy_gameobjects;
    /// <summary>
    /// Holds the 11 regular waves in play order; the index is wave_num before add_wave increments
    /// it.
    /// </summary>
    GameObject[] creat_enemy_gameobjects_array = new GameObject[11];
    private GameObject now_creat_enemy_gameobjects;

    private void Awake()
    {
        transform_door.SetActive(false);
        map_manager.change_map_grid_layout();
        player_s.instance.huanshuyaojing_add_object.SetActive(true);
        player_s.instance.huanshuyaojing_button.SetActive(true);
        huanshuyaojing_add_image = player_s.instance.huanshuyaojing_add_image;
        huanshuyaojing_add_text = player_s.instance.huanshuyaojing_add_text;
        creat_creat_enemy_gameobjects();
    }

    private void Start()
    {
        GameObject.Find("player").transform.position = new Vector3(0,0,0);
    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.L))
        {
            // The L key raises the wave counter directly, without spawning or clearing anything.
            wave_num ++;
        }
    }
    private void FixedUpdate()
    {
        display_wave_UI();
        run_thisroom();
        
    }
    private void display_wave_UI()
    {
        // The text caps at 12/12 once the counter passes 12, while fillAmount keeps wave_num/12,
        // which Image clamps to 1. Example: wave 6 shows 6/12 with the bar half full.
        if(wave_num <= 12)
        {
            huanshuyaojing_add_text.text =  wave_num.ToString() +"/12";
        }
        else
        {
            huanshuyaojing_add_text.text =  "12/12";
        }
        huanshuyaojing_add_image.fillAmount = wave_num / 12.0f;
        
        if(wave_num > 12)
        {
            transform_door.SetActive(true);
        }
    }

    //创造一批随机游戏物体
    private void creat_creat_enemy_gameobjects()
    {
        // Removing each pick from the source list keeps the 11 waves distinct. The list must hold
        // at least 11 entries, and it stays shortened afterwards.
        for(int i = 0;i<11;i++)
        {
            int index = Random.Range(0,all_creat_enemy_gameobjects.Count);
            creat_enemy_gameobjects_array[i] = all_creat_enemy_gameobjects[index];
            all_creat_enemy_gameobjects.RemoveAt(index);
        }
    }

    public void enemy_dead_wave_enemy_num()
    {
        // Each call lowers the count by one; the next wave starts only when the count is exactly
        // 0.
        now_enemy_num -= 1;
    }
    public void start_waves()
    {
        //开始一波敌人
        add_wave();
        // Set after the first wave spawns; until then, run_thisroom does nothing.
        room_state = true;
    }
    private void add_wave()
    {
        if(wave_num < 11)
        {
            now_creat_enemy_gameobjects = creat_enemy_gameobjects_array[wave_num];
            Instantiate(now_creat_enemy_gameobjects,new Vector3(0,0,0),Quaternion.identity);
            // The wave's enemy count is the prefab's direct child count, so the wave ends after
            // that many deaths are reported.
            now_enemy_num += now_creat_enemy_gameobjects.transform.childCount;
            now_creat_enemy_gameobjects = null;
        }
        //剩余波数不足敌人预设个数
        else
        {
            // A boss_name not listed here leaves boss_id at 0.
            int boss_id = 0;
            switch(select_map.instance.boss_name)
            {
                case "bailangwang" :
                    boss_id = 12;
                    break;
                case "huodou" :
                    boss_id = 5;
                    break;
                case "yezhuwang" :
                    boss_id = 4;
                    break;
                case "jingjishizhe" :
                    boss_id = 15;
                    break;
                case "wannianshuyao" :
                    boss_id = 41;
                    break;
            }
            GameObject boss = Instantiate(enemy_perfab,new Vector3(0,0,0),Quaternion.identity);
            boss.GetComponent<enemy>().id = boss_id;
            now_enemy_num ++;
        }

        // Incremented on both branches. The regular waves use 0..10, and the call made with
        // wave_num 11 spawns the boss and leaves the counter at 12.
        wave_num ++;
    }

    public void run_thisroom()
    {
        if(room_state)
        {
            //判断是否全灭
            if(wave_num < 12)
            {    
                if(now_enemy_num == 0)
                {
                    add_wave();
                }
            }
            else
            {
                if(now_enemy_num == 0)
                {
                    wave_num ++;
                    rooms.set_noenemy(select_map.instance.map_rooms,new Vector2Int(0,0));
                }
            }
        }
    }

}
