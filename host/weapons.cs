// The weapons (arm_object assets) from data/arm_objects.json, with the prefabs they hand on: the weapon model and its projectile.
using UnityEngine;

public static partial class world
{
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
}
