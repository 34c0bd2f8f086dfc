using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Net.Data
{
    /// <summary>
    /// ACK_MINECAVE_INFO: the player's own mine record and every cave with its occupied mines.
    /// </summary>
    public class MineInfoResp : NetMsg
    {
        public PlayerMine MineInfo { set; get; }

        public Dictionary<int, MineCave> MineCaveInfo { set; get; }
    }

    /// <summary>
    /// One occupied mine of a cave; a mine nobody holds has no entry in MineCave.MineList.
    /// </summary>
    public class Mine
    {
        public int Id { set; get; }

        public int InstanceId { set; get; }

        public MineOwner MineOwner { set; get; }

        [JsonConverter(typeof(IsoDateTimeConverter))]
        public DateTime StartTime { set; get; }

        /// <summary>
        /// Seconds the owner may hold the mine, counted from StartTime.
        /// </summary>
        public int OwnTime { set; get; }

        /// <summary>
        /// Item id to count gathered so far.
        /// </summary>
        public Dictionary<int, long> CurReward { set; get; }
    }

    public class MineOwner
    {
        public long Pid { set; get; }

        public string Nick { set; get; }

        public long LabourId { set; get; }

        public string LabourName { set; get; }

        public long Fp { set; get; }

        public int MineLevel { set; get; }
    }

    /// <summary>
    /// ACK_MINECAVE_CHECK_REWARD: the settled rewards by their id.
    /// </summary>
    public class MineRewardListResp : NetMsg
    {
        public Dictionary<int, MineReward> RewardMap { set; get; }
    }

    /// <summary>
    /// One settled occupation: the mine, how long it was held (seconds) and what it gave.
    /// </summary>
    public class MineReward
    {
        public int Id { set; get; }

        public int MineId { set; get; }

        public int Time { set; get; }

        public bool IsRead { set; get; }

        public Dictionary<int, long> Reward { set; get; }
    }

    /// <summary>
    /// ACK_MINECAVE_READ_REWARD: the reward ids just claimed.
    /// </summary>
    public class MineRewardReadResp : NetMsg
    {
        public int[] ReadList { set; get; }
    }

    /// <summary>
    /// ACK_MINECAVE_OWNER: a mine owner's formation and power.
    /// </summary>
    public class MineOwnerResp : NetMsg
    {
        public PvpData Pvp { set; get; }

        public int Fp { set; get; }
    }

    /// <summary>
    /// ACK_MINECAVE_BUYTIMES: attack times bought and used today.
    /// </summary>
    public class MineAtkBuyTimes : NetMsg
    {
        public int BuyTimes { set; get; }

        public int CurTimes { set; get; }
    }

    /// <summary>
    /// ACK_MINECAVE_EVENTS: what happened in the player's mine, oldest first.
    /// </summary>
    public class MineEventResp : NetMsg
    {
        public MineEvent[] MineEvent { set; get; }
    }

    public class MineEvent
    {
        public int EventId { set; get; }

        public int CardId { set; get; }

        public int ItemId { set; get; }

        public long ItemNum { set; get; }

        [JsonConverter(typeof(IsoDateTimeConverter))]
        public DateTime CreateTime { set; get; }
    }

    /// <summary>
    /// ACK_BATTLE_LOGS: battle records of one kind (BattleType 901 is the mine area log).
    /// </summary>
    public class PublicLog : NetMsg
    {
        public int BattleType { set; get; }

        public List<PublicLogItem> Logs { set; get; }
    }

    public class PublicLogItem
    {
        public bool IsRead { set; get; }

        public bool IsWin { set; get; }

        [JsonConverter(typeof(IsoDateTimeConverter))]
        public DateTime Time { set; get; }

        public int MineId { set; get; }

        /// <summary>
        /// Change of rank; below 0 the player went up.
        /// </summary>
        public int DiffPos { set; get; }

        public string SelfNick { set; get; }

        public long SelfFp { set; get; }

        public string TargetNick { set; get; }

        public int TargetLevel { set; get; }

        public int TargetHead { set; get; }

        public int TargetFrame { set; get; }

        public long TargetFp { set; get; }
    }
}
