/*
 * Describes the player hero. dataset fills the stats inherited from creature and the shield fields
 * for a hero id. all_rotate sets, on each call, which way the hero faces and where the arm points.
 * gang_air_remove lets the shield absorb incoming damage. all_rotate reads shared state from
 * player_s.instance, arm.instance and datatransf_script.instance. Facing is the sign of a
 * transform's localScale.x: positive faces right, negative faces left. Auto aim steers from the
 * nearest enemy, while manual aim reads two joysticks on Android, or keys plus the mouse on
 * Windows.
 */
using UnityEngine;
using UnityEngine.UI;//引用

namespace gameobjects
{
    public class playerclass: creature
    {

        public bool can_move = true;
        public player_types player_type;
        public float attackspeed;
        public float ballspeed;
        public float duringtime;
        public float gang_air;//罡气
        /// <summary>
        /// Only the shenji ids (3 and 5) get a nonzero value in dataset; every other hero's shield
        /// stays at 0.
        /// </summary>
        public float max_gang_air;//最大罡气上限
        public float gang_air_recovery;
        public int no_hurt_time;
        public float kill_recovery;

        /// <summary>
        /// Picks a hero kit by id: 1, 4 and 6 give fengu, 2 gives wanhua, 3 and 5 give shenji, and
        /// 7 gives kui. Ids that share a case get identical stats and differ only in id afterwards.
        /// Id 0, and any id with no case, leaves every field as it was, including
        /// creature_gameobject and id.
        /// </summary>
        public void dataset(int _id,GameObject player_gameobjects)
        {
            switch (_id)
            {
                case 1:
                case 4:
                case 6:
                    {
                        creature_gameobject = player_gameobjects;
                        id = _id;
                        no_hurt_time = 0;
                        name = "焚谷";
                        player_type = player_types.fengu;
                        movespeed = 80;
                        maxhp = 150;
                        recovery = 0;
                        gang_air = 0;
                        gang_air_recovery = 0;
                        max_gang_air = 0;
                        // hp copies maxhp so the hero starts at full health; this line must stay
                        // after the maxhp assignment.
                        hp = maxhp;
                        kill_recovery = 0;
                        break;
                    }
                case 2:
                    {
                        creature_gameobject = player_gameobjects;
                        id = _id;
                        name = "万华";
                        no_hurt_time = 0;
                        player_type = player_types.wanhua;
                        movespeed = 85;
                        maxhp = 120;
                        recovery = 0;
                        gang_air = 0;
                        gang_air_recovery = 0;
                        max_gang_air = 0;
                        hp = maxhp;
                        kill_recovery = 0;
                        break;
                    }
                case 3:
                case 5:
                    {
                        creature_gameobject = player_gameobjects;
                        id = _id;
                        name = "神机";
                        no_hurt_time = 0;
                        player_type = player_types.shenji;
                        movespeed = 77;
                        maxhp = 50;
                        recovery = 0;
                        max_gang_air = 20;
                        // The shenji shield starts full, at 20 of a maximum of 20, and
                        // gang_air_recovery is set to 0.5.
                        gang_air = max_gang_air;
                        gang_air_recovery = 0.5f;
                        hp = maxhp;
                        kill_recovery = 0;
                        break;
                    }
                case 7:
                    {
                        creature_gameobject = player_gameobjects;
                        id = _id;
                        no_hurt_time = 0;
                        name = "葵";
                        player_type = player_types.kui;
                        movespeed = 80f;
                        maxhp = 130;
                        recovery = 0f;
                        gang_air = 0;
                        gang_air_recovery = 0;
                        max_gang_air = 0;
                        hp = maxhp;
                        kill_recovery = 0;
                        break;
                    }
                // Id 0 reaches a case that changes nothing, the same result as an id that has no
                // case.
                case 0:
                    break;
            }
        }

