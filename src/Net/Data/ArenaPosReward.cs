namespace Net.Data
{
	/// <summary>
	/// 领取排名奖励返回
	/// </summary>
	public class ArenaPosReward : NetMsg
	{
		public int CoinCount { get; set; }

		public int DiamondCount { get; set; }

        /// <summary>
        /// key为RewardOrientation * 10 + 次数
        /// </summary>
        public uint Bit { get; set; }
	}
}
