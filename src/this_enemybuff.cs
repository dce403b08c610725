/*
 * Removes an enemy buff's visual object once that buff has ended on the enemy above it. Start
 * finds the enemy through GetComponentInParent, so the object must sit under an enemy in the
 * hierarchy. Every frame Update checks the buff named by bufftype. When the buff is gone, it
 * destroys the object and clears the matching buffs_bool slot on that enemy.
 */
using UnityEngine;

public class this_enemybuff : MonoBehaviour
{
    private enemy this_enemy;
    public gameobjects.buff_type bufftype;

    private void Start()
    {
        this_enemy = GetComponentInParent<enemy>();
    }

    private void Update()
    {
        // Slots follow the player version: poison 1, burn 2, slow 3, unstrong 4, palsy 5, shackles
        // 6, parasitic 7. Any other bufftype is never removed here.
        if (bufftype == gameobjects.buff_type.burn)
        {
            if (!gameobjects.buff.exist_buff(this_enemy.this_enemy.buff_list, gameobjects.buff_type.burn))
            {
                Destroy(gameObject, 0f);
                this_enemy.buffs_bool[2] = false;
            }
        }
        else if (bufftype == gameobjects.buff_type.slow)
        {
            if (!gameobjects.buff.exist_buff(this_enemy.this_enemy.buff_list, gameobjects.buff_type.slow))
            {
                Destroy(gameObject, 0f);
                this_enemy.buffs_bool[3] = false;
            }
        }
        else if (bufftype == gameobjects.buff_type.unstrong)
        {
            if (!gameobjects.buff.exist_buff(this_enemy.this_enemy.buff_list, gameobjects.buff_type.unstrong))
            {
                Destroy(gameObject, 0f);
                this_enemy.buffs_bool[4] = false;
            }
        }
        else if (bufftype == gameobjects.buff_type.palsy)
        {
            // Palsy and shackles come from the enemy's flags, not from its buff_list.
            if (!this_enemy.this_enemy.bool_palsy)
            {
                Destroy(gameObject, 0f);
                this_enemy.buffs_bool[5] = false;
            }
        }
        else if (bufftype == gameobjects.buff_type.poison)
        {
            if (!gameobjects.buff.exist_buff(this_enemy.this_enemy.buff_list, gameobjects.buff_type.poison))
            {
                Destroy(gameObject, 0f);
                this_enemy.buffs_bool[1] = false;
            }
        }
        else if (bufftype == gameobjects.buff_type.shackles)
        {
            if (!this_enemy.this_enemy.bool_shackles)
            {
                Destroy(gameObject, 0f);
                this_enemy.buffs_bool[6] = false;
            }
        }
        else if (bufftype == gameobjects.buff_type.parasitic)
        {
            if (!gameobjects.buff.exist_buff(this_enemy.this_enemy.buff_list, gameobjects.buff_type.parasitic))
            {
                Destroy(gameObject, 0f);
                this_enemy.buffs_bool[7] = false;
            }
        }
    }
}
