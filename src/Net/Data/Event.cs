/*
 * Data records for event and reward state exchanged as network messages. Event is the aggregate:
 * it bundles per-id dictionaries, uint values, RewardRecord and DailRewardRecord progress records,
 * OnlineReward, Roulette and TotalCheckIn state. Most other classes here are smaller NetMsg or
 * BaseNetData payloads that carry one slice of the same kinds of state, such as SingleData,
 * TotalDic, SignBese, OnlineRewardMsg or GrowthData. No class contains logic. Every member is an
 * auto-property or a public field, so collections and nested records stay null until assigned.
 */
using System;
using System.Collections.Generic;
namespace Net.Data
{
    /// <summary>
    /// Each reference-typed member defaults to null, so each nested record and dictionary must be
    /// checked on its own before use.
    /// </summary>
    public class Event : NetMsg
    {
        public Event()
        {
        }

        /// <summary>
        /// Dictionary keys are unique, so each EventIds key maps to exactly one int value. Reading
        /// a missing key with the indexer throws KeyNotFoundException, while TryGetValue does not.
        /// </summary>
        public Dictionary<int, int> EventIds { get; set; }

        public int SevenLogin { get; set; }

        public uint MonthCheckIn { get; set; }

        public OnlineReward OnlineReward { get; set; }

        public Roulette Roulette { get; set; }
        
        public uint GrowthFund { get; set; }

        public uint VipGift { get; set; }

        public Dictionary<int, int> Carnivals { get; set; }

        /// <summary>
        /// The RewardRecord members from here to CnfTotalLogin share one shape, an int Count plus a
        /// uint Bit, but each is a separate instance.
        /// </summary>
        public RewardRecord UseCoin { get; set; }

        public RewardRecord AllCharge { get; set; }

        public RewardRecord UseDiam { get; set; }

        public RewardRecord DiamRoll { get; set; }

        public RewardRecord CnfUseCoin { get; set; }

        public RewardRecord CnfUseDiamond { get; set; }

        public RewardRecord CnfRecharge { get; set; }

        public RewardRecord CnfFight { get; set; }

        public RewardRecord CnfFightUp { get; set; }

        public RewardRecord CnfTotalLogin { get; set; }

        public int DailyLogin { get; set; }

        public uint DailyLoginRewardBit { get; set; }

		/// <summary>
		/// CnfDiamondRoll is another RewardRecord, declared apart from the group above, with the
		/// same Count and Bit shape.
		/// </summary>
		public RewardRecord CnfDiamondRoll{get;set;}

        public int CnfFineSister{ get; set; }
        
        /// <summary>
        /// DailRewardRecord adds Num and a long RetTime to the Count and Bit pair of RewardRecord.
        /// </summary>
        public DailRewardRecord DailyReward { get; set; }

        public DailRewardRecord CnfDailyRecharge { get; set; }

        /// <summary>
        /// Nested map from an int key to an inner int-to-int map. The outer map and each inner map
        /// can be null or empty independently, so a lookup needs two checks.
        /// </summary>
        public Dictionary<int, Dictionary<int, int>> LimitItemCount { get; set; }

        public int LimitItemDay { get; set; }

        public Dictionary<int, int> FPRewards { get; set; }

        public Dictionary<int, int> LimitItemVIPCount { get; set; }

        public Dictionary<int, int> CnfExchange { get; set; }

        public Dictionary<int, int> BestCheckIn{ get; set; }

        public TotalCheckInRewardRecord TotalCheckIn{get;set;}

        /// <summary>
        /// Maps keys to SingleStatus records. SingleData carries a dictionary of the same type on
        /// its own.
        /// </summary>
        public Dictionary<int, SingleStatus>  SingleReward { get; set; }
    }

    /// <summary>
    /// Count and Status pair, used as the value type of the SingleReward maps.
    /// </summary>
    public class SingleStatus
    {
        public SingleStatus()
        { 
        }
        public int Count { get; set; }
        public int Status { get; set; }
    }

