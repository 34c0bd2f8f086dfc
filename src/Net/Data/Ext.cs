using System.Collections.Generic;

namespace Net.Data
{
    /// <summary>
    /// Extra state; ExtTimes maps from key to today's count.
    /// </summary>
    public class Ext
    {
        /// <summary>
        /// 每日破旧炉次数
        /// </summary>
        public Dictionary<int, int> ExtTimes { get; set; }

        /// <summary>
        /// 开启宝箱
        /// </summary>
        public bool LabourTreasure { get; set; }

        /// <summary>
        /// 当前章节
        /// </summary>
        public int LabourChapter { get; set; }

        /// <summary>
        /// 世界BOSS开启时间戳
        /// </summary>
        public long WorldBossOpenTime { get; set; }

        /// <summary>
        /// 世界BOSS关闭时间戳
        /// </summary>
        public long WorldBossCloseTime { get; set; }


        /// <summary>
        /// 奇门遁甲前往数据模块
        /// </summary>
        public bool SeawayArrived { get; set; }

        /// <summary>
        /// 无双争霸相关
        /// </summary>
        public PeakConsts Consts { get; set; }
    }
}
