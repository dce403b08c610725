// The game's data assets (weapons: arm_object; items: prop, accessory, making, de_prop, no_point_prop), made from
// data/arm_objects.json and data/items.json, with the prefabs they hand on (weapon models, projectiles) and blank art.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Pathfinding;
using UnityEngine;

public static partial class world
{
    /// <summary>Assets by id (index = id), as the scripts' arrays hold them.</summary>
    static T[] assets<T>(JArray entries) where T : ScriptableObject
    {
        int size = 0;
        foreach (JObject e in entries) size = Math.Max(size, (int)e["id"] + 1);
        T[] list = new T[size];
        foreach (JObject e in entries)
        {
            T a = ScriptableObject.CreateInstance<T>();
            JsonConvert.PopulateObject(e.ToString(), a);
            a.name = (string)(e["arm_name"] ?? e["itemname"]);
            list[(int)e["id"]] = a;
        }
        return list;
    }

    static JArray json_list(string file, string key = null)
    {
        JToken t = JToken.Parse(data(file).text);
        return (JArray)(key == null ? t : t[key]);
    }

    public static arm_object[] weapons()
    {
        arm_object[] list = assets<arm_object>(json_list("arm_objects.json"));
        foreach (arm_object w in list)
        {
            if (w == null) continue;
            w.image = placeholder<Sprite>(w.arm_name);
            w.attack_audio_clip = placeholder<AudioClip>(w.arm_name);
            w.arm_gameobject = weapon_model(w);
            w.launcher_gameobject = projectile(w.arm_name + "_launcher");
            w.launcher_effect = Engine.make_prefab(obj(w.arm_name + "_effect", null, typeof(SpriteRenderer), typeof(Animator)));
            if (w.next_arms == null) w.next_arms = new arm_object[0];
        }
        return list;
    }

    /// <summary>A weapon model: art, Animator, and its launch point as child 0 (arm.Start); the boomerang blade flies with its script.</summary>
    static GameObject weapon_model(arm_object w)
    {
        GameObject model = obj(w.arm_name, null, typeof(SpriteRenderer), typeof(Animator));
        obj("launch_point", model);
        if (w.arm_type == gameobjects.arm_types.boomerang_blade)
        {
            model.AddComponent<BoxCollider2D>().isTrigger = true;
            model.AddComponent<Rigidbody2D>().gravityScale = 0;
            wire(model.AddComponent<boomerang_blade_object>());
        }
        return Engine.make_prefab(model);
    }

    /// <summary>A projectile: launcher with its body, a trigger and blank art.</summary>
    public static GameObject projectile(string name)
    {
        GameObject shot = obj(name, null, typeof(SpriteRenderer), typeof(Animator));
        shot.tag = "launcher";
        Rigidbody2D body = shot.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        shot.AddComponent<BoxCollider2D>().isTrigger = true;
        shot.AddComponent<launcher>();
        return Engine.make_prefab(shot);
    }

    static void items(player_s p)
    {
        p.props = assets<prop>(json_list("items.json", "props"));
        p.accessorys = assets<accessory>(json_list("items.json", "accessorys"));
        p.makings = assets<making>(json_list("items.json", "makings"));
        p.de_props = assets<de_prop>(json_list("items.json", "de_props"));
        p.no_point_props = assets<no_point_prop>(json_list("items.json", "no_point_props"));
        foreach (item i in all_items(p))
        {
            i.item_image = placeholder<Sprite>(i.itemname);
            if (i is prop pr) pr.prop_image = sprites(i.itemname, pr.max_charge_point + 1);
            if (i is no_point_prop np)
            {
                np.no_point_prop_gameobject = Engine.make_prefab(obj(i.itemname, null, typeof(SpriteRenderer)));
                np.launcher_gameobject = projectile(i.itemname + "_launcher");
            }
        }
    }

    static IEnumerable<item> all_items(player_s p)
    {
        foreach (item[] list in new item[][] { p.props, p.accessorys, p.makings, p.de_props, p.no_point_props })
            foreach (item i in list)
                if (i != null) yield return i;
    }
}
