using Bit;

namespace Net.Data
{
    /// <summary>
    /// Cross-server arena; each reward string has a matching BitSet form.
    /// </summary>
    public class CrossArena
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
        /// <summary>
        /// 每日奖励领取情况
        /// </summary>
        public string DailyReward { get; set; }

        public BitSet DailyRewardBitSet { get; set; }

        /// <summary>
        /// 刷新次数
        /// </summary>
        public int RefreshTimes { get; set; }

        /// <summary>
        /// 里程碑奖励
        /// </summary>
        public string GloaryReward { get; set; }

        /// <summary>
        /// 里程碑奖励领取情况
        /// </summary>
        public BitSet GloaryRewardBit { get; set; }

        /// <summary>
        /// 历史最高击败玩家（跨服）
        /// </summary>
        public int HistoryTop { get; set; }
    }
}
