/*
 * Keeps the player's persistent progress (counters, durabilities, upgrade levels, flags and a
 * reward id list) and stores it as player_data.bin through base_save. load_player_data writes and
 * returns the constructor defaults when no file exists yet. Because Newtonsoft fills a
 * constructor-made object, a field that an older file lacks keeps the default set here. That makes
 * the constructor the place to give new fields their starting value.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;

namespace gameobjects
{
    public class player_data
    {
        public int fragment_souls;
        public int huanshuyaojing_fragment;
        public int memory_fragment;
        public int bigspirit_power_fragment;
        public int evidence_of_tiandi;

        /// <summary>
        /// Each of these durabilities starts at 50 for a new save.
        /// </summary>
        public int fengu_durability;
        public int wanhua_durability;
        public int shenji_durability;
        public int kui_durability;

        public int hp_lv;
        public int attack_lv;
        public int movespeed_lv;
        public int attackspeed_lv;
        public int ballspeed_lv;
        public int wanhua_lifepower_lv;
        public int launcher_count_lv;
        public int launcher_recovery_speed_lv;
        public int gang_air_remove_attack_lv;
        /// <summary>
        /// Of this group of flags, only small_pig starts true in the constructor.
        /// </summary>
        public bool small_pig;
        public bool fly_pig;
        public bool bone_head;
        public bool snake;
        public bool small_firecracker;
        public bool wanhua_skin1_xianzi;

        public int kill_monster_num;

        public int lingli;
        public int zhushayu;
        public int heidaiyu;
        public int changyu;
        public int mujingyu;
        public int landianyu;

        public bool is_new_player_boomerang_blade;
        public bool is_new_player_magic_stone;

        /// <summary>
        /// Starts as an empty list, so a fresh save writes [] rather than null and a loaded object
        /// always has a list to read.
        /// </summary>
        public List<int> reward_list;
        public player_data()
        {
            memory_fragment = 0;
            is_new_player_magic_stone = true;
            is_new_player_boomerang_blade = true;
            fragment_souls = 0;
            huanshuyaojing_fragment = 0;
            evidence_of_tiandi = 0;
            bigspirit_power_fragment = 0;

            fengu_durability = 50;
            wanhua_durability = 50;
            shenji_durability = 50;
            kui_durability = 50;

            hp_lv = 0;
            attack_lv = 0;
            movespeed_lv = 0;
            attackspeed_lv = 0;
            ballspeed_lv = 0;
            wanhua_lifepower_lv = 0;
            launcher_count_lv = 0;
            launcher_recovery_speed_lv = 0;
            gang_air_remove_attack_lv = 0;
            kill_monster_num = 0;

            small_pig = true;
            fly_pig = false;
            bone_head = false;
            snake = false;
            small_firecracker = false;
            wanhua_skin1_xianzi = false;

            lingli = 0;
            zhushayu = 0;
            heidaiyu = 0;
            changyu = 0;
            mujingyu = 0;
            landianyu = 0;
            reward_list = new List<int> { };
        }

        public static void save_player_data(player_data data_player_data)
        {
            base_save.save_data<player_data>(data_player_data, "player_data.bin");
        }

        public static player_data load_player_data()
        {
            return base_save.load_data<player_data>("player_data.bin");
        }
    }
}
