/*
 * Draws the aiming aid on the arm object and rotates it each frame toward the right joystick's
 * direction. In line mode, a LineRenderer runs from the weapon launcher to an end marker. In heart
 * mode, the end marker shows a sprite and the line is parked. The two modes exclude each other:
 * opening one turns the other off, unticks the other's toggle on the player and saves the choice
 * to user_settings_data. Start loads the saved flags, reparents this object to arm and reopens the
 * saved mode, with the heart taking precedence. Every public setter loads the settings, changes
 * one field, saves, and applies the value.
 */
using UnityEngine;
using UnityEngine.UI;
using gameobjects;

public class help_line : MonoBehaviour
{
    //主角脚本获取
    [HideInInspector]
    public player_s thisplayer_script;
    public bool can_help_heart = true;
    public LineRenderer this_line;
    public GameObject help_line_end;
    private Joystick right_handle;
    public bool can_help_line = false;
    public Sprite[] helpheart_sprites;
    public Transform launcher_create_transform;

    void Start()
    {
        thisplayer_script = player_s.instance;
        right_handle = thisplayer_script.right_handle;
        can_help_line = gameobjects.user_settings_data.load_user_settings_data().open_helpline;
        can_help_heart = gameobjects.user_settings_data.load_user_settings_data().open_helpheart;
        // Reparented under the object named arm and centred on it, so the aid follows the arm's
        // position.
        transform.parent = GameObject.Find("arm").transform;
        transform.localPosition = new Vector2(0,0);

        if(gameobjects.user_settings_data.load_user_settings_data().open_helpheart == true)
        {
            // Returning here skips the line check, so if both flags were saved as on, only the
            // heart opens.
            help_heart_open(true);
            return;
        }
        else if(gameobjects.user_settings_data.load_user_settings_data().open_helpline == true)
        {
            help_line_open(true);
        }
    }
    
