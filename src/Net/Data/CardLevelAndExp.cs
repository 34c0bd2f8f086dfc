namespace Net.Data
{
    /// <summary>
    /// Sends both absolute values (Exp, Level) and deltas (AddExp, LevelChange), so the client can
    /// show gains without working them out.
    /// </summary>
    public class CardLevelAndExp : NetMsg
    {
        /// <summary>
        /// 卡牌ID
        /// </summary>
        public int CardId { get; set; }
        /// <summary>
        /// 所处的经验
        /// </summary>
        public int Exp { get; set; }
        /// <summary>
        /// 增加的经验
        /// </summary>
        public int AddExp { get; set; }
        /// <summary>
        /// 当前等级
        /// </summary>
        public int Level { get; set; }
        /// <summary>
        /// 等级变化
        /// </summary>
        public int LevelChange { get; set; }
        public int Changed { get; set; }
    }
}
