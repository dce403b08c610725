// The host: does the engine's part for the game's scripts. It registers every scene the scripts load, each built
// in code from just the objects, names, tags and fields that the scripts there look up, with blank placeholders for art.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class world
{
    /// <summary>A fresh start of the player: every scene registered, scene 0 loaded.</summary>
    public static void start()
    {
        Engine.reset();
        Engine.register_scene(0, "menu", build_menu);
        Engine.register_scene(1, "select", build_select);
        Engine.register_scene(2, "Home", build_hub);
        register_run_scenes();
        register_other_scenes();
        Engine.load_scene_now(0);
    }

    /// <summary>Scenes the rest of the game adds (the test room, the bug house).</summary>
    static partial void register_other_scenes();

    // ---- building blocks ----
    public static GameObject obj(string name, GameObject parent, params Type[] components)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    /// <summary>Adds the components the scripts get from an object the inspector wired.</summary>
    public static GameObject with(GameObject g, params Type[] components)
    {
        foreach (Type t in components) if (g.GetComponent(t) == null) g.AddComponent(t);
        return g;
    }

    /// <summary>Gives an object the numbered children the scripts reach by GetChild, each with the components named.</summary>
    public static GameObject children(GameObject g, int count, params Type[] components)
    {
        for (int i = g.transform.childCount; i < count; i++) obj(g.name + "_" + i, g, components);
        return g;
    }

    public static GameObject hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    public static Text text(string name, GameObject parent, string content = "")
    {
        Text t = obj(name, parent).AddComponent<Text>();
        t.text = content;
        return t;
    }

    public static Button button(string name, GameObject parent, string label, Action on_click = null)
    {
        Button b = obj(name, parent, typeof(Image)).AddComponent<Button>();
        if (label != null) text("Text", b.gameObject, label);
        if (on_click != null) b.onClick.AddListener(() => on_click());
        return b;
    }

    public static T placeholder<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    /// <summary>
    /// Fills each inspector reference of the script that the builder left empty, as a scene file has them all set:
    /// art and sound get blank placeholders; a GameObject, Transform or engine/UI component field gets a child
    /// object named after the field, holding that component (a field named as a prefab, "*perfab", gets a blank prefab). References to other scripts and arrays stay the builder's.
    /// </summary>
    public static T wire<T>(T script) where T : Component
    {
        for (Type t = script.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsInitOnly) continue;
                if (f.FieldType.IsArray && art(f.FieldType.GetElementType()))
                {
                    Array list = f.GetValue(script) as Array;
                    if (list == null || list.Length == 0) f.SetValue(script, art_list(f.FieldType.GetElementType(), f.Name));
                    continue;
                }
                UnityEngine.Object value = f.GetValue(script) as UnityEngine.Object;
                if (value != null) continue;
                object made = make_for(f.FieldType, f.Name, script.gameObject);
                if (made != null) f.SetValue(script, made);
            }
        }
        return script;
    }

    static bool art(Type t) => t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(RuntimeAnimatorController);

    /// <summary>An art list: enough blank placeholders for every index the scripts use.</summary>
    static Array art_list(Type t, string name)
    {
        Array list = Array.CreateInstance(t, 64);
        for (int i = 0; i < list.Length; i++)
        {
            UnityEngine.Object a = (UnityEngine.Object)Activator.CreateInstance(t);
            a.name = name + i;
            list.SetValue(a, i);
        }
        return list;
    }

    static object make_for(Type type, string name, GameObject parent)
    {
        if (type == typeof(GameObject)) return name.Contains("perfab") || name.Contains("prefab") ? Engine.make_prefab(obj(name, null)) : obj(name, parent);
        if (type == typeof(Transform)) return obj(name, parent).transform;
        bool engine_part = type.Assembly == typeof(GameObject).Assembly || typeof(Graphic).IsAssignableFrom(type) || typeof(Selectable).IsAssignableFrom(type);
        if (typeof(Component).IsAssignableFrom(type) && engine_part && !type.IsAbstract) return obj(name, parent).AddComponent(type);
        if (type.Assembly == typeof(GameObject).Assembly && typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type != typeof(TextAsset) && !type.IsAbstract)
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        return null;
    }

    /// <summary>A text asset of data/ (copied beside the host), as the inspector hands it to a TextAsset field.</summary>
    public static TextAsset data(string path)
    {
        string file = System.IO.Path.Combine(AppContext.BaseDirectory, "data", path);
        return new TextAsset(System.IO.File.ReadAllText(file)) { name = System.IO.Path.GetFileNameWithoutExtension(path) };
    }

    public static Sprite[] sprites(string name, int count)
    {
        Sprite[] list = new Sprite[count];
        for (int i = 0; i < count; i++) list[i] = placeholder<Sprite>(name + i);
        return list;
    }
}
