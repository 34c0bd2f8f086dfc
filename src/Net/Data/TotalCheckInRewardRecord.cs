namespace Net.Data
{
    /// <summary>
    /// Check-in totals; TotalId 0 means the group is not open and 1 means it is open.
    /// </summary>
    public class TotalCheckInRewardRecord
    {
        /// <summary>
        /// 签到总次数
        /// </summary>
        public int TotalCount { get; set; }
        /// <summary>
        /// 领取签到次数
        /// </summary>
        public int DrawCount { get; set; }
        /// <summary>
        /// 当前ID组0未开启，1开启
        /// </summary>
        public int TotalId { get; set; }
    }

    public class BestSignMsg : NetMsg
    {
        /// <summary>
        /// 签到详情
        /// </summary>
        public BestSignInfo[] CheckInfo { get; set; }
    }
    /// <summary>
    /// 每月最佳签到配表
    /// </summary>
    public class BestSignInfo
    {
        /// <summary>
        /// 月
        /// </summary>
        public int Mon { get; set; }
        /// <summary>
        /// 天
        /// </summary>
        public int Day { get; set; }
        /// <summary>
        /// 奖池种类
        /// </summary>
        public int RewardGroup { get; set; }
        /// <summary>
        /// 总签到配置
        /// </summary>
        public int ProductId { get; set; }
        /// <summary>
        /// 必然奖励
        /// </summary>
        public int[] Reward1 { get; set; }
        /// <summary>
        /// 神秘奖池
        /// </summary>
        public int[] Reward2 { get; set; }
        /// <summary>
        /// VIP
        /// </summary>
        public int[] Reward3 { get; set; }
    }
}
