namespace Net.Data
{
    /// <summary>
    /// Leaderboard row; ServerId tells players apart across servers.
    /// </summary>
    public class TopData
    {
        public int Pid { get; set; }
        /// <summary>
        /// 名字
        /// </summary>
        public string Nick { get; set; }
        /// <summary>
        /// 等级
        /// </summary>
        public int Level { get; set; }
        /// <summary>
        /// 头像
        /// </summary>
        public int Head { get; set; }
        /// <summary>
        /// 头像框
        /// </summary>
        public int Frame { get; set; }
        /// <summary>
        /// 性别
        /// </summary>
        public int Sex { get; set; }
        /// <summary>
        /// 上次占领排名时间
        /// </summary>
        public int LastPosTime { get; set; }
        /// <summary>
        /// 上次挑战胜利获得积分
        /// </summary>
        public int LastGainValue { get; set; }
        /// <summary>
        /// 前50胜利次数
        /// </summary>
        public int WinTimes { get; set; }
        /// <summary>
        /// 历史排名最高
        /// </summary>
        public int HistoryTop { get; set; }
        /// <summary>
        /// 昨日排名
        /// </summary>
        public int LastTop { get; set; }
        /// <summary>
        /// 当前排名
        /// </summary>
        public int Position { get; set; }
        /// <summary>
        /// 战斗力
        /// </summary>
        public int Fp { get; set; }
        /// <summary>
        /// 服务器ID
        /// </summary>
        public int ServerId { get; set; }
        /// <summary>
        /// VIP
        /// </summary>
        public int Vip { get; set; }
    }
}
