/*
 * Quest progress messages. QuestFinish carries one int, while Quest holds two int-to-int maps,
 * regular and daily, plus an array of finished quest ids.
 */
using System.Collections.Generic;

namespace Net.Data
{
    public class QuestFinish : NetMsg
    {
        public int Value
        {
            get;
            set;
        }
    }

    public class Quest : NetMsg
    {
        public Dictionary<int, int> Quests
        {
            get;
            set;
        }

        public Dictionary<int, int> DailyQuests
        {
            get;
            set;
        }

        /// <summary>
        /// 已经完成成就ID
        /// </summary>
        public int[] FinishedQuests { get; set; }
    }
}
