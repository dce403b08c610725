/*
 * Keeps one object alive across scene loads that holds run settings and session data and hosts
 * shared UI helpers: a timed tip panel, a closable message panel, an FPS readout, a debug text
 * hook and a pool of effect audio sources. The static helpers all go through instance, so they
 * rely on Awake having run. FixedUpdate drives the tip timeout and the FPS refresh, while Update
 * counts rendered frames for the readout.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using gameobjects;
using UnityEngine.UI;

public class datatransf_script : MonoBehaviour
{
    #region 单例模式定义
    public static datatransf_script instance { get; set; }
    #endregion
    public bool is_auto_aim = true;
    public bool is_fps_display = true;

    #region 游戏数据
    [HideInInspector]
    public player_s this_player;
    [HideInInspector]
    public arm this_arm;
    [HideInInspector]
    public bool is_load_game;
    [HideInInspector]
    public bool is_test;
    public int id;
    public arm_types first_arm;
    public game_modes game_mode;
    public int skin_id;
    #endregion
    public GameObject pain_text;
    public int follower_pet_id;
    [Header("FPS显示")]
    public Text FPS_text;
    int FPS_time;
    int farme_num;

    [Header("提示ui")]
    public Text tips_ui;
    public GameObject tips_plan;
    public GameObject can_close_tips_plan;
    public Text can_close_tips_plan_text;
    public Text can_close_tips_plan_title_text;
    public static int tips_time;

    [Header("效果音播放器")]
    public AudioSource[] effect_audios;
    private void Awake()
    {
        // A copy loaded with a later scene finds the earlier tagged object and destroys itself.
        // Returning here stops the copy from taking over instance, since Destroy only takes effect
        // at the end of the frame.
        if (GameObject.FindGameObjectsWithTag("data_transf").Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;

        DontDestroyOnLoad(gameObject);
        gameobjects.my_create_function.all_instance_set();

        #region 对象初始化
        id = 0;
        instance.is_auto_aim = gameobjects.user_settings_data.load_user_settings_data().is_auto_aim;
        instance.is_fps_display = gameobjects.user_settings_data.load_user_settings_data().FPS_bool;
        Application.runInBackground = true;
        #endregion
    }
    private void Start()
    {
        FPS_text.gameObject.SetActive(gameobjects.user_settings_data.load_user_settings_data().FPS_bool);
        first_name();
    }
    private void FixedUpdate()
    {
        tips();
        FPS_display();
        debug_all_data();
    }
    public void tips()
    {
        if (tips_plan.activeSelf) tips_time++;
        // A tip stays up for 100 fixed steps. global_tips_display resets the shared count to 0, so
        // a new tip gets the full time.
        if (tips_time == 100)
        {
            tips_plan.SetActive(false);
            tips_time = 0;
        }
    }
    void Update()
    {
        if (instance.is_fps_display)
            farme_num++;
    }
    void FPS_display()
    {
        if (instance.is_fps_display)
        {
            FPS_time++;
            // Shows the frames rendered during 50 fixed steps. With a 0.02 s fixed step that is
            // one second, so the number is frames per second.
            if (FPS_time == 50)
            {
                FPS_text.text = "FPS:" + farme_num.ToString();
                farme_num = 0;
                FPS_time = 0;
            }
        }
    }

    public static void global_tips_display(string display_text, float r =1f, float g= 1f, float b = 1f)
    {
        instance.tips_plan.SetActive(true);
        tips_time = 0;
        instance.tips_ui.color = new Color(r, g, b, 1);
        instance.tips_ui.text = display_text;
    }
    public static void can_close_tips_plan_display(string display_text)
    {
        instance.can_close_tips_plan.SetActive(true);
        instance.can_close_tips_plan_text.text = display_text;
        instance.can_close_tips_plan_title_text.text = null;
    }
    public static void can_close_tips_plan_display(string display_text,string title)
    {
        instance.can_close_tips_plan.SetActive(true);
        instance.can_close_tips_plan_text.text = display_text;
        instance.can_close_tips_plan_title_text.text = title;
    }
    public void can_close_tips_plan_hide()
    {
        can_close_tips_plan.SetActive(false);
    }
    public static void debug_UI_display(string debug_text)
    {
        GameObject.Find("debug_text").GetComponent<my_text>().text = debug_text;
    }
    void debug_all_data()
    {

    }
    void first_name()
    {
        if(gameobjects.global_data.load_global_data().player_name == null || gameobjects.global_data.load_global_data().player_name == "")
        {//检查玩家名字
            // GameObject.Find cannot return inactive objects, so the hidden name panel is found by
            // scanning the Canvas children.
            for(int i = 0; i < GameObject.Find("Canvas").transform.childCount; i++)
                if (GameObject.Find("Canvas").transform.GetChild(i).gameObject.name == "自定义名称") GameObject.Find("Canvas").transform.GetChild(i).gameObject.SetActive(true);
        }
    }
    #region 效果音播放器
    public static void effect_audio_play(AudioClip clip)
    {
        // Plays on the first source that is not playing; if every source is busy, the clip is
        // dropped.
        for(int i =0;i<instance.effect_audios.Length;i++)
        {
            if (!instance.effect_audios[i].isPlaying)
            {
                instance.effect_audios[i].clip = clip;
                instance.effect_audios[i].Play();
                return;
            }
        }
    }
    #endregion
    public void player_name_set()
    {
        gameobjects.global_data global_Data=gameobjects.global_data.load_global_data();
        global_Data.player_name= GameObject.Find("输入名字框").GetComponent<InputField>().text;
        gameobjects.global_data.save_global_data(global_Data);
        // GameObject.Find only sees this panel while it is active, as first_name leaves it.
        GameObject.Find("自定义名称").SetActive(false);
    }
    void get_error()
    {
        // Each call adds another handler. After that, every error or exception replaces the debug
        // text with its message and stack trace.
        Application.logMessageReceived += (string condition, string stackTrace, LogType type) =>
        {
            if (type == LogType.Exception || type == LogType.Error)
            {
                // 将错误信息和堆栈显示到UI上
                debug_UI_display(string.Format("{0}\n{1}", condition, stackTrace));
            }
        };
    }
}