        /// <summary>
        /// Sets facing and arm angle from the current input mode. Facing keeps the magnitude of
        /// localScale.x, flips only its sign, and forces z to 1 on playertransform. bow_slider gets
        /// scale x +1 or -1 for the side being aimed at, and only while a bow is equipped. A
        /// fast_sword arm is never rotated here. In manual mode, a branch with no input leaves
        /// facing and rotation as they were.
        /// </summary>
        public static void all_rotate(Joystick left, Joystick right, Transform playertransform, Transform armtransform)
        {
            bool left_input, right_input;
            // Auto aim rotates arm.instance toward player_s.instance.near_enemy. Facing for this
            // mode is set in the else branch further down.
            if (datatransf_script.instance.is_auto_aim && arm.instance.this_armobject.arm_type != arm_types.fast_sword)
            {
                if (player_s.instance.near_enemy != null)
                {
                    var direction = (player_s.instance.near_enemy.transform.position - player_s.instance.transform.position);
                    // Vector2.Angle is unsigned (0 to 180), so the sign is taken from direction.y.
                    float angle = Vector2.Angle(direction, Vector2.right);
                    if (direction.y < 0)
                    {
                        angle = -angle;
                    }

                    // Targets beyond ±90 degrees are folded into the same -90..90 range used for
                    // right-side targets. Up-left at 135 becomes -(180-135) = -45. Down-left at
                    // -135 becomes -(180+135) = -315, which is the same rotation as 45.
                    if (Mathf.Abs(angle) > 90)
                    {
                        angle = 180 - angle;
                        angle = -angle;
                    }
                    // eulerAngles sets the world rotation, so the z angle is absolute whatever the
                    // parent's rotation.
                    arm.instance.transform.eulerAngles = new Vector3(0, 0, angle);
                }
                else
                {
                    // With near_enemy null, the arm is set level at 0 degrees.
                    arm.instance.transform.eulerAngles = new Vector3(0, 0, 0);
                }


            }

            // Both flags start false on each call; the Windows branches recompute them from keys
            // and the mouse.
            left_input = false;
            right_input = false;
            if (!datatransf_script.instance.is_auto_aim)
            {
                // Only Android and the Windows player or editor are handled; on any other
                // platform, manual mode changes nothing.
                if (Application.platform == RuntimePlatform.Android)
                {
                    // A stick counts as active when either axis is nonzero; an exact zero sum
                    // means it is released.
                    if ((Mathf.Abs(left.Vertical) + Mathf.Abs(left.Horizontal)) == 0)
                    {
                        left_input = false;

                    }
                    else
                    {
                        left_input = true;

                    }
                    if ((Mathf.Abs(right.Vertical) + Mathf.Abs(right.Horizontal)) == 0)
                    {
                        right_input = false;
                    }
                    else
                    {
                        right_input = true;
                    }

                    // The right stick takes priority. While it is active, facing follows its
                    // horizontal sign, the arm follows its direction, and the left stick is
                    // ignored.
                    if (right_input)
                    {
                        if (right.Horizontal > 0)
                        {
                            // With a bow and the reverse toggle on, the body faces away from the
                            // aim side. bow_slider still follows the aim side, so its scale x is 1
                            // here whichever way the body faces.
                            if (arm.instance.this_armobject.arm_type == arm_types.bow && player_s.instance.reverse_bow_toggle.isOn)
                            {
                                playertransform.localScale = new Vector3(
                                -Mathf.Abs(playertransform.localScale.x),
                                playertransform.localScale.y,
                                1);
                            }
                            else
                            {
                                playertransform.localScale = new Vector3(
                                Mathf.Abs(playertransform.localScale.x),
                                playertransform.localScale.y,
                                1);
                            }

                            if (arm.instance.this_armobject.arm_type == arm_types.bow)
                            {
                                player_s.instance.bow_slider.transform.localScale = new Vector3(1f, 1f, 1f);
                            }
                        }
                        else if (right.Horizontal < 0)
                        {
                            if (arm.instance.this_armobject.arm_type == arm_types.bow && player_s.instance.reverse_bow_toggle.isOn)
                            {
                                playertransform.localScale = new Vector3(
                                    Mathf.Abs(playertransform.localScale.x),
                                    playertransform.localScale.y,
                                    1);
                            }
                            else
                            {
                                playertransform.localScale = new Vector3(
                                    -Mathf.Abs(playertransform.localScale.x),
                                    playertransform.localScale.y,
                                    1);
                            }


                            if (arm.instance.this_armobject.arm_type == arm_types.bow)
                            {
                                player_s.instance.bow_slider.transform.localScale = new Vector3(-1f, 1f, 1f);
                            }
                        }

                        if (arm.instance.this_armobject.arm_type != arm_types.fast_sword)
                        {
                            // The unsigned angle is turned into a signed angle on the right half
                            // and mirrored on the left half. For example, (1,-1): 45 becomes -45;
                            // (-1,-1): 135 becomes 180-135 = 45; (-1,1): 135 becomes -(180-135) =
                            // -45.
                            var angle = Vector2.Angle(right.Direction, Vector2.right);

                            if ((right.Direction.y < 0) && (right.Direction.x > 0))
                            {
                                angle = -angle;
                            }
                            if (right.Direction.x < 0)
                            {
                                if (right.Direction.y < 0)
                                {
                                    angle = 180 - angle;
                                }
                                if (right.Direction.y > 0)
                                {
                                    angle = -(180 - angle);
                                }
                            }
                            // Writes to the armtransform argument; the Windows branch below
                            // instead looks up the object named arm.
                            armtransform.eulerAngles = new Vector3(0, 0, angle);
                        }
                    }
                    else if (left_input && !right_input)
                    {
                        // Only the left stick is moving, so facing follows its horizontal sign and
                        // the arm keeps its last rotation. A stick held exactly vertical leaves
                        // facing unchanged.
                        if (left.Horizontal > 0)
                        {
                            playertransform.localScale = new Vector3(
                                Mathf.Abs(playertransform.localScale.x),
                                playertransform.localScale.y,
                                1);
                            if (arm.instance.this_armobject.arm_type == arm_types.bow)
                            {
                                player_s.instance.bow_slider.transform.localScale = new Vector3(1f, 1f, 1f);
                            }
                        }
                        else if (left.Horizontal < 0)
                        {
                            playertransform.localScale = new Vector3(
                                -Mathf.Abs(playertransform.localScale.x),
                                playertransform.localScale.y,
                                1);
                            if (arm.instance.this_armobject.arm_type == arm_types.bow)
                            {
                                player_s.instance.bow_slider.transform.localScale = new Vector3(-1f, 1f, 1f);
                            }
                        }
                    }
                }
                else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
                {
                    // GetAxisRaw gives -1, 0 or 1 for keys, so this test counts only a held left
                    // or right key.
                    if (Mathf.Abs(Input.GetAxisRaw("Horizontal")) == 1f)
                        left_input = true;
                    else
                        left_input = false;
                    // Holding the left mouse button is the aiming input, and it takes priority
                    // over the keys.
                    if (Input.GetMouseButton(0))
                        right_input = true;
                    else
                        right_input = false;
                    // The mouse point in world space is compared with the player's x to pick the
                    // facing side. A click at exactly the player's x keeps the current facing.
                    var click_position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    if (right_input)
                    {
                        if (click_position.x > playertransform.position.x)
                        {

                            if (arm.instance.this_armobject.arm_type == arm_types.bow && player_s.instance.reverse_bow_toggle.isOn)
                            {
                                playertransform.localScale = new Vector3(
                                -Mathf.Abs(playertransform.localScale.x),
                                playertransform.localScale.y,
                                1);
                            }
                            else
                            {
                                playertransform.localScale = new Vector3(
                                Mathf.Abs(playertransform.localScale.x),
                                playertransform.localScale.y,
                                1);
                            }


                            if (arm.instance.this_armobject.arm_type == arm_types.bow)
                            {
                                player_s.instance.bow_slider.transform.localScale = new Vector3(1f, 1f, 1f);
                            }
                        }
                        else if (click_position.x < playertransform.position.x)
                        {
                            if (arm.instance.this_armobject.arm_type == arm_types.bow && player_s.instance.reverse_bow_toggle.isOn)
                            {
                                playertransform.localScale = new Vector3(
                                    Mathf.Abs(playertransform.localScale.x),
                                    playertransform.localScale.y,
                                    1);
                            }
                            else
                            {
                                playertransform.localScale = new Vector3(
                                    -Mathf.Abs(playertransform.localScale.x),
                                    playertransform.localScale.y,
                                    1);
                            }


                            if (arm.instance.this_armobject.arm_type == arm_types.bow)
                            {
                                player_s.instance.bow_slider.transform.localScale = new Vector3(-1f, 1f, 1f);
                            }
                        }

                        if (arm.instance.this_armobject.arm_type != arm_types.fast_sword)
                        {
                            // Uses the same signed, mirrored angle as the joystick path, measured
                            // from the arm position to the mouse point instead of from a stick
                            // direction.
                            var angle = Vector2.Angle((click_position - armtransform.position), Vector2.right);

                            if (((click_position - armtransform.position).y < 0) && ((click_position - armtransform.position).x > 0))
                            {
                                angle = -angle;
                            }
                            if ((click_position - armtransform.position).x < 0)
                            {
                                if ((click_position - armtransform.position).y < 0)
                                {
                                    angle = 180 - angle;
                                }
                                if ((click_position - armtransform.position).y > 0)
                                {
                                    angle = -(180 - angle);
                                }
                            }
                            // The arm is found by name on every call rather than taken from
                            // armtransform.
                            GameObject.Find("arm").transform.eulerAngles = new Vector3(0, 0, angle);
                        }
                    }
                    else if (left_input)
                    {
                        // Keys change facing only while the mouse button is up; the arm keeps its
                        // rotation.
                        if (Input.GetAxisRaw("Horizontal") > 0)
                        {
                            playertransform.localScale = new Vector3(
                                Mathf.Abs(playertransform.localScale.x),
                                playertransform.localScale.y,
                                1);
                            if (arm.instance.this_armobject.arm_type == arm_types.bow)
                            {
                                player_s.instance.bow_slider.transform.localScale = new Vector3(1f, 1f, 1f);
                            }
                        }
                        else if (Input.GetAxisRaw("Horizontal") < 0)
                        {
                            playertransform.localScale = new Vector3(
                                -Mathf.Abs(playertransform.localScale.x),
                                playertransform.localScale.y,
                                1);
                            if (arm.instance.this_armobject.arm_type == arm_types.bow)
                            {
                                player_s.instance.bow_slider.transform.localScale = new Vector3(-1f, 1f, 1f);
                            }
                        }
                    }
                }
            }
            else
            {
                // In auto aim with an enemy, the body faces the enemy's side, and an equal x
                // counts as right. This path flips this_player.creature_gameobject and keeps its
                // scale z, instead of using playertransform.
                if (player_s.instance.near_enemy != null)
                {
                    if (player_s.instance.near_enemy.transform.position.x < player_s.instance.transform.position.x)
                    {
                        Vector3 scale = player_s.instance.this_player.creature_gameobject.transform.localScale;
                        player_s.instance.this_player.creature_gameobject.transform.localScale = new Vector3(
                        -Mathf.Abs(scale.x),
                        scale.y,
                        scale.z);

                        if (arm.instance.this_armobject.arm_type == arm_types.bow)
                        {
                            player_s.instance.bow_slider.transform.localScale = new Vector3(-1f, 1f, 1f);
                        }
                    }
                    else
                    {
                        Vector3 scale = player_s.instance.this_player.creature_gameobject.transform.localScale;
                        player_s.instance.this_player.creature_gameobject.transform.localScale = new Vector3(
                        Mathf.Abs(scale.x),
                        scale.y,
                        scale.z);

                        if (arm.instance.this_armobject.arm_type == arm_types.bow)
                        {
                            player_s.instance.bow_slider.transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                    }

                }
                else
                {
                    // In auto aim with no enemy, facing follows movement input only; the arm was
                    // already set to 0 degrees above.
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        if (left.Horizontal > 0)
                        {
                            playertransform.localScale = new Vector3(
                                Mathf.Abs(playertransform.localScale.x),
                                playertransform.localScale.y,
                                1);
                            if (arm.instance.this_armobject.arm_type == arm_types.bow)
                            {
                                player_s.instance.bow_slider.transform.localScale = new Vector3(1f, 1f, 1f);
                            }
                        }
                        else if (left.Horizontal < 0)
                        {
                            playertransform.localScale = new Vector3(
                                -Mathf.Abs(playertransform.localScale.x),
                                playertransform.localScale.y,
                                1);
                            if (arm.instance.this_armobject.arm_type == arm_types.bow)
                            {
                                player_s.instance.bow_slider.transform.localScale = new Vector3(-1f, 1f, 1f);
                            }
                        }
                    }
                    else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
                    {
                        // The same full-key test as in manual mode; only a held left or right key
                        // changes facing.
                        if (Mathf.Abs(Input.GetAxisRaw("Horizontal")) == 1f)
                            left_input = true;
                        else
                            left_input = false;
                        if (left_input)
                        {

                            if (Input.GetAxisRaw("Horizontal") > 0)
                            {
                                playertransform.localScale = new Vector3(
                                    Mathf.Abs(playertransform.localScale.x),
                                    playertransform.localScale.y,
                                    1);
                                if (arm.instance.this_armobject.arm_type == arm_types.bow)
                                {
                                    player_s.instance.bow_slider.transform.localScale = new Vector3(1f, 1f, 1f);
                                }
                            }
                            else if (Input.GetAxisRaw("Horizontal") < 0)
                            {
                                playertransform.localScale = new Vector3(
                                    -Mathf.Abs(playertransform.localScale.x),
                                    playertransform.localScale.y,
                                    1);
                                if (arm.instance.this_armobject.arm_type == arm_types.bow)
                                {
                                    player_s.instance.bow_slider.transform.localScale = new Vector3(-1f, 1f, 1f);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs damage through the current hero's shield and returns what is left for hp. The
        /// gang_air_remove_attack bonus b makes the shield drain attack/(1+b). The overflow is
        /// scaled back up by (1+b), so damage past the shield is full strength. Example: b = 1,
        /// gang_air = 5, attack 20: the shield drops to 5-10 = -5, so 5*2 = 10 is returned and the
        /// shield is left at 0.
        /// </summary>
        public static float gang_air_remove(float attack)
        {
            // The shield changed is always that of player_s.instance.this_player.
            playerclass this_player = player_s.instance.this_player;
            // Zero or negative damage is returned unchanged and leaves the shield untouched.
            if (attack <= 0)
                return attack;
            // Heroes with max_gang_air 0 keep gang_air at 0, so any hit passes through whole. For
            // example, with bonus 0.5 and attack 12, the shield goes to -8, and 8 × 1.5 gives back
            // 12.
            this_player.gang_air -= attack / (1f+player_s.instance.this_zengyi.gang_air_remove_attack);
            // The overflow goes to hp, so the spent shield is left at zero, not carried as a debt
            // into the next hit.
            if (this_player.gang_air < 0)
            {
                attack = (-this_player.gang_air);
                this_player.gang_air = 0;
            }
            else
            {
                // A fully absorbed hit returns 0, and the scaling below keeps it 0.
                attack = 0;
            }
            attack *= (1f + player_s.instance.this_zengyi.gang_air_remove_attack);
            return attack;
        }
    }
}
