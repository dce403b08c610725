/*
 * Keeps three pools of reusable objects, phantom, melt and laser, filled at Start and kept across
 * scene loads with DontDestroyOnLoad. Each static use method takes the object at index 0,
 * configures its object_perfab, removes it from the list and activates it. Each active object
 * counts hide_time down in FixedUpdate and hands itself back through a static return method. That
 * method parks it far away, adds it back to the list and deactivates it. Every static method finds
 * the pool through the scene object named "data_transf". Lasers also stretch between two points
 * and damage the targets inside them at a fixed cadence.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class object_perfab : MonoBehaviour
{
    public gameobjects.object_type this_object_type;
    /// <summary>
    /// Called by use_laser_object after configuration, so a reused laser drops the targets and tick
    /// count from its previous use.
    /// </summary>
    public void reset_laser()
    {
        pain_list.Clear();
        laser_pain_time=0;
    }
    /// <summary>
    /// Decides which tag the laser collects as targets: Player for enemy-form lasers, Enemy for
    /// player-form ones.
    /// </summary>
    [HideInInspector]//占位
    public gameobjects.launcher_form this_launcher_form;
    [Header("对象池参数")]
    //计时器
    public float hide_time;
    //图片
    public SpriteRenderer this_sprite_renderer;
    //动画器
    public Animator this_animator;
    //触发器
    public BoxCollider2D this_boxcollider2d;
    //消融参数
    [Header("消融对象参数")]
    public float melt_speed;
    public float melt_time;
    //激光参数
    [Header("激光对象参数")]
    public bool laser_is_fixed_length;
    /// <summary>
    /// Only read when laser_is_fixed_length is set. Otherwise the length comes from the distance
    /// between the endpoints.
    /// </summary>
    public float length;
    public Vector2 start_point;
    public Transform start_point_transform;
    public Vector2 end_point;
    public Transform end_point_transform;
    /// <summary>
    /// When true, start_point and end_point are copied from the two transforms every step, so the
    /// beam follows moving objects. When false, the stored vectors stay fixed.
    /// </summary>
    public bool is_use_transform;
    /// <summary>
    /// Gates positioning and damage. It is cleared by return_laser_object.
    /// </summary>
    public bool laser_is_on;
    private float attack;
    private gameobjects.elements this_element;
    /// <summary>
    /// Counts physics steps while at least one target is inside the beam.
    /// </summary>
    private int laser_pain_time;
    private void FixedUpdate()
    {
        object_perfab_run();
    }
    public void set_laser_attack_element(float _attack, gameobjects.elements _element)
    {
        this_element = _element;
        attack = _attack;
    }
    public void object_perfab_run()
    {
        switch (this_object_type)
        {
            case gameobjects.object_type.phantom:
                // hide_time drops by a fixed 0.02 per physics step, which matches seconds only at
                // Unity's default 0.02 fixed timestep.
                hide_time -= 0.02f;
                if (hide_time <= 0)
                {//对象池地址
                    object_pool.return_phantom_object(this.gameObject);
                }
                break;
            case gameobjects.object_type.melt:
                hide_time -= 0.02f;
                // melt_speed is set to 1/initial hide_time, so _process falls from 1 to 0. With
                // hide_time 2, it is 1.0 at the start and 0.5 after one second.
                this_sprite_renderer.material.SetFloat("_process", melt_speed * hide_time);
                if (hide_time <= 0)
                {//对象池地址
                    object_pool.return_melt_object(this.gameObject);
                }
                break;
            case gameobjects.object_type.laser:
                hide_time -= 0.02f;
                // Returning clears laser_is_on, so the positioning and damage below are skipped in
                // the same step.
                if(hide_time <= 0)
                {//对象池地址
                    object_pool.return_laser_object(this.gameObject);
                }
                // The collider is resized to the sprite every step, so hits follow the drawn beam.
                this_boxcollider2d.size=this_sprite_renderer.size;
                
                if (laser_is_on)
                {
                    if (is_use_transform)
                    {
                        this.start_point = start_point_transform.position;
                        this.end_point= end_point_transform.position;
                        
                    }
                    Vector2 beam = end_point - start_point;
                    
                    // Vector2.Angle is unsigned (0 to 180), so the sign is added below. A beam of
                    // (1,-1) gives 45, which becomes -45.
                    float angle = Vector2.Angle(beam, new Vector2(1, 0));

                    if (start_point.y > end_point.y)
                    {
                        angle = 0 - angle;
                    }
                    this.transform.eulerAngles = new Vector3(0, 0, angle);
                    if (laser_is_fixed_length)
                    {
                        beam.Normalize();
                        // The x scale is length divided by 1.6, and the beam is centred half its
                        // length from the start. Length 8 from (0,0) pointing along (0,1) puts the
                        // centre at (0,4) with an x scale of 5.
                        float halflength = length / 1.6f;
                        this.transform.localScale = new Vector3(halflength, 1, 1);
                        this.transform.position = start_point + new Vector2(beam.x * length / 2, beam.y * length / 2);
                    }
                    else
                    {
                        // The beam spans exactly from start to end, centred at their midpoint.
                        float halflength = beam.magnitude / 1.6f;
                        this.transform.localScale = new Vector3(halflength, 1, 1);
                        this.transform.position = start_point + new Vector2(beam.x / 2, beam.y / 2);
                    }
                    if (pain_list.Count > 0)
                    {
                        // Damage lands on ticks 0, 5, 10 and so on, counted from the first step
                        // with a target. Each tick deals attack/10 to every target: attack 50
                        // gives 5 damage every fifth step.
                        if (laser_pain_time % 5 == 0)
                        {
                            for(int i=0;i<pain_list.Count;i++)
                            {
                                gameobjects.launcherclass.all_pain(pain_list[i], attack/10,this_element);
                            }
                        }
                        // The counter is not reset when the list empties, so a target that
                        // re-enters continues the existing cadence.
                        laser_pain_time += 1;
                    }
                }
                break;

        }

    }
   
    /// <summary>
    /// Holds the opposing objects currently inside the laser trigger. Entries are added on enter,
    /// removed on exit and cleared by reset_laser.
    /// </summary>
    private List<GameObject> pain_list=new List<GameObject>();
    /// <summary>
    /// Only laser objects track targets. Phantom and melt objects ignore triggers.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (this_object_type == gameobjects.object_type.laser)
        {
            if (this_launcher_form == gameobjects.launcher_form.enemy)
            {
                if (other.gameObject.CompareTag("Player"))
                {
                    pain_list.Add(other.gameObject);
                }
            }
            else if (this_launcher_form == gameobjects.launcher_form.player)
            {
                if (other.gameObject.CompareTag("Enemy"))
                {
                    pain_list.Add(other.gameObject);
                }
            }
        }
    }
    /// <summary>
    /// Mirrors the enter filter, so an object leaves the list only if it would have been added.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (this_object_type == gameobjects.object_type.laser)
        {
            if (this_launcher_form == gameobjects.launcher_form.enemy)
            {
                if (other.gameObject.CompareTag("Player"))
                {
                    pain_list.Remove(other.gameObject);
                }
            }
            else if (this_launcher_form == gameobjects.launcher_form.player)
            {
                if (other.gameObject.CompareTag("Enemy"))
                {
                    pain_list.Remove(other.gameObject);
                }
            }
        }
    }
}


//场景管理脚本
public class object_pool : MonoBehaviour
{
    //幻影对象池
    public List<GameObject> phantom_object_pool;
    /// <summary>
    /// The prefab instantiated for the initial fill and whenever the pool runs empty.
    /// </summary>
    public GameObject phantom_object_perfab;
    //消融对象池
    public List<GameObject> melt_object_pool;
    public GameObject melt_object_perfab;
    //激光对象池
    public List<GameObject> laser_object_pool;
    public GameObject laser_object_perfab;
    
    /// <summary>
    /// Each fill method clears its list first, so entries assigned in the inspector are discarded.
    /// </summary>
    private void Start()
    {
        phantom_object_pool_start();
        laser_object_pool_start();
        melt_object_pool_start();
    }
    //幻影对象池初始化
    private void phantom_object_pool_start()
    {
        phantom_object_pool.Clear();
        // Starts with 30 phantoms. The melt and laser pools start with 10 each.
        for (int i = 0; i < 30; i++)
        {
            GameObject new_object = Instantiate(phantom_object_perfab);
            DontDestroyOnLoad(new_object);
            // New objects go through the same return path, so they start parked, listed and
            // inactive like any returned object.
            return_phantom_object(new_object);
        }
    }
    //消融对象池初始化
    private void melt_object_pool_start()
    {
        melt_object_pool.Clear();
        for (int i = 0; i < 10; i++)
        {
            GameObject new_object = Instantiate(melt_object_perfab);
            DontDestroyOnLoad(new_object);
            return_melt_object(new_object);
        }
    }
    //激光对象池初始化
    private void laser_object_pool_start()
    {
        laser_object_pool.Clear();
        for (int i = 0; i < 10; i++)
        {
            GameObject new_object = Instantiate(laser_object_perfab);
            DontDestroyOnLoad(new_object);
            return_laser_object(new_object);
        }
    }


    //幻影对象池
    //归还  
    public static void return_phantom_object(GameObject pooled_object)
    {
        // Parks the object far away before deactivating it, so it shows at no visible spot when
        // reused.
        pooled_object.transform.position = new Vector3(10000, 10000, 0);
        // GameObject.Find only sees active objects, so this needs an active "data_transf" object
        // carrying object_pool.
        GameObject.Find("data_transf").GetComponent<object_pool>().phantom_object_pool.Add(pooled_object);
        pooled_object.SetActive(false);
    }
    //使用
    public static GameObject use_phantom_object(Sprite _sprite, Vector3 _position, float _hide_time,int director=1,float angle=0,float _animatpr_speed=1)
    {
        var object_pool=GameObject.Find("data_transf").GetComponent<object_pool>().phantom_object_pool;
        // An empty pool grows by one new instance, so index 0 below always exists.
        if (object_pool.Count == 0)
        {
            GameObject new_object = Instantiate(GameObject.Find("data_transf").GetComponent<object_pool>().phantom_object_perfab);
            DontDestroyOnLoad(new_object);
            return_phantom_object(new_object);
        }

        GameObject used_object = object_pool[0];
        object_pool[0].SetActive(true);
        object_pool[0].transform.position = _position;
        object_pool[0].GetComponent<object_perfab>().hide_time = _hide_time;
        object_pool[0].GetComponent<object_perfab>().this_animator.speed = _animatpr_speed;
        object_pool[0].GetComponent<object_perfab>().this_sprite_renderer.sprite = _sprite;
        // director sets the sign of the x scale: -1 mirrors the sprite horizontally.
        object_pool[0].transform.localScale = new Vector3(director, 1, 1);
        object_pool[0].transform.eulerAngles = new Vector3(0, 0, angle);
        // The reference is taken before RemoveAt, so the caller gets the object that was just
        // configured.
        object_pool.RemoveAt(0);
        return used_object;
    }

    //消融对象池
    //使用
    public static void use_melt_object(Sprite _sprite, Vector3 _position, Vector3 _scale, float _hide_time,Color _color,int  _melt_scale)
    {

        var object_pool = GameObject.Find("data_transf").GetComponent<object_pool>().melt_object_pool;
        if (object_pool.Count == 0)
        {
            GameObject new_object = Instantiate(GameObject.Find("data_transf").GetComponent<object_pool>().melt_object_perfab);
            DontDestroyOnLoad(new_object);
            return_melt_object(new_object);
        }
        object_pool[0].SetActive(true);
        object_pool[0].transform.position = _position;
        object_pool[0].transform.localScale = _scale;
        object_pool[0].GetComponent<object_perfab>().hide_time = _hide_time;
        object_pool[0].GetComponent<object_perfab>().this_sprite_renderer.sprite = _sprite;
        object_pool[0].GetComponent<object_perfab>().melt_time = _hide_time;
        object_pool[0].GetComponent<object_perfab>().melt_speed = 1 / _hide_time;
        // Setting values through material gives this renderer its own material instance, so other
        // pooled objects keep their settings.
        object_pool[0].GetComponent<object_perfab>().this_sprite_renderer.material.SetInt("_scale", _melt_scale);
        object_pool[0].GetComponent<object_perfab>().this_sprite_renderer.material.SetColor("_color", _color);
        // Nothing is returned: the object gives itself back when its countdown ends.
        object_pool.RemoveAt(0);

    }
    //归还  
    public static void return_melt_object(GameObject pooled_object)
    {
        pooled_object.transform.position = new Vector3(10000, 10000, 0);
        GameObject.Find("data_transf").GetComponent<object_pool>().melt_object_pool.Add(pooled_object);
        pooled_object.SetActive(false);
    }
    //归还  
    public static void return_laser_object(GameObject pooled_object)
    {
        pooled_object.transform.position = new Vector3(10000, 10000, 0);
        // Clearing laser_is_on stops a parked laser from repositioning or dealing damage.
        pooled_object.GetComponent<object_perfab>().laser_is_on = false;
        GameObject.Find("data_transf").GetComponent<object_pool>().laser_object_pool.Add(pooled_object);
        pooled_object.SetActive(false);
    }
    //使用
    public static GameObject use_laser_object(Vector2 _start_point, Vector2 _end_point, float _hide_time, gameobjects.launcher_form _launcherform, float _attack, gameobjects.elements _element,bool is_fixed_length,Color this_color,float _length=0)
    {
        // This overload uses two fixed points. The Transform overload below follows moving objects
        // instead.
        var object_pool = GameObject.Find("data_transf").GetComponent<object_pool>().laser_object_pool;
        if (object_pool.Count == 0)
        {
            GameObject new_object = Instantiate(GameObject.Find("data_transf").GetComponent<object_pool>().laser_object_perfab);
            DontDestroyOnLoad(new_object);
            return_laser_object(new_object);
        }
        object_pool[0].SetActive(true);
        object_pool[0].GetComponent<object_perfab>().start_point=_start_point;
        object_pool[0].GetComponent<SpriteRenderer>().color = this_color;
        object_pool[0].GetComponent<object_perfab>().end_point = _end_point;
        object_pool[0].GetComponent<object_perfab>().is_use_transform = false;
        object_pool[0].GetComponent<object_perfab>().hide_time = _hide_time;
        object_pool[0].GetComponent<object_perfab>().laser_is_fixed_length = is_fixed_length;
        object_pool[0].GetComponent<object_perfab>().length = _length;
        object_pool[0].GetComponent<object_perfab>().laser_is_on = true;
        object_pool[0].GetComponent<object_perfab>().this_launcher_form = _launcherform;
        object_pool[0].GetComponent<object_perfab>().set_laser_attack_element(_attack, _element);
        // Runs last, so targets from the object's previous use are dropped before it starts.
        object_pool[0].GetComponent<object_perfab>().reset_laser();
        GameObject used_object=object_pool[0];
        object_pool.RemoveAt(0);
        return used_object;

    }
    public static GameObject use_laser_object(Transform _start_point, Transform _end_point, float _hide_time, gameobjects.launcher_form _launcherform, float _attack, gameobjects.elements _element, bool is_fixed_length, Color this_color, float _length = 0)
    {
        var object_pool = GameObject.Find("data_transf").GetComponent<object_pool>().laser_object_pool;
        if (object_pool.Count == 0)
        {
            GameObject new_object = Instantiate(GameObject.Find("data_transf").GetComponent<object_pool>().laser_object_perfab);
            DontDestroyOnLoad(new_object);
            return_laser_object(new_object);
        }
        object_pool[0].SetActive(true);
        object_pool[0].GetComponent<object_perfab>().start_point_transform = _start_point;
        object_pool[0].GetComponent<SpriteRenderer>().color = this_color;
        object_pool[0].GetComponent<object_perfab>().end_point_transform = _end_point;
        // object_perfab reads both transforms every physics step while the laser is on.
        object_pool[0].GetComponent<object_perfab>().is_use_transform = true;
        object_pool[0].GetComponent<object_perfab>().hide_time = _hide_time;
        object_pool[0].GetComponent<object_perfab>().laser_is_fixed_length = is_fixed_length;
        object_pool[0].GetComponent<object_perfab>().length = _length;
        object_pool[0].GetComponent<object_perfab>().laser_is_on = true;
        object_pool[0].GetComponent<object_perfab>().this_launcher_form = _launcherform;
        object_pool[0].GetComponent<object_perfab>().set_laser_attack_element(_attack, _element);
        object_pool[0].GetComponent<object_perfab>().reset_laser();
        GameObject used_object = object_pool[0];
        object_pool.RemoveAt(0);
        return used_object;
    }
}