    /// <summary>
    /// NetMsg carrying only the SingleReward map. It declares no constructor, so it relies on the
    /// default parameterless one.
    /// </summary>
    public class SingleData:NetMsg
    {
        public Dictionary<int, SingleStatus>  SingleReward { get; set; }
    }

    /// <summary>
    /// Progress pair of an int Count and a uint Bit, reused by many Event members.
    /// </summary>
    public class RewardRecord
    {
        public RewardRecord()
        { 
        }
        public int Count { get; set; }

        public uint Bit { get; set; }
    }

    /// <summary>
    /// Same as RewardRecord plus Num and a long RetTime.
    /// </summary>
    public class DailRewardRecord
    {
        public DailRewardRecord()
        {
        }
        public int Count { get; set; }

        public int Num { get; set; }

        public uint Bit { get; set; }

        public long RetTime { get; set; }
    }

    /// <summary>
    /// NetMsg with the same Count, Num and Bit members as DailRewardRecord but without RetTime.
    /// </summary>
    public class DailyPayData : NetMsg
    {
        public DailyPayData()
        {
        }
        public int Count { get; set; }

        public int Num { get; set; }

        public uint Bit { get; set; }
    }

    //累计签到
    public class SignTotal : NetMsg
    {	
        public SignTotal()
        {
        }
        /// <summary>
        /// TotalCount, DrawCount and TotalId are independent ints, and this class ties none of them
        /// to another.
        /// </summary>
        public int TotalCount { get; set; }
        public int DrawCount { get; set; }
        public int TotalId { get; set; }
    }

    //累计签到状态
    public class TotalDic:NetMsg
    {
        public TotalDic()
        {
        }
        /// <summary>
        /// Has the same name as Event.TotalCheckIn but is of type SignTotal, not
        /// TotalCheckInRewardRecord, so the two are not interchangeable.
        /// </summary>
        public SignTotal TotalCheckIn{get;set;}
    }

    //累计签到臻藏
    public class SignBese:NetMsg
    {
        public SignBese()
        {
        }
        /// <summary>
        /// Same map type as Event.BestCheckIn, sent alone in this message.
        /// </summary>
        public Dictionary<int,int> BestCheckIn{ get; set; }       
    }

    //月卡
    public class NetMonthCard : NetMsg
    {
        public NetMonthCard()
        {
        }

        public MonthCard Month { get; set; }
    }

    /// <summary>
    /// Normal and High each have a got flag plus start and end times. Final has a got flag and only
    /// a start time.
    /// </summary>
    public class MonthCard
    {
        public MonthCard()
        {
        }

        public bool IsNormalGot { get; set; }

        public bool IsHighGot { get; set; }

        public bool IsFinalGot { get; set; }

        public long NormalStartTime { get; set; }

        public long HighStartTime { get; set; }

        public long NormalEndTime { get; set; }

        public long HighEndTime { get; set; }

        public long FinalStartTime { get; set; }
    }

    public class Other : NetMsg
    {
        public Other()
        {
        }

        public int LoginDays { get; set; }

        public long LastLogoutTime { get; set; }
    }

    public class LoginVip : NetMsg
    {
        public LoginVip()
        {
        }

        public uint Id { get; set; }
    }

    /// <summary>
    /// Empty BaseNetData subclass; the message type alone is the payload.
    /// </summary>
    public class InstanceStarMsg : BaseNetData
    {
        public InstanceStarMsg()
        {
        }
    }
        
    /// <summary>
    /// BaseNetData wrapper around one OneTime record, which is null until set.
    /// </summary>
    public class OneTimeMsg : BaseNetData
    {
        public OneTimeMsg()
        {
        }
        public OneTime OneTime { get; set; }
    }

    /// <summary>
    /// Flags stay false and counters stay zero until assigned.
    /// </summary>
    public class OneTime
    {
        public OneTime()
        {
        }
        public bool FirstChargeDone { get; set; }
        public bool GuideSelectRollDone { get; set; }
        public bool FirstSoulBoxTenDone { get; set; }
        public bool DefeatExpdBoss { get; set; }
        public bool DefeatExpdHardBoss { get; set; }
        public int CoinRollTimes { get; set; }
        public int DiamondRollTimes { get; set; }
        public int EnchantRollTimes { get; set; }
        public int ArtifactRollTimes { get; set; }
    }

