namespace Net.Data
{
    /// <summary>
    /// Arena state; DailyTimes counts challenges already used, not challenges left.
    /// </summary>
    public class Arena
    {
        /// <summary>
        /// 历史最高排名发奖
        /// </summary>
        public int AddValue { get; set; }
        /// <summary>
        /// 竞技场防守
        /// </summary>
        public EmbattleBase DefenseEmbattle { get; set; }
        /// <summary>
        /// 已用次数
        /// </summary>
        public int DailyTimes { get; set; }
        /// <summary>
        /// 每日可购买次数
        /// </summary>
        public int BuyTimes { get; set; }
        /// <summary>
        /// 失败CD
        /// </summary>
        public long FailCD { get; set; }
        /// <summary>
        /// 排名
        /// </summary>
        public int Value { get; set; }

        public TopData TopData { get; set; }

        /// <summary>
        /// 商店
        /// </summary>
        public Shop Shop { get; set; }

        /// <summary>
        /// 排行奖励
        /// </summary>
        public ArenaPosReward Reward { get; set; }

    }
}