    void Update()
    {
        Vector2 direction = right_handle.Direction;
        //触摸位置随屏幕转换而改变

        if (Mathf.Abs(direction.x) + Mathf.Abs(direction.y) != 0 )
        {
          // Vector2.Angle returns an unsigned 0..180, and the quadrant steps below give it a sign.
          // Example: (1,-1) gives 45, which becomes -45. On the left half, (-1,-1) gives 135,
          // which becomes 45, and (-1,1) gives 135, which becomes -45; so left-side directions are
          // mirrored across the vertical axis.
          float angle =  Vector2.Angle(direction, Vector2.right);
          if(direction.y < 0 && direction.x > 0)
          {
            angle = -angle;
          }
          if(direction.x < 0)
          {
              if(direction.y < 0)
              {
                  angle = 180 - angle;
              }
              if(direction.y > 0)
              {
                  angle = -(180 - angle);
              }
          }
          this.transform.eulerAngles = new Vector3(0,0,angle);
        }


        // On Android, pressed means the stick is off-centre by more than 0.01 in |x|+|y|. On the
        // Windows editor or player, it means the left mouse button is held. On any other platform,
        // it is never pressed.
        bool is_pressed = false;
        //安卓设备为UI触控
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Mathf.Abs(right_handle.Direction.x) + Mathf.Abs(right_handle.Direction.y) > 0.01f)
            {
                is_pressed = true;
            }
        }
        //PC设备为鼠标输入
        else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (Input.GetMouseButton(0))
            {
                is_pressed = true;
            }
        }


        //非远程无后坐力武器
        if (can_help_line && is_pressed)
        {
            // The line starts at launcher_create_transform for every weapon except
            // boomerang_blade, and at this object for that weapon. Either way, when
            // launcher_create_transform is null the start point is not set and keeps its previous
            // value.
            if(arm.instance.this_armobject.arm_type != arm_types.boomerang_blade)
            {
                if(launcher_create_transform != null)
                {
                    this_line.SetPosition(0, launcher_create_transform.position);
                }
            }
            else //远程无后坐力武器，因为飞旋刃枪口距离辅助点过长
            {
                if(launcher_create_transform != null)
                {
                    this_line.SetPosition(0, this.transform.position);
                }
            }
            this_line.SetPosition(1, help_line_end.transform.position);
        }
        else
        {
            // With the line off, both ends are parked at (0,10001) and (0,10000) rather than
            // disabling the renderer.
            this_line.SetPosition(0, new Vector2(0, 10001));
            this_line.SetPosition(1, new Vector2(0, 10000));
        }

        // Heart mode parks the line every frame, whatever the branch above did. It then shows
        // helpheart_sprites[1] while aiming and [0] when idle, so the array needs at least two
        // entries.
        if (can_help_heart)
        {
            this_line.SetPosition(0, new Vector2(0, 10001));
            this_line.SetPosition(1, new Vector2(0, 10000));
            bool isinput = false;
            //安卓设备为UI触控
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Mathf.Abs(right_handle.Direction.x) + Mathf.Abs(right_handle.Direction.y) > 0.01f)
                {
                    isinput = true;
                }
            }
            //PC设备为鼠标输入
            else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                if (Input.GetMouseButton(0))
                {
                    isinput = true;
                }
            }
            if (isinput)
            {
                help_line_end.GetComponent<SpriteRenderer>().sprite = helpheart_sprites[1];
                help_line_end.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                // While idle in heart mode, the arm object's rotation is reset to identity every
                // frame.
                GameObject.Find("arm").transform.rotation = Quaternion.identity;
                help_line_end.GetComponent<SpriteRenderer>().sprite = helpheart_sprites[0];
                help_line_end.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
        }
        else
        {
            // Outside heart mode, the end marker is made fully transparent, so only the line
            // shows.
            help_line_end.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
    }

    public void help_heart_open(bool value)
    {
        user_settings_data settings = gameobjects.user_settings_data.load_user_settings_data();
        settings.open_helpheart = value;
        can_help_heart = value;
        if(can_help_heart) 
        {     
            can_help_line = false;
            thisplayer_script.helpline_toggle.isOn = false;
            settings.open_helpline = false;
        }
        // The marker distance comes from the saved heart length even when value is false; in that
        // case only the heart flag changes and the line mode is left as it was.
        transform.GetChild(0).localPosition = new Vector3(settings.length_helpheart,0,0);
        gameobjects.user_settings_data.save_user_settings_data(settings);
    }
    
    public void help_width_set(float value)
    {
        // The line uses one uniform width, with the same value at both ends.
        this_line.startWidth = value;
        this_line.endWidth = value;
        
        user_settings_data settings = gameobjects.user_settings_data.load_user_settings_data();
        settings.width_helpline = value;
        gameobjects.user_settings_data.save_user_settings_data(settings);
    }
    public void help_length_set(float value)
    {
        // Both length setters move the same child marker; only the saved field differs, so line
        // and heart lengths are stored apart but shown on one marker.
        transform.GetChild(0).localPosition = new Vector3(value,0,0);
        
        user_settings_data settings = gameobjects.user_settings_data.load_user_settings_data();
        settings.length_helpline = value;
        gameobjects.user_settings_data.save_user_settings_data(settings);
    }
    public void helpheart_length_set(float value)
    {
        transform.GetChild(0).localPosition = new Vector3(value,0,0);
        
        user_settings_data settings = gameobjects.user_settings_data.load_user_settings_data();
        settings.length_helpheart = value;
        gameobjects.user_settings_data.save_user_settings_data(settings);
    }

    public void help_line_open(bool value)
    {
        user_settings_data settings = gameobjects.user_settings_data.load_user_settings_data();
        settings.open_helpline = value;
        can_help_line = value;
        if(can_help_line) 
        {
            can_help_heart = false;
            thisplayer_script.helpheart_toggle.isOn = false;
            settings.open_helpheart = false;
        }
        transform.GetChild(0).localPosition = new Vector3(settings.length_helpline,0,0);
        gameobjects.user_settings_data.save_user_settings_data(settings);
    }

    /// <summary>
    /// This overload takes settings already in hand, so each channel setter applies the value it
    /// just saved without a reload; the public overload below reloads from storage. Color(r,g,b)
    /// leaves alpha at 1.
    /// </summary>
    private void color_set(user_settings_data settings)
    {
        this_line.endColor = new Color(settings.red_helpline,settings.green_helpline,settings.blue_helpline);
        this_line.startColor = new Color(settings.red_helpline,settings.green_helpline,settings.blue_helpline);
    }

    public void color_set()
    {
        user_settings_data settings = gameobjects.user_settings_data.load_user_settings_data();
        this_line.endColor = new Color(settings.red_helpline,settings.green_helpline,settings.blue_helpline);
        this_line.startColor = new Color(settings.red_helpline,settings.green_helpline,settings.blue_helpline);
    }

    public void color_red_set(float value)
    {
        // Each channel setter saves first and then recolours; the value goes straight into a Color
        // component, whose range is 0 to 1.
        user_settings_data settings = gameobjects.user_settings_data.load_user_settings_data();
        settings.red_helpline = value;
        gameobjects.user_settings_data.save_user_settings_data(settings);
        color_set(settings);
    }
    public void color_blue_set(float value)
    {
        user_settings_data settings = gameobjects.user_settings_data.load_user_settings_data();
        settings.blue_helpline = value;
        gameobjects.user_settings_data.save_user_settings_data(settings);
        color_set(settings);
    }
    public void color_green_set(float value)
    {
        user_settings_data settings = gameobjects.user_settings_data.load_user_settings_data();
        settings.green_helpline = value;
        gameobjects.user_settings_data.save_user_settings_data(settings);
        color_set(settings);
    }

}