    public class Product : NetMsg
    {
        public Product()
        {
        }

        public Dictionary<int, int> Products { get; set; }
    }

    public class VipMsg : NetMsg
    {
        public VipMsg()
        {
        }

        public int Id { get; set; }

        public int Value { get; set; }

        public int Value2 { get; set; }
    }

    /// <summary>
    /// Maps an int key to one SweepResultSingle. Each value holds coin, exp, an int-to-int item map
    /// and an Equip array.
    /// </summary>
    public class SweepResult : NetMsg
    {
        public SweepResult()
        {
        }

        public Dictionary<int,SweepResultSingle> Result { get; set; }
    }

    /// <summary>
    /// Property names here are lower-case, unlike most members in this file. Code that looks them
    /// up by name through reflection must use this exact case.
    /// </summary>
    public class SweepResultSingle
    {
        public SweepResultSingle()
        {
        }

        public int coin { get; set; }

        public int exp { get; set; }

        public Dictionary<int,int> item { get; set; }

        public Equip[] equip { get; set; }
    }

    public class SignDayMsg : NetMsg
    {
        public SignDayMsg()
        {
        }

        public SignDayData[] CheckInfo { get; set; }
    }

    public class SignDayData
    {
        public SignDayData()
        {
        }
        public int Mon { get; set; }//月份
        public int Day { get; set; }//哪一天
        public int Type { get; set; }//普通礼包1，VIP2
        public int ItemId { get; set; }//物品唯一标识
        public int Count { get; set; }//物品数量
        public int DoubleLevel { get; set; }//VIP双倍等级
    }

    /// <summary>
    /// Embedded both in Event.OnlineReward and in OnlineRewardMsg, so the same record shape arrives
    /// by either message.
    /// </summary>
    public class OnlineReward
    {
        public OnlineReward()
        {
        }
        public long BeginTime { get; set; }

        public long OnlineTime { get; set; }

        public int Step { get; set; }

        public uint Bit { get; set; }

        public int Position { get; set; }
    }

    /// <summary>
    /// One roulette slot: an Id plus the reward's type, id and number.
    /// </summary>
    public class OnlineRoulette
    {
        public OnlineRoulette()
        {
            
        }
        public int Id { get; set; }
        public int RewardType { get; set; }
        public int RewardId { get; set; }
        public int RewardNum { get; set; }
    }

    public class NetOnLineReward : NetMsg
    {
        public NetOnLineReward()
        {
        }

        /// <summary>
        /// Info and Times are separate arrays, and nothing here ties their lengths together.
        /// </summary>
        public OnlineRoulette[] Info { get; set; }

        public int[] Times { get; set; }
    }

    public class Roulette
    {
        public Roulette()
        {
        }

        public int Index { get; set; }
    }

    public class RouletteId
    {
        public RouletteId()
        { 
            
        }

        public int Index { get; set; }

        public int Times { get; set; }
    }

    /// <summary>
    /// Maps an int key to RouletteFive entries, each an Index with a string Info.
    /// </summary>
    public class RouletteIdFive
    {
        public RouletteIdFive()
        {
        }

        public Dictionary<int,RouletteFive> FiveInfo { get; set; }
    }

    public class RouletteFive
    {
        public RouletteFive()
        { 
        }

        public int Index { get; set; }

        public string Info { get; set; }
    }

    /// <summary>
    /// Display strings (ItemName, IconGroup, Icon, Desc) plus Id, RewardType and DropId.
    /// RoulItemInfoNet sends an array of these records.
    /// </summary>
    public class RoulItemInfo
    {
        public RoulItemInfo()
        {
        }

        public string ItemName { get; set; }

        public string IconGroup { get; set; }

        public string Icon { get; set; }

