/*
 * Removes a player buff's visual object once that buff is gone. Start caches player_s.instance,
 * and every frame Update tests whether the buff named by bufftype is still on the player. When it
 * is not, the object is destroyed and the matching buffs_bool slot is cleared in the same frame,
 * so the slot and the visual stay in step.
 */
using UnityEngine;

public class this_buff : MonoBehaviour
{
    private player_s this_player_s;
    public gameobjects.buff_type bufftype;

    private void Start()
    {
        this_player_s = player_s.instance;
    }

    private void Update()
    {
        // Slot pairs used here: poison 1, burn 2, slow 3, unstrong 4, palsy 5, shackles 6,
        // parasitic 7. Slot 0 is never touched, and any other bufftype is never removed by this
        // script.
        if (bufftype == gameobjects.buff_type.burn)
        {
            if (!gameobjects.buff.exist_buff(this_player_s.this_player.buff_list, gameobjects.buff_type.burn))
            {
                Destroy(gameObject, 0f);
                this_player_s.buffs_bool[2] = false;
            }
        }
        else if (bufftype == gameobjects.buff_type.slow)
        {
            if (!gameobjects.buff.exist_buff(this_player_s.this_player.buff_list, gameobjects.buff_type.slow))
            {
                Destroy(gameObject, 0f);
                this_player_s.buffs_bool[3] = false;
            }
        }
        else if (bufftype == gameobjects.buff_type.unstrong)
        {
            if (!gameobjects.buff.exist_buff(this_player_s.this_player.buff_list, gameobjects.buff_type.unstrong))
            {
                Destroy(gameObject, 0f);
                this_player_s.buffs_bool[4] = false;
            }
        }
        else if (bufftype == gameobjects.buff_type.palsy)
        {
            // Palsy and shackles are read from flags on the player rather than from buff_list.
            if (!this_player_s.this_player.bool_palsy)
            {
                Destroy(gameObject, 0f);
                this_player_s.buffs_bool[5] = false;
            }
        }
        else if (bufftype == gameobjects.buff_type.poison)
        {
            if (!gameobjects.buff.exist_buff(this_player_s.this_player.buff_list, gameobjects.buff_type.poison))
            {
                Destroy(gameObject, 0f);
                this_player_s.buffs_bool[1] = false;
            }
        }
        else if (bufftype == gameobjects.buff_type.shackles)
        {
            if (!this_player_s.this_player.bool_shackles)
            {
                Destroy(gameObject, 0f);
                this_player_s.buffs_bool[6] = false;
            }
        }
        else if (bufftype == gameobjects.buff_type.parasitic)
        {
            if (!gameobjects.buff.exist_buff(this_player_s.this_player.buff_list, gameobjects.buff_type.parasitic))
            {
                Destroy(gameObject, 0f);
                this_player_s.buffs_bool[7] = false;
            }
        }
    }
}
