namespace Net.Data
{
    /// <summary>
    /// Per-day usage counters; each field counts how many times one action was used today.
    /// </summary>
    public class DailyTimes
    {
        /// <summary>
        /// 钻石召唤铜钱
        /// </summary>
        public int Diamond2Coin { get; set; }
        /// <summary>
        /// 铜钱召唤卡牌
        /// </summary>
        public int RollCard { get; set; }
        /// <summary>
        /// 钻石召唤卡牌
        /// </summary>
        public int DiamondRollCard { get; set; }
        /// <summary>
        /// 世界广播打字
        /// </summary>
        public int WorldChat { get; set; }
        /// <summary>
        /// 符文召唤
        /// </summary>
        public int EnchantRoll { get; set; }
        /// <summary>
        /// 法宝商店高级召唤
        /// </summary>
        public int ArtifactRoll { get; set; }
        /// <summary>
        /// 打工次数
        /// </summary>
        public int LabourJoinTimes { get; set; }
        /// <summary>
        /// 幸运雷卡片翻牌
        /// </summary>
        public int LuckDraw { get; set; }

        /// <summary>
        /// 符文卡牌翻牌次数
        /// </summary>
        public int RollPursuitSkillsTimes { get; set; }

        /// <summary>
        /// 卡牌升星次数
        /// </summary>
        public int UpStarTime { get; set; }
    }
}
