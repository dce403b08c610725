/*
 * Holds story progress as one int array per storyline, plus a list for canzhang, with each array
 * sized to the matching polt_class count. save_polt_data and load_polt_data pass the object to
 * base_save under polt_data.bin. On load, any array shorter than the current polt_class count is
 * replaced by a larger one, with the saved values copied to the front and zeros after them. Arrays
 * that are equal or longer are kept as they are, and the canzhang list is not adjusted.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace gameobjects
{
    public class polt_data
    {
        /// <summary>
        /// Array lengths follow polt_class, so index i of each array lines up with entry i of its
        /// matching polt_num array.
        /// </summary>
        public int[] fengu_polt_process = new int[polt_class.fengu_polt_num.Length];
        public int[] wanhua_polt_process = new int[polt_class.wanhua_polt_num.Length];
        public int[] shenji_polt_process = new int[polt_class.shenji_polt_num.Length];
        public int[] kui_polt_process = new int[polt_class.kui_polt_num.Length];
        public int[] zhujue_polt_process = new int[polt_class.zhujue_polt_num.Length];


        /// <summary>
        /// No length is set for this list. It starts empty, and load_polt_data leaves it as read.
        /// </summary>
        public List<int> canzhang_polt_process = new List<int>(); 
        //以下负责存储和读取剧情数据
        public polt_data()
        {
            this.fengu_polt_process = new int[polt_class.fengu_polt_num.Length];
            this.wanhua_polt_process = new int[polt_class.wanhua_polt_num.Length];
            this.shenji_polt_process = new int[polt_class.shenji_polt_num.Length];
            this.kui_polt_process = new int[polt_class.kui_polt_num.Length];
            this.zhujue_polt_process = new int[polt_class.zhujue_polt_num.Length];
        }

        /// <summary>
        /// /// 将剧情内容传入保存方法。传入类外以统一方法
        /// </summary>
        /// <param name="data_polt_data"></param>
        public static void save_polt_data(polt_data data_polt_data)
        {
            base_save.save_data<polt_data>(data_polt_data, "polt_data.bin");
        }

        public static polt_data load_polt_data()
        {
            polt_data ans = base_save.load_data<polt_data>("polt_data.bin");
            //和当前预读的情况相比，对读取的剧本数据进行修正和补足
            if (ans.fengu_polt_process.Length < polt_class.fengu_polt_num.Length)
            {
                // For example, a saved array [2, 1, 0] with a fengu_polt_num of length 5 becomes
                // [2, 1, 0, 0, 0].
                int[] int_array = ans.fengu_polt_process;
                int length = ans.fengu_polt_process.Length;
                // The new array starts as all zeros, so only the first length entries receive
                // saved values.
                ans.fengu_polt_process = new int[polt_class.fengu_polt_num.Length];
                for (int i = 0; i < length; i++)
                {
                    ans.fengu_polt_process[i] = int_array[i];
                }
            }
            // The same padding is repeated for each remaining storyline array.
            if (ans.wanhua_polt_process.Length < polt_class.wanhua_polt_num.Length)
            {
                int[] int_array = ans.wanhua_polt_process;
                int length = ans.wanhua_polt_process.Length;
                ans.wanhua_polt_process = new int[polt_class.wanhua_polt_num.Length];
                for (int i = 0; i < length; i++)
                {
                    ans.wanhua_polt_process[i] = int_array[i];
                }
            }
            if (ans.shenji_polt_process.Length < polt_class.shenji_polt_num.Length)
            {
                int[] int_array = ans.shenji_polt_process;
                int length = ans.shenji_polt_process.Length;
                ans.shenji_polt_process = new int[polt_class.shenji_polt_num.Length];
                for (int i = 0; i < length; i++)
                {
                    ans.shenji_polt_process[i] = int_array[i];
                }
            }
            if (ans.kui_polt_process.Length < polt_class.kui_polt_num.Length)
            {
                int[] int_array = ans.kui_polt_process;
                int length = ans.kui_polt_process.Length;
                ans.kui_polt_process = new int[polt_class.kui_polt_num.Length];
                for (int i = 0; i < length; i++)
                {
                    ans.kui_polt_process[i] = int_array[i];
                }
            }
            if (ans.zhujue_polt_process.Length < polt_class.zhujue_polt_num.Length)
            {
                int[] int_array = ans.zhujue_polt_process;
                int length = ans.zhujue_polt_process.Length;
                ans.zhujue_polt_process = new int[polt_class.zhujue_polt_num.Length];
                for (int i = 0; i < length; i++)
                {
                    ans.zhujue_polt_process[i] = int_array[i];
                }
            }


            return ans;
        }
    }

}
