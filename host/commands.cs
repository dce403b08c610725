// The host's command language: the player's input as typed commands, one a line (see README.md).
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class commands
{
    /// <summary>Runs one command line; returns what it prints (empty for none).</summary>
    public static string run(string line)
    {
        // Words are split on single spaces with empty entries dropped, so "key  Space" still gives
        // two words. A tab is not a separator.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line, or one whose first word starts with "#", prints nothing and runs no frame.
        if (w.Length == 0 || w[0].StartsWith("#")) return "";
        // A missing argument throws an index error, and a bad number throws a parse error; neither
        // is caught here, so both reach the caller instead of returning text.
        switch (w[0])
        {
            case "frames":
                // Zero or a negative count runs no frame.
                frames(int.Parse(w[1]));
                return "";
            case "key":
                // Key names are matched case-insensitively. One frame runs after the press so the
                // game reads it before the next command.
                Input.press(Enum.Parse<KeyCode>(w[1], true));
                frames(1);
                return "";
            case "axis":
                Input.set_axes(number(w[1]), number(w[2]));
                // Every Joystick gets the same vector as the host's axes, so scripts reading
                // either source agree. No frame runs, so the value takes effect on the next frames
                // command.
                foreach (Joystick j in UnityEngine.Object.FindObjectsOfType<Joystick>()) j.input = new Vector2(number(w[1]), number(w[2]));
                return "";
            case "mouse":
                // The button is held only when a fourth word is exactly "down"; any other fourth
                // word, or none, leaves it up.
                Input.set_mouse(number(w[1]), number(w[2]), w.Length > 3 && w[3] == "down");
                return "";
            case "click":
                // Every word after the third is joined back with single spaces into one argument,
                // so "click p m a b" passes "a b".
                return click(w[1], w.Length > 2 ? w[2] : null, w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : null);
            case "type":
                // With no text after the path the field is emptied. No frame runs here.
                find(w[1]).GetComponent<InputField>().text = w.Length > 2 ? string.Join(" ", w, 2, w.Length - 2) : "";
                return "";
            case "slide":
                find(w[1]).GetComponent<Slider>().value = number(w[2]);
                return "";
            case "toggle":
                // Any word other than "on" turns the toggle off.
                find(w[1]).GetComponent<Toggle>().isOn = w[2] == "on";
                return "";
            case "show":
                return show(w[1]);
            case "scene":
                return scene();
            case "player":
                return player();
            case "spawn":
                return spawn(int.Parse(w[1]), number(w[2]), number(w[3]));
            case "enemies":
                return enemies();
            case "load":
                return load(w[1]);
            case "quit":
                // frames checks this flag before each frame, so a quit ends any frame loop that is
                // still running.
                Engine.quit_requested = true;
                return "";
            default:
                // An unknown word is reported rather than thrown, and nothing runs.
                return "unknown command: " + w[0];
        }
    }

    /// <summary>
    /// The tip text and tips_time seen on the previous frame, which print_tip compares against.
    /// </summary>
    static string last_tip;
    static int last_tip_time;

    public static void frames(int n)
    {
        // The loop also ends early once quit is requested, even partway through n.
        for (int i = 0; i < n && !Engine.quit_requested; i++)
        {
            Engine.frame();
            // The tip and the damage checks run after every single frame, so output lines come in
            // frame order.
            print_tip();
            print_damage();
        }
    }

    /// <summary>
    /// Damage numbers already printed, so each is printed once however many frames it stays on
    /// screen.
    /// </summary>
    static readonly System.Collections.Generic.HashSet<pain_num> shown_damage = new System.Collections.Generic.HashSet<pain_num>();

    /// <summary>Damage numbers (launcher.pain_UI) are printed as they appear, with what they stand over.</summary>
    static void print_damage()
    {
        foreach (pain_num n in UnityEngine.Object.FindObjectsOfType<pain_num>())
        {
            // Add is false for a number printed on an earlier frame.
            if (!shown_damage.Add(n)) continue;
            Transform target = n.target_transform;
            // A target under an enemy prints that enemy's id; any other target prints the name of
            // its root object; with no target nothing is added.
            string over = target == null ? "" : " on " + (target.GetComponentInParent<enemy>() != null ? "enemy " + target.GetComponentInParent<enemy>().id : target.root.name);
            // The amount printed is the number's Text as the game wrote it.
            Engine.output("damage " + n.GetComponent<Text>().text + over);
        }
        // Destroyed numbers compare equal to null under Unity's == and are dropped here, so the
        // set does not grow over a long run.
        shown_damage.RemoveWhere(n => n == null);
    }

    /// <summary>The game's tips (datatransf_script.global_tips_display) are printed as they show.</summary>
    static void print_tip()
    {
        datatransf_script d = datatransf_script.instance;
        string tip = d != null && d.tips_plan != null && d.tips_plan.activeSelf ? d.tips_ui.text : null;
        // Prints when a visible tip's text differs from last frame's, or when tips_time is lower
        // than last frame's. For example, the same tip with tips_time 5 and then 2 prints a second
        // time.
        if (tip != null && (tip != last_tip || datatransf_script.tips_time < last_tip_time)) Engine.output("tip: " + tip);
        // A hidden tip stores null, so the same text showing again later is printed again.
        last_tip = tip;
        last_tip_time = datatransf_script.tips_time;
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any system locale.
    /// </summary>
    static float number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// An object by path from a root, inactive ones too; else by name as GameObject.Find does. A number as a step
    /// of the path is the child at that position (0 first): the copies a script makes at run time share one name.
    /// </summary>
    public static GameObject find(string path)
    {
        // Tried in order: the host's path lookup, then GameObject.Find (which finds only active
        // objects), then numbered steps.
        GameObject g = Engine.find(path) ?? GameObject.Find(path) ?? by_position(path);
        if (g == null) throw new ArgumentException("no object " + path);
        return g;
    }

    static GameObject by_position(string path)
    {
        // Slashes at either end are ignored. The first step must be a root name known to
        // Engine.find.
        string[] steps = path.Trim('/').Split('/');
        Transform t = Engine.find(steps[0])?.transform;
        for (int i = 1; i < steps.Length && t != null; i++)
            t = int.TryParse(steps[i], out int n) ? (n >= 0 && n < t.childCount ? t.GetChild(n) : null) : t.Find(steps[i]);
        return t != null ? t.gameObject : null;
    }

    /// <summary>A press of a UI control: its Button's onClick, or the named public method of a script on it (as the inspector wires it).</summary>
    public static string click(string path, string method, string arg)
    {
        GameObject g = find(path);
        if (method == null)
        {
            // With no method given, the object's Selectable is pressed; an object without one is
            // reported, not thrown.
            Selectable s = g.GetComponent<Selectable>();
            if (s == null) return "no control at " + path;
            s.press();
        }
        else
        {
            foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
            {
                // Only public instance methods are matched. The first component in GetComponents
                // order that has one takes the call.
                MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
                if (m == null) continue;
                object[] args = null;
                // A method with one parameter gets the argument parsed as an int, a fresh
                // PointerEventData for a pointer handler, or else the raw string, which may be
                // null.
                if (m.GetParameters().Length == 1)
                {
                    Type p = m.GetParameters()[0].ParameterType;
                    args = new object[] { p == typeof(int) ? int.Parse(arg) : p == typeof(UnityEngine.EventSystems.PointerEventData) ? new UnityEngine.EventSystems.PointerEventData() : (object)arg };
                }
                Engine.call(mb, m, args);
                // One frame runs after the call so its effects show before the next command.
                frames(1);
                return "";
            }
            return "no method " + method + " at " + path;
        }
        frames(1);
        return "";
    }

    public static string show(string path)
    {
        GameObject g = find(path);
        StringBuilder sb = new StringBuilder();
        // The first line is the path and whether the object is active in the hierarchy.
        sb.Append(path).Append(g.activeInHierarchy ? " active" : " inactive").Append('\n');
        // Passing true includes inactive children, so hidden panels can be inspected too.
        foreach (Component c in g.GetComponentsInChildren<Component>(true))
        {
            // Each kind of component yields one value. A Text with empty text is skipped, and an
            // Image counts only when it has a sprite and is active.
            string value = c is Text t && !string.IsNullOrEmpty(t.text) ? t.text
                : c is Slider s ? "value " + s.value.ToString(CultureInfo.InvariantCulture)
                : c is Toggle o ? (o.isOn ? "on" : "off")
                : c is Image i && i.sprite != null && c.gameObject.activeInHierarchy ? "image " + i.sprite.name
                : c is AudioSource a && a.clip != null ? "clip " + a.clip.name + (a.isPlaying ? " playing" : " stopped")
                : null;
            // Components on objects that are inactive in the hierarchy are marked "(hidden)".
            if (value != null) sb.Append("  ").Append(c.gameObject.activeInHierarchy ? "" : "(hidden) ").Append(c.name).Append(": ").Append(value).Append('\n');
        }
        return sb.ToString().TrimEnd('\n');
    }

    /// <summary>What a spawner does: the enemy prefab made live at X, Y, then its id set (its class is built in Start).</summary>
    public static string spawn(int id, float x, float y)
    {
        // The enemy is placed at z 0.
        GameObject e = UnityEngine.Object.Instantiate(world.enemy_prefab(), new Vector3(x, y, 0), Quaternion.identity);
        // The id must be set before the next frame, because Start reads it when it builds the
        // enemy's class.
        e.GetComponent<enemy>().id = id;
        // The one frame lets Start run, so the listing that follows shows the new enemy with its
        // class.
        frames(1);
        return enemies();
    }

    /// <summary>Each live enemy: id, class, hp and position.</summary>
    public static string enemies()
    {
        StringBuilder sb = new StringBuilder();
        // Enemies whose this_enemy is still null, having not run Start yet, are left out.
        foreach (enemy e in UnityEngine.Object.FindObjectsOfType<enemy>())
            if (e.this_enemy != null)
                sb.Append("enemy ").Append(e.id).Append(' ').Append(e.this_enemy.GetType().Name).Append(" hp ").Append(e.this_enemy.hp.ToString("0.#"))
                  .Append(" at ").Append(e.transform.position.ToString()).Append('\n');
        return sb.Length == 0 ? "no enemies" : sb.ToString().TrimEnd('\n');
    }

    /// <summary>The player's hp, money, position, weapon, bag, talents and kill counts.</summary>
    public static string player()
    {
        player_s p = player_s.instance;
        // Outside a run there is no player, and this is reported rather than thrown.
        if (p == null) return "no player";
        StringBuilder sb = new StringBuilder();
        // hp and max hp print with at most one decimal, for example 12.5/20.
        sb.Append("player ").Append(p.this_player.name).Append(" hp ").Append(p.this_player.hp.ToString("0.#")).Append('/').Append(p.this_player.maxhp.ToString("0.#"))
          .Append(" money ").Append(p.money).Append(" stage ").Append(p.now_guanqia).Append(" room ").Append(p.now_position.ToString())
          .Append(" at ").Append(p.transform.position.ToString()).Append('\n');
        // The weapon line appears only when an arm exists and holds a weapon.
        if (arm.instance != null && arm.instance.this_armobject != null) sb.Append("weapon ").Append(arm.instance.this_armobject.arm_name).Append('\n');
        sb.Append("bag");
        // Each item prints as its name joined to "x" and its count, for example " potionx3".
        foreach (item i in p.real_bag.bag_item) sb.Append(' ').Append(i.itemname).Append('x').Append(i.num);
        sb.Append("\npassive");
        // Passive items print by name only, without counts.
        foreach (item i in p.de_prop_bag.bag_item) sb.Append(' ').Append(i.itemname);
        sb.Append("\ntalents ").Append(string.Join(",", skill.instance.select_deskills));
        sb.Append("\nkills ordinary ").Append(p.kill_ordinary_num).Append(" elite ").Append(p.kill_elite_num).Append(" boss ").Append(p.kill_boss_num);
        return sb.ToString();
    }

    /// <summary>Opens a scene straight away, as the editor's play button does: only the scenes no script loads (测试场, bug小屋).</summary>
    public static string load(string scene)
    {
        // Any other scene name is refused without loading anything.
        if (scene != "测试场" && scene != "bug小屋") return "load opens only 测试场 and bug小屋 (the game reaches the others itself)";
        SceneManager.LoadScene(scene);
        // LoadScene completes on the next frame, so one frame runs before the active scene is
        // read.
        frames(1);
        return scene_line();
    }

    static string scene_line() => "scene " + SceneManager.GetActiveScene().buildIndex + " " + SceneManager.GetActiveScene().name;

    public static string scene()
    {
        StringBuilder sb = new StringBuilder("scene " + SceneManager.GetActiveScene().buildIndex + " " + SceneManager.GetActiveScene().name + "\n");
        var counts = new System.Collections.Generic.Dictionary<string, int>();
        var order = new System.Collections.Generic.List<string>();
        // Roots are grouped by name plus their inactive mark, in the order first seen. Three
        // active roots named "enemy" print once as "enemy x3".
        foreach (GameObject r in Engine.scene_roots())
        {
            string label = r.name + (r.activeSelf ? "" : " (inactive)");
            if (!counts.ContainsKey(label)) { counts[label] = 0; order.Add(label); }
            counts[label]++;
        }
        foreach (string label in order) sb.Append("  ").Append(label).Append(counts[label] > 1 ? " x" + counts[label] : "").Append('\n');
        return sb.ToString().TrimEnd('\n');
    }
}
