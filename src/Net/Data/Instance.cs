using System.Collections.Generic;

namespace Net.Data
{
    /// <summary>
    /// Instances maps from instance id to a progress value; the daily counts use byte, so each
    /// count is held in the range 0 to 255.
    /// </summary>
    public class Instance : NetMsg
    {
        public Dictionary<int, int> Instances
        {
            get;
            set;
        }
        /// <summary>
        /// 章节当前进度
        /// </summary>
        public int[] Chapter { get; set; }
        /// <summary>
        /// 精英副本
        /// </summary>
        public int[] HighChapter { get; set; }
        /// <summary>
        /// 每天副本进入次数 key副本ID，byte副本次数
        /// </summary>
        public Dictionary<int, byte> DailyInstanceTimes { get; set; }
        /// <summary>
        /// 精英副本每日精英副本次数刷新
        /// key 副本类型
        /// int 副本次数
        /// </summary>
        public Dictionary<int, int> HighInstanceResetTimes { get; set; }
        /// <summary>
        /// 领取星星奖励
        /// </summary>
        public Dictionary<int, int> StarPrize { get; set; }
    }
}
