namespace Net.Data
{
    /// <summary>
    /// Rank positions after the battle; a lower number is a higher rank.
    /// </summary>
    public class ArenaBattleFinish : NetMsg
    { /// <summary>
        /// 战斗赢
        /// </summary>
        public bool BattleWin { get; set; }
        /// <summary>
        /// 自己排名 
        /// </summary>
        public int SelfPos { get; set; }
        /// <summary>
        /// 目标排名
        /// </summary>
        public int TargetPos { get; set; }
    }

    /// <summary>
    /// 角斗积分
    /// </summary>
    public class ArenaScore : NetMsg
    {
        public int Id { get; set; }
        public int Value { get; set; }

        /// <summary>
        /// 前段提示
        /// </summary>
        public int Changed { get; set; }

        public int AddValue { get; set; }
    }

    /// <summary>
    /// 随机
    /// </summary>
    public class ArenaRand : NetMsg
    {
        public bool HasNewLog { get; set; }
        public TopData[] Players { get; set; }
        /// <summary>
        /// 玩家阵法信息
        /// </summary>
        public PvpData[] PvpData { get; set; }
    }

    /// <summary>
    /// 玩家阵法信息
    /// </summary>
    public class ArenaPvp : NetMsg
    {
        public PvpData Pvp { get; set; }
        /// <summary>
        /// 挑战排名
        /// </summary>
        public int Position { get; set; }
        /// <summary>
        /// 排名前50的胜利次数
        /// </summary>
        public int WinTimes { get; set; }
        /// <summary>
        /// 竞技场战斗力
        /// </summary>
        public int Fb { get; set; }
    }

    /// <summary>
    /// 阵容动态排名信息
    /// </summary>
    public class ArenaTop : NetMsg
    {
        public TopData[] Top { get; set; }

        public int[] FPs { get; set; }
    }
    /// <summary>
    /// 排行榜 前五十 
    /// </summary>
    public class ArenaTopOnline : NetMsg
    {

        public TopData[] Players { get; set; }

        public int MyRank { get; set; }
    }

    /// <summary>
    /// 排行榜 前五十  刷新CD
    /// </summary>
    public class ArenaOnlienRefTime : NetMsg
    {
        public int Times { get; set; }
    }
}
