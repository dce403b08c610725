/*
 * Holds a few flags and two strings that persist as global_data.bin through base_save. The
 * constructor values are what the first load writes and returns when the file is absent.
 */
using UnityEngine;

namespace gameobjects
{
    public class global_data
    {
        public bool is_new_player;
        public bool is_first_plot;
        public bool is_tips_aim;
        public string player_name;
        public string old_code;

        public global_data()
        {
            // Only is_new_player starts true. old_code starts empty, while player_name starts
            // null.
            is_new_player = true;
            is_first_plot = false;
            is_tips_aim = false;
            player_name = null;
            old_code = "";
        }

        public static void save_global_data(global_data data_global_data)
        {
            base_save.save_data<global_data>(data_global_data, "global_data.bin");
        }

        public static global_data load_global_data()
        {
            return base_save.load_data<global_data>("global_data.bin");
        }
    }
}
