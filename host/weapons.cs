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

    /// <summary>
    /// A weapon model: art, Animator, and its launch point as child 0 (arm.Start); tagged "arm_ob", or "player_near_arm"
    /// for the melee kinds (what a weapon swap looks for). The boomerang blade flies with its script; the axe and the fast
    /// sword carry their hit area (the enemy takes its hit), off until a swing's clip turns it on.
    /// </summary>
    static GameObject weapon_model(arm_object w)
    {
        GameObject model = obj(w.arm_name, null, typeof(SpriteRenderer), typeof(Animator));
        model.tag = "arm_ob";
        obj("launch_point", model);
        if (w.arm_type == gameobjects.arm_types.boomerang_blade)
        {
            model.AddComponent<BoxCollider2D>().isTrigger = true;
            model.AddComponent<Rigidbody2D>().gravityScale = 0;
            wire(model.AddComponent<boomerang_blade_object>());
        }
        if (w.arm_type == gameobjects.arm_types.axe || w.arm_type == gameobjects.arm_types.fast_sword)
        {
            model.tag = "player_near_arm";
            BoxCollider2D area = model.AddComponent<BoxCollider2D>();
            area.isTrigger = true;
            area.size = new Vector2(2.5f, 2f);
            area.offset = new Vector2(1f, 0);
            area.enabled = false;
            swing_clip clip = model.AddComponent<swing_clip>();
            clip.part = area;
            if (w.arm_type == gameobjects.arm_types.axe) clip.flag = "attack";
            else
            {
                clip.trigger = "attack";
                clip.combo_steps = true;
            }
        }
        return Engine.make_prefab(model);
    }
}

/// <summary>
/// Not Unity: what a clip of the game's animations does that the scripts rest on, since the engine plays none. While the
/// clip plays (the Animator's bool <c>flag</c> is on, or for <c>length</c> seconds after each <c>trigger</c>; with
/// <c>combo_steps</c> only while the Animator's "combo" is a swing, 1-3) its <c>part</c> is on; a clip with
/// <c>combo_event</c> ends with its animation event, player.reset_combo_fast_sword.
/// </summary>
public class swing_clip : MonoBehaviour
{
    public string flag;
    public string trigger;
    public float length = 0.3f;
    public Behaviour part;
    public bool combo_steps;
    public bool combo_event;
    int seen;
    float left;

    void FixedUpdate()
    {
        Animator animator = GetComponent<Animator>();
        if (!string.IsNullOrEmpty(flag))
        {
            part.enabled = animator.GetBool(flag);
            return;
        }
        int count = animator.played.FindAll(p => p == trigger).Count;
        if (count > seen)
        {
            seen = count;
            if (combo_steps && (animator.GetInteger("combo") < 1 || animator.GetInteger("combo") > 3)) return;
            left = length;
            if (part != null) part.enabled = true;
        }
        else if (left > 0 && (left -= Time.fixedDeltaTime) <= 0)
        {
            if (part != null) part.enabled = false;
            if (combo_event) GetComponentInParent<player>().reset_combo_fast_sword();
        }
    }
}
