using System.Collections.Generic;

namespace Net.Data
{
    /// <summary>
    /// Daily counters for the labour and mining activities; DailyWorship is a byte flag or count.
    /// </summary>
    public class LabourCD : NetMsg
    {
        /// <summary>
        /// 每日膜拜
        /// </summary>
        public byte DailyWorship { get; set; }
        /// <summary>
        /// 每日替换技能次数
        /// </summary>
        public int DailySkillChangeTimes { get; set; }
        /// <summary>
        /// 每日开发技能次数
        /// </summary>
        public int DailySkillDevTimes { get; set; }
        /// <summary>
        /// 每日挖矿次数
        /// </summary>
        public int DailyDigTimes { get; set; }
        /// <summary>
        /// 每日挖矿购买次数
        /// </summary>
        public int DailyDigBuyTimes { get; set; }
        /// <summary>
        /// 是否领取宝物
        /// </summary>
        public bool IsGetTreasure { get; set; }
        /// <summary>
        /// 矿场商店刷新次数
        /// </summary>
        public int ShopRefNum { get; set; }
        /// <summary>
        /// 宝藏挖掘日志
        /// </summary>
        public int[] TreasureDigLog { get; set; }
        /// <summary>
        /// 副本剩余次数
        /// </summary>
        public Dictionary<int, int> InstanceDailyTimes { get; set; }
    }
}
