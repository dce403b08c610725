// The game's item assets (prop, accessory, making, de_prop, no_point_prop) from data/items.json, with their pickups and
// blank art; the projectile prefab that weapons, items and enemies fire.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Pathfinding;
using UnityEngine;

public static partial class world
{
    /// <summary>Assets by id (index = id), as the scripts' arrays hold them; a weapon's next_arms (ids) are joined later (weapon_upgrades).</summary>
    static T[] assets<T>(JArray entries) where T : ScriptableObject
    {
        int size = 0;
        foreach (JObject e in entries) size = Math.Max(size, (int)e["id"] + 1);
        T[] list = new T[size];
        foreach (JObject e in entries)
        {
            T a = ScriptableObject.CreateInstance<T>();
            JObject fields = (JObject)e.DeepClone();
            fields.Remove("next_arms");
            JsonConvert.PopulateObject(fields.ToString(), a);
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

    /// <summary>A projectile: launcher with its body, a trigger and blank art; two hidden hit effects as children 0 and 1.</summary>
    public static GameObject projectile(string name)
    {
        GameObject shot = obj(name, null, typeof(SpriteRenderer), typeof(Animator));
        shot.tag = "launcher";
        Rigidbody2D body = shot.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        shot.AddComponent<BoxCollider2D>().isTrigger = true;
        shot.AddComponent<launcher>();
        for (int i = 0; i < 2; i++) hidden(obj("effect" + i, shot, typeof(SpriteRenderer), typeof(Animator)));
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
                np.launcher_gameobject = no_point_projectile(i.itemname + "_launcher");
            }
        }
    }

    /// <summary>A no-point prop's shot: no_point_prop_launcher with its body, a trigger and blank art.</summary>
    static GameObject no_point_projectile(string name)
    {
        GameObject shot = obj(name, null, typeof(SpriteRenderer));
        shot.AddComponent<Rigidbody2D>().gravityScale = 0;
        shot.AddComponent<BoxCollider2D>().isTrigger = true;
        shot.AddComponent<no_point_prop_launcher>();
        return Engine.make_prefab(shot);
    }

    /// <summary>The upgrades of each weapon: the next_arms ids of data/arm_objects.json, as the weapons they name.</summary>
    static void weapon_upgrades(arm_object[] list)
    {
        foreach (JObject e in json_list("arm_objects.json"))
        {
            JArray ids = e["next_arms"] as JArray;
            if (ids == null) continue;
            List<arm_object> next = new List<arm_object>();
            foreach (JToken id in ids) next.Add(list[(int)id]);
            list[(int)e["id"]].next_arms = next.ToArray();
        }
    }

    /// <summary>The pickups that hold each item on the ground (tagged "item", a trigger, this_item with its bag), by id.</summary>
    static void pickups(player_s p)
    {
        p.props_perfab = pickup_list(p.props, p.real_bag);
        p.accessorys_perfab = pickup_list(p.accessorys, p.real_bag);
        p.makings_perfab = pickup_list(p.makings, p.real_bag);
        p.de_props_perfab = pickup_list(p.de_props, p.de_prop_bag);
        p.no_point_props_perfab = pickup_list(p.no_point_props, p.real_bag);
    }

    static GameObject[] pickup_list(item[] items, bag into)
    {
        GameObject[] list = new GameObject[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] == null) continue;
            GameObject g = obj(items[i].itemname, null, typeof(SpriteRenderer));
            g.tag = "item";
            g.AddComponent<BoxCollider2D>().isTrigger = true;
            this_item holder = g.AddComponent<this_item>();
            holder.thisitem = items[i];
            holder.thisbag = into;
            list[i] = Engine.make_prefab(g);
        }
        return list;
    }

    static IEnumerable<item> all_items(player_s p)
    {
        foreach (item[] list in new item[][] { p.props, p.accessorys, p.makings, p.de_props, p.no_point_props })
            foreach (item i in list)
                if (i != null) yield return i;
    }
}
