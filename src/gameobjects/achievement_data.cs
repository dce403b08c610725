/*
 * Loads the achievement list from game_data/achievement_data.bin under the persistent data path,
 * where it is stored as one binary-serialized string holding JSON. If the file is absent, it
 * builds achievement_num + 1 default entries instead, with ids running from 0 to achievement_num.
 * Either list passes through achievements.max_process_dual and is written back through
 * save_achievement before being returned.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace gameobjects
{
    public class achievement_data
    {
        public static void save_achievement(List<achievements> data)
        {
            base_save.save_data<List<achievements>>(data, "achievement_data.bin");
        }

        public static List<achievements> load_achievement()
        {
            List<achievements> ans = new List<achievements>();
            if (!Directory.Exists(Application.persistentDataPath + "/game_data"))
            {
                Directory.CreateDirectory(Application.persistentDataPath + "/game_data");
            }

            if (File.Exists(Application.persistentDataPath + "/game_data/achievement_data.bin"))
            {
                using FileStream file = File.Open(Application.persistentDataPath + "/game_data/achievement_data.bin", FileMode.Open);
                BinaryFormatter bf1 = new BinaryFormatter();
                // The binder rejects every type except System.String, so a file holding any other
                // serialized object throws SerializationException instead of being built.
                bf1.Binder = new string_only_binder();

                string str = (string)bf1.Deserialize(file);
                ans = (List<achievements>)JsonConvert.DeserializeObject(str, typeof(List<achievements>));
                file.Close();
            }//从文件中进行读取，以及反序列化读取为成就列表
            else
            {
                // With achievement_num = 3 this loop makes four entries, with ids 0, 1, 2 and 3.
                for (int i = 0; i < achievements.achievement_num + 1; i++)
                {
                    ans.Add(new achievements());
                    ans[i].id = i;
                }
            }
            achievements.max_process_dual(ans);
            save_achievement(ans);
            return ans;
        }

        //存档文件里只允许出现字符串
        private sealed class string_only_binder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(string).FullName)
                {
                    return typeof(string);
                }
                throw new SerializationException("unexpected type in save file: " + typeName);
            }
        }

    }
}
