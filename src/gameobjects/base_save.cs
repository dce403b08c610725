/*
 * Saves and loads plain objects as files in the game_data folder under
 * Application.persistentDataPath. save_data turns the object into JSON text and writes that one
 * string with BinaryFormatter; load_data undoes both steps. When the file is missing, load_data
 * instead writes and returns a new default object, so the first load of a name also creates its
 * file. global_data, player_data and user_settings_data call these methods with fixed file names.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;
using System;
using System.Reflection;

namespace gameobjects
{
    public class base_save
    {
        public static void save_data<T>(T data,string filename)where T : class, new()
        {
            if (!Directory.Exists(Application.persistentDataPath + "/game_data"))
            {
                Directory.CreateDirectory(Application.persistentDataPath + "/game_data");
            }
            if (File.Exists(Application.persistentDataPath + "/game_data/" + filename))
            {
                File.Delete(Application.persistentDataPath + "/game_data/" + filename);
            }
            var json_text = JsonConvert.SerializeObject(data);
            FileStream save_file = File.Create(Application.persistentDataPath + "/game_data/" + filename);
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(save_file, json_text);
            save_file.Close();
        }

        public static T load_data<T>(string filename) where T : class, new()
        {
            // These constructor defaults are what the caller gets, and what is written, when no
            // file exists yet.
            T data = new T();
            if (!Directory.Exists(Application.persistentDataPath + "/game_data"))
            {
                Directory.CreateDirectory(Application.persistentDataPath + "/game_data");
            }
            if (File.Exists(Application.persistentDataPath + "/game_data/" + filename))
            {
                using FileStream save_file = File.Open(Application.persistentDataPath + "/game_data/" + filename, FileMode.Open);
                // A record that makes the formatter ask the binder for a type throws
                // SerializationException. The string written by save_data is cast and parsed as
                // JSON into T. Newtonsoft fills a constructor-made object, so fields missing from
                // the text keep their constructor values.
                data = (T)JsonConvert.DeserializeObject((string)new BinaryFormatter { Binder = new string_only_binder() }.Deserialize(save_file), typeof(T));
                save_file.Close();
            }
            else
            {
                // The first load of a name creates the file with the defaults.
                save_data<T>(data, filename);
            }
            return data;
        }
    }

    sealed class string_only_binder : SerializationBinder
    {
        /// <summary>
        /// Every type request is rejected, so only records that need no type binding can be read.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }

}
