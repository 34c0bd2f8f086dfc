namespace Net.Data
{
    /// <summary>
    /// LastPosTime is an int, while FailCD is a long.
    /// </summary>
    public class ArenaUpdate : NetMsg
    {
        public int LastPosTime { get; set; }
        /// <summary>
        /// 排名前50的胜利次数
        /// </summary>
        public int WinTimes { get; set; }
        /// <summary>
        /// 历史排名最高
        /// </summary>
        public int HistoryTop { get; set; }
        /// <summary>
        /// 失败冷却
        /// </summary>
        public long FailCD { get; set; }
        /// <summary>
        /// 昨日排名
        /// </summary>
        public int LastTop { get; set; }
        /// <summary>
        /// 当前排名
        /// </summary>
        public int Position { get; set; }
        /// <summary>
        /// 每日挑战次数
        /// </summary>
        public int DailyTimes { get; set; }
        /// <summary>
        /// 当前积分
        /// </summary>
        public int Value { get; set; }
        /// <summary>
        /// 上次挑战胜利后增加的积分
        /// </summary>
        public int LastGainValue { get; set; }
        /// <summary>
        /// 防守布阵
        /// </summary>
        public EmbattleBase DefenseEmbattle { get; set; }

    /// <summary>
        /// 购买次数
        /// </summary>
        public int BuyTimes { get; set; }
    }
}
