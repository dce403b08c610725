/*
 * Applies a stat change to whatever enters this trigger and undoes it on exit, according to
 * this_halo_type. A shizao_halo adds 0.2 to attack and move speed in the parent enemy's
 * enemyzengyi for Enemy-tagged colliders. A manyouguo_halo takes 0.1 off the player's movespeed
 * while a Player-tagged collider is inside. Enter passes +1 and exit passes -1, so the same checks
 * run both ways and the changes cancel.
 */
using UnityEngine;

public class halo : MonoBehaviour
{
    public halo_type this_halo_type;
    public enum halo_type
    {
        none = 0,
        shizao_halo = 1,
        manyouguo_halo = 2,
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        halo_run(other,this_halo_type,1);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        halo_run(other,this_halo_type,-1);
    }
    
    /// <summary>
    /// The switch reads the field this_halo_type rather than the this_halotype argument; both
    /// callers pass the field, so the two always match.
    /// </summary>
    private void halo_run(Collider2D other,halo_type this_halotype,int add_remove_int)
    {
        switch (this_halo_type)
        {
            case halo_type.shizao_halo :
                if(add_remove_int > 0)
                {
                    // Each qualifying collider counts on its own. An enemy with two Enemy-tagged
                    // colliders inside gets +0.4, and that bonus is fully removed only after both
                    // colliders leave.
                    if(other.gameObject.GetComponentInParent<enemy>() && other.CompareTag("Enemy"))
                    {
                        other.gameObject.GetComponentInParent<enemy>().this_enemyzengyi.attackspeed += 0.2f;
                        other.gameObject.GetComponentInParent<enemy>().this_enemyzengyi.movespeed += 0.2f;
                    }
                }
                else
                {
                    if(other.gameObject.GetComponentInParent<enemy>() && other.CompareTag("Enemy"))
                    {
                        other.gameObject.GetComponentInParent<enemy>().this_enemyzengyi.attackspeed -= 0.2f;
                        other.gameObject.GetComponentInParent<enemy>().this_enemyzengyi.movespeed -= 0.2f;
                    }
                }
                break;
            case halo_type.manyouguo_halo :
                if(add_remove_int > 0)
                {
                    if(other.GetComponentInParent<player_s>() && other.CompareTag("Player"))
                    {
                        // The change goes to the player_s.instance singleton, not to the component
                        // found on the collider. Example: a movespeed bonus of 0 becomes -0.1
                        // inside and returns to 0 on exit.
                        player_s.instance.this_zengyi.movespeed -= 0.1f;
                    }
                }
                else
                {
                    if(other.GetComponentInParent<player_s>() && other.CompareTag("Player"))
                    {
                        player_s.instance.this_zengyi.movespeed += 0.1f;
                    }
                }
                break;
            default :
                break;
        }
    }
}
