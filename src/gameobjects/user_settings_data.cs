/*
 * Holds the user's settings with their first-run defaults and stores them as
 * user_settings_data.bin through base_save. Loading with no file writes and returns these
 * defaults. Because Newtonsoft fills a constructor-made object, a field missing from an older file
 * keeps the value set here.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;

namespace gameobjects
{
    public class user_settings_data
    {
        public float music_volume;

        public float left_handle_size;
        public float right_handle_size;

        public float pick_sys_color_a;

        public bool FPS_bool;

        public bool is_auto_aim;
        public float red_helpline ;
        public float green_helpline ;
        public float blue_helpline ;
        public bool open_helpline ;
        public float length_helpline;
        public float width_helpline;
        public bool open_helpheart;
        public float length_helpheart;

        public bool reverse_bow;

        public user_settings_data()
        {
            music_volume = 0;
            FPS_bool = false;
            is_auto_aim = true;
            // Helpline colour channels run from 0 to 1, so the default (1, 0, 0) is pure red.
            red_helpline = 1f;
            green_helpline = 0f;
            blue_helpline = 0f;
            open_helpline = true;
            length_helpline = 25f;
            width_helpline=0.1f;
            open_helpheart = false;
            length_helpheart = 5f;
            reverse_bow = false;

            // Both handle sizes start at 1, and pick_sys_color_a starts at full 1.
            left_handle_size = 1;
            right_handle_size = 1;

            pick_sys_color_a = 1f;
        }

        public static void save_user_settings_data(user_settings_data data_user_settings_data)
        {
            base_save.save_data<user_settings_data>(data_user_settings_data, "user_settings_data.bin");
        }

        public static user_settings_data load_user_settings_data()
        {
            return base_save.load_data<user_settings_data>("user_settings_data.bin");
        }
    }
}
