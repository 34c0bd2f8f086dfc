namespace Net.Data
{
    /// <summary>
    /// Lineup snapshot; Cards, Animals and Helpers are split by role.
    /// </summary>
    public class PvpData
    {
        public int Pid { get; set; }
        public int Head { get; set; }
        public int Frame { get; set; }
        public int Sex { get; set; }
        public string Nick { get; set; }
        public int TeamLevel { get; set; }
        /// <summary>
        /// labour desc using in love
        /// </summary>
        public string Labour { get; set; }
        /// <summary>
        /// 卡牌Id数组 战斗力的原数据
        /// </summary>
        public Card[] Cards { get; set; }
        /// <summary>
        /// animal
        /// </summary>
        public Card[] Animals { get; set; }
        /// <summary>
        /// helper
        /// </summary>
        public Card[] Helpers { get; set; }
        /// <summary>
        /// 阵容总战斗力
        /// </summary>
        public int FP { get; set; }
        /// <summary>
        /// TotalFp 
        /// </summary>
        public int TotalFP { get; set; }
        /// <summary>
        /// vip
        /// </summary>
        public int VipLevel { get; set; }
    }
}