        public int Id { get; set; }

        public int RewardType { get; set; }

        public string Desc { get; set; }

        public int DropId { get; set; }
    }

    public class RoulItemInfoNet : NetMsg
    {
        public RoulItemInfoNet()
        {
        }

        public RoulItemInfo[] Info { get; set; }
    }

    public class OnlineRewardMsg : NetMsg
    {
        public OnlineRewardMsg()
        {
        }
        public OnlineReward OnlineReward { get; set; }
    }

    public class CheckGrowthData : NetMsg
    {
        public CheckGrowthData()
        {
        }

        /// <summary>
        /// Bought flag only. GrowthData carries a uint Value, which matches the type of
        /// Event.GrowthFund.
        /// </summary>
        public bool Bought { get; set; }
    }

    public class GrowthData : NetMsg
    {
        public GrowthData()
        {
        }

        public uint Value { get; set; }
    }

    public class SevenDayData : NetMsg
    {
        public SevenDayData()
        {
        }

        public uint Id { get; set; }
    }

    public class FirstCharge : NetMsg
    {
        public FirstCharge()
        {
        }

        /// <summary>
        /// Array of GiftsFirstCharge entries (Type, ItemId, Count). SingleRewards reuses this type
        /// alongside State, Price and Index.
        /// </summary>
        public GiftsFirstCharge[] Gifts { get; set; }
    }

    public class GiftsFirstCharge
    {
        public GiftsFirstCharge()
        {
        }

        public int Type { get; set; }
        public int ItemId { get; set; }
        public int Count { get; set; }
    }

	public class RewardsFirstCharge:NetMsg
	{
		/// <summary>
		/// List is a public field rather than a property, unlike most members in this file.
		/// </summary>
		public SingleRewards[] List;

		public RewardsFirstCharge(){ }
	}

    public class SingleRewards
    {
        public SingleRewards()
        {
        }

        public int State { get; set; }

        public GiftsFirstCharge[] Gifts { get; set; }

        /// <summary>
        /// Price is a double, the only floating-point member in this file.
        /// </summary>
        public double Price { get; set; }

        public int Index { get; set; }
    }


    public class SaintSeiyaItem
    {
        public SaintSeiyaItem(){}
        public int cardId{get;set;}
        public int type{get;set;}
        public int diamondCounts{get;set;}
        public int loginDayCounts{get;set;}
        public int state{get;set;}
    }

    public class SaintSeiyaData
    {
        public SaintSeiyaData(){}
        /// <summary>
        /// endTime is an int, unlike the long time values in MonthCard and OnlineReward.
        /// </summary>
        public int endTime{get;set;}
        public SaintSeiyaItem[] itemList{get;set;}
    }

    public class ActivityData:NetMsg
    {
        public ActivityData() { }
        public ActivitySingleData[] List { get; set; }
    }

    public class ActivitySingleData
    {
        public ActivitySingleData() { }
        /// <summary>
        /// Id, OpenTime and task Progress are strings, so any numeric meaning must be parsed by the
        /// reader.
        /// </summary>
        public string Id { get; set; }
        public string OpenTime { get; set; }
        public ActivityRewardData[] Tasks { get; set; }
    }

    public class ActivityRewardData
    {
        public ActivityRewardData() { }
        public string Id { get; set; }
        public string Kind { get; set; }
        public bool Claimable { get; set; }
        public bool Claimed { get; set; }
        public string Progress { get; set; }
    }

    /// <summary>
    /// Remain and Limit are strings, and this class does not derive from NetMsg.
    /// </summary>
    public class CashProductRemainData
    {
        public CashProductRemainData() { }
        public string Remain { get; set; }
        public string Limit { get; set; }
    }

    /// <summary>
    /// NetMsg of three plain ints: Count, Luck and PlayTimes.
    /// </summary>
    public class SuperCastItemNum : NetMsg
    {
        public SuperCastItemNum() { }

        public int Count { get; set; }
        public int Luck { get; set; }
        public int PlayTimes { get; set; }
    }
}
