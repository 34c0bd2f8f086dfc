/*
 * Arena battle-log messages. ArenaLog carries a list of ArenaLogItem entries, each pairing a
 * PVPServerBattleData with both sides' nick, head, sex and level. ArenaAddTimes reports used and
 * buyable daily challenge counts.
 */
using System.Collections.Generic;
using BattleClient;

namespace Net.Data
{
    public class ArenaLog : NetMsg
    {
        public List<ArenaLogItem> Logs { get; set; }
    }

    public class ArenaAddTimes : NetMsg
    {
        /// <summary>
        /// 已用次数
        /// </summary>
        public int DailyTimes { get; set; }
        /// <summary>
        /// 每日可购买次数
        /// </summary>
        public int BuyTimes { get; set; }
    }

    public class ArenaLogItem
    {
        public long Time { get; set; }
        public PVPServerBattleData PvpCache { get; set; }
        public bool IsWin { get; set; }
        /// <summary>
        /// The Self* and Target* fields are separate display values, stored apart from PvpCache and
        /// not read from it.
        /// </summary>
        public string SelfNick { get; set; }
        public int SelfHead { get; set; }
        public int SelfSex { get; set; }
        public int SelfLevel { get; set; }
        public string TargetNick { get; set; }
        public int TargetHead { get; set; }
        public int TargetSex { get; set; }
        public int TargetLevel { get; set; }
        public int DiffPos { get; set; }
        public bool IsAttacker { get; set; }
        public bool IsRead { get; set; }
    }
}
