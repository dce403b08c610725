namespace gameobjects
{
    /// <summary>
    /// Saved achievement record. Lists of these are indexed by id, with index 0 present but not
    /// shown in the panel.
    /// </summary>
    public class achievements
    {
        /// <summary>
        /// 成就ID
        /// </summary>
        public int id;
        /// <summary>
        /// 如果已完成则为true 反之false
        /// </summary>
        public bool is_complete;
        /// <summary>
        /// 当前此成就所已完成的进度
        /// </summary>
        public int now_progress;
        /// <summary>
        /// 此成就完成的最大进度
        /// </summary>
        public int max_progress;
        /// <summary>
        /// 成就系统当前有的所有成就
        /// </summary>
        public static int achievement_num = 12;

        /// <summary>
        /// 将成就最大完成进度与现有成就数量双向联系上
        /// 如进度改变成就数量也将根据此方法改变
        /// 成就数量改变进度也将改变
        /// </summary>
        public static void max_process_dual(System.Collections.Generic.List<achievements> achievements)
        {
            // Writes indices 0..12 directly, so the list must hold at least 13 entries or this
            // throws. achievement_num is then recomputed from the list, e.g. 13 entries gives 12.
            achievements[0].max_progress = 30;
            achievements[1].max_progress = 10;
            achievements[2].max_progress = 10;
            achievements[3].max_progress = 10;
            achievements[4].max_progress = 10;
            achievements[5].max_progress = 10;
            achievements[6].max_progress = 10;
            achievements[7].max_progress = 10;
            achievements[8].max_progress = 10;
            achievements[9].max_progress = 10;
            achievements[10].max_progress = 10;
            achievements[11].max_progress = 10;
            achievements[12].max_progress = 10;
            // After this, achievement_num follows the list length rather than the initial 12.
            achievement_num = (achievements.Count - 1);
        }
    }
}
