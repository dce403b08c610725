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
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return "";
        switch (w[0])
        {
            case "frames":
                frames(int.Parse(w[1]));
                return "";
            case "key":
                Input.press(Enum.Parse<KeyCode>(w[1], true));
                frames(1);
                return "";
            case "axis":
                Input.set_axes(number(w[1]), number(w[2]));
                foreach (Joystick j in UnityEngine.Object.FindObjectsOfType<Joystick>()) j.input = new Vector2(number(w[1]), number(w[2]));
                return "";
            case "mouse":
                Input.set_mouse(number(w[1]), number(w[2]), w.Length > 3 && w[3] == "down");
                return "";
            case "click":
                return click(w[1], w.Length > 2 ? w[2] : null, w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : null);
            case "type":
                find(w[1]).GetComponent<InputField>().text = w.Length > 2 ? string.Join(" ", w, 2, w.Length - 2) : "";
                return "";
            case "slide":
                find(w[1]).GetComponent<Slider>().value = number(w[2]);
                return "";
            case "toggle":
                find(w[1]).GetComponent<Toggle>().isOn = w[2] == "on";
                return "";
            case "show":
                return show(w[1]);
            case "scene":
                return scene();
            case "quit":
                Engine.quit_requested = true;
                return "";
            default:
                return "unknown command: " + w[0];
        }
    }

    static string last_tip;
    static int last_tip_time;

    public static void frames(int n)
    {
        for (int i = 0; i < n && !Engine.quit_requested; i++)
        {
            Engine.frame();
            print_tip();
        }
    }

    /// <summary>The game's tips (datatransf_script.global_tips_display) are printed as they show.</summary>
    static void print_tip()
    {
        datatransf_script d = datatransf_script.instance;
        string tip = d != null && d.tips_plan != null && d.tips_plan.activeSelf ? d.tips_ui.text : null;
        if (tip != null && (tip != last_tip || datatransf_script.tips_time < last_tip_time)) Engine.output("tip: " + tip);
        last_tip = tip;
        last_tip_time = datatransf_script.tips_time;
    }

    static float number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>An object by path from a root, inactive ones too; else by name as GameObject.Find does.</summary>
    public static GameObject find(string path)
    {
        GameObject g = Engine.find(path) ?? GameObject.Find(path);
        if (g == null) throw new ArgumentException("no object " + path);
        return g;
    }

    /// <summary>A press of a UI control: its Button's onClick, or the named public method of a script on it (as the inspector wires it).</summary>
    public static string click(string path, string method, string arg)
    {
        GameObject g = find(path);
        if (method == null)
        {
            Selectable s = g.GetComponent<Selectable>();
            if (s == null) return "no control at " + path;
            s.press();
        }
        else
        {
            foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
                if (m == null) continue;
                object[] args = null;
                if (m.GetParameters().Length == 1) args = new object[] { m.GetParameters()[0].ParameterType == typeof(int) ? int.Parse(arg) : (object)arg };
                Engine.call(mb, m, args);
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
        sb.Append(path).Append(g.activeInHierarchy ? " active" : " inactive").Append('\n');
        foreach (Text t in g.GetComponentsInChildren<Text>(true))
            if (!string.IsNullOrEmpty(t.text)) sb.Append("  ").Append(t.gameObject.activeInHierarchy ? "" : "(hidden) ").Append(t.name).Append(": ").Append(t.text).Append('\n');
        return sb.ToString().TrimEnd('\n');
    }

    public static string scene()
    {
        StringBuilder sb = new StringBuilder("scene " + SceneManager.GetActiveScene().buildIndex + " " + SceneManager.GetActiveScene().name + "\n");
        var counts = new System.Collections.Generic.Dictionary<string, int>();
        var order = new System.Collections.Generic.List<string>();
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
