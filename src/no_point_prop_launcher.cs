/*
 * A projectile that moves at half its configured speed along a fixed direction and removes itself
 * when its duration runs out. On each trigger contact it deals damage and shows a damage number
 * when can_attack is set, applies an id-specific effect to enemies, and then decides whether to
 * destroy itself. Tags in no_collision_tag_list, colliders named with "player_coll", and launchers
 * fired from the enemy side all pass through instead of being destroyed.
 */
using UnityEngine;

public class no_point_prop_launcher : MonoBehaviour
{
    public gameobjects.launcherclass this_launcher=new gameobjects.launcherclass();

    public Rigidbody2D this_rig2d;
    private void Awake()
    {
        // Runs before any hit, so every non-physical element enters combat with zero crit chance.
        if (this_launcher.element != gameobjects.elements.physical)
        {
            this_launcher.crit_probability = 0;
        }
        
    }
    private void Start()
    {
        this_rig2d = GetComponent<Rigidbody2D>();
        // The delayed Destroy is the lifetime limit. A projectile that never hits anything is
        // removed after duringtime seconds.
        Destroy(this.gameObject, this_launcher.duringtime);
    }

    private void FixedUpdate()
    {
        // Direction is normalized, so only speed sets the magnitude, and that is halved: speed 10
        // gives 5 units per second, re-applied every physics step.
        this_rig2d.velocity = this_launcher.direction.normalized * this_launcher.speed*0.5f;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        if (this_launcher.can_attack)
        {
            pain_and_UI(collision);
        }
        // The destroy checks run even when can_attack is false.
        destory_this(collision);
    }
    /// <summary>
    /// The extra damage is always applied. The damage-number UI appears only when pain returns a
    /// value above -1.
    /// </summary>
    private void pain_and_UI(Collider2D collision)
    {
        //伤害
        float this_value = this_launcher.pain(collision);
        

        //额外伤害
        gameobjects.launcherclass.extra_pain(collision.gameObject, this_launcher.this_extra_attack, this_launcher.launcherform);

        //UI預製體
        if (this_value > -1) { launcher.pain_UI(collision.gameObject, this_value, this_launcher.element); }
    }
    //销毁
    private void destory_this(Collider2D collision)
    {
        // The enemy effect is applied before the pass-through checks, so an enemy triggers it even
        // when the projectile survives the hit.
        if (collision.CompareTag("Enemy"))
        {
            no_point_prop_run(collision);
        }

        foreach (string no_collision_tag in gameobjects.launcherclass.no_collision_tag_list)
        {
            if (collision.CompareTag(no_collision_tag))
            {
                return;
            }
        }
        if (collision.name.Contains("player_coll"))
        {
            return;
        }
        // Only player-form launchers are destroyed on contact. Enemy-form launchers last until
        // their timer ends.
        if (collision.gameObject.tag != "launcher" && this_launcher.launcherform == gameobjects.launcher_form.player && !collision.gameObject.CompareTag("Player")&&!collision.CompareTag("tree"))
        {
            Destroy(this.gameObject);
        }
    }
    private void no_point_prop_run(Collider2D collision)
    {
        // Id 1 adds the unstrong buff and id 2 starts the enemy's own routine. Any other id does
        // nothing. Both cases need an enemy component on the collider or one of its parents.
        switch (this_launcher.id)
        {
            case 1:
                gameobjects.buff.add_buff(collision.gameObject.GetComponentInParent<enemy>().this_enemy.buff_list, gameobjects.buff_type.unstrong, gameobjects.launcher_form.player);
                break;
            case 2:
                collision.gameObject.GetComponentInParent<enemy>().start_fuyaowang_run();
                break;
        }
    }


    
}
