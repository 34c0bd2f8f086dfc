/*
 * Defines the data exchanged with the server. Classes that derive from NetMsg are top-level
 * messages, and the rest are payload records that those messages hold as properties, arrays or
 * dictionary values. For example, KofRankmsg carries an array of KofTop, and TowerInfo carries a
 * Tower that in turn holds TowerCardInfo and ExtProp data. Nearly every member is a public
 * auto-property with no initializer, so every dictionary, array and nested object stays null until
 * it is assigned or filled by deserialization, and value-typed members keep their defaults. The
 * Newtonsoft.Json import and the IsoDateTimeConverter attributes tie these types to Newtonsoft
 * JSON serialization, where member names act as JSON keys. Only two members hold logic:
 * DropRate.GetItemTypeName, which maps an integer type to a string through the StringManager
 * singleton, and PlayerMine.MineBitSet, which calls into the UserData singleton while its backing
 * field is null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Net.Data
{
    /// <summary>
    /// Player record for the ranking mode, sent alone by KofTopMsg and as an array by KofRankmsg.
    /// Its first six members match KofTargetInfo name for name. Score, DPos, Pos, WinTimes,
    /// PlayTimes, Bon, the two combo counters and HistoryTopDPos share name and type with
    /// KofFightResult, so values can move between them field by field without conversion.
    /// </summary>
    public class KofTop
    {
        /// <summary>
        /// Pid (long) and Uid (string) are separate identifiers. KofTargetInfo carries both with
        /// the same types, while KofRand carries neither.
        /// </summary>
        public long Pid { set; get; }

        public string Uid { set; get; }

        public string Nick { set; get; }

        public int Level { set; get; }

        public int Head { set; get; }

        public int Frame { set; get; }

        public int Score { set; get; }

        public int CurScore { set; get; }

        public int DPos { set; get; }

        public int HistoryTopDPos { set; get; }

        public int Pos { set; get; }

        public int WinTimes { set; get; }

        public int PlayTimes { set; get; }

        /// <summary>
        /// LabourId is long here, as in InvasionData, MineInLabour and MineCave. LabourMine
        /// declares its LabourId as int, so moving a value from here into it needs an explicit
        /// narrowing cast.
        /// </summary>
        public long LabourId { set; get; }

        public string Labour { set; get; }

        public bool IsFirstIn { set; get; }

        /// <summary>
        /// Pvp and Bon are nested objects with no initializer, so they stay null when the payload
        /// leaves them out and reads need a null check.
        /// </summary>
        public PvpData Pvp { set; get; }

        public Bon Bon { set; get; }

        /// <summary>
        /// 用于表现数据的显示，不在服务器保存
        /// </summary>
        public int ComboWinTimes { get; set; }
        /// <summary>
        /// 用于表现数据的显示，不在服务器保存
        /// </summary>
        public int ComboLoseTimes { get; set; }
    }

    /// <summary>
    /// Single-entry message holding one KofTop record; RewardCardId reads as 0 when the payload
    /// does not include it.
    /// </summary>
    public class KofTopMsg : NetMsg
    {
        public KofTop Top { set; get; }
        public int RewardCardId { get; set; }
    }

    /// <summary>
    /// Carries only display fields (Level, Nick, Head, Frame) and has no Pid or Uid, unlike
    /// KofTargetInfo, so it does not by itself identify a player.
    /// </summary>
    public class KofRand : NetMsg
    {
        public int Level { set; get; }

        public string Nick { set; get; }

        public int Head { set; get; }

        public int Frame { set; get; }
    }

    /// <summary>
    /// Bundles the BattleClient battle data with the opponent as a KofTargetInfo and TodayTimes.
    /// PvpCache has the same type as KofFight.PvpStruct and Tower.PvpCache.
    /// </summary>
    public class KofReady : NetMsg
    {
        public BattleClient.PVPServerBattleData PvpCache { set; get; }

        public KofTargetInfo Target { set; get; }
        public int TodayTimes { get; set; }
    }

    /// <summary>
    /// Pairs the battle setup (PvpStruct) with its result, both BattleClient types.
    /// PVPBattleClientTower carries the same pair plus a uint HardMode.
    /// </summary>
    public class KofFight : NetMsg
    {
        public BattleClient.PVPServerBattleData PvpStruct { set; get; }

        public BattleClient.PVPBattleResultData Result { set; get; }
    }

    public class KofTargetInfo
    {
        public long Pid { set; get; }

        public string Uid { set; get; }

        public string Nick { set; get; }

        public int Level { set; get; }

        public int Head { set; get; }

        public int Frame { set; get; }
    }

    /// <summary>
    /// Changed has no counterpart in KofTop. The other members mirror KofTop fields of the same
    /// name and type, so a result can update a KofTop record member by member.
    /// </summary>
    public class KofFightResult : NetMsg
    {
        public int Changed { set; get; }

        public int Score { set; get; }

        public int DPos { set; get; }

        public int Pos { set; get; }

        public int WinTimes { set; get; }

        public int PlayTimes { set; get; }

        public Bon Bon { set; get; }

        public int ComboWinTimes { get; set; }

        public int ComboLoseTimes { get; set; }

        public int HistoryTopDPos { get; set; }
    }

    /// <summary>
    /// Top here is an array of KofTop, while KofTopMsg.Top is a single KofTop, so the same JSON key
    /// holds different shapes in the two messages.
    /// </summary>
    public class KofRankmsg : NetMsg
    {
        public KofTop[] Top { set; get; }
    }

    public class KofBuyTimesmsg : NetMsg
    {
        public int BuyTimes { set; get; }

        public int TodayTimes { set; get; }
    }

    public class TalentRefresh : NetMsg
    {
        public int Id { set; get; }
        public int[] Values { set; get; }
    }

    /// <summary>
    /// FPs maps int to int. Newtonsoft writes int dictionary keys as JSON property-name strings and
    /// parses them back to int when reading.
    /// </summary>
    public class FrameChangedFb:NetMsg
    {
        public Dictionary<int, int> FPs { set; get; }
    }

    public class GodTuPoMsg:NetMsg
    {
        public int Exp { set; get; }
        public long BTime { set; get; }
    }

    /// <summary>
    /// Items is a two-level map: the outer int key selects an inner Dictionary&lt;int, int&gt;.
    /// Either level may be absent, so lookups need TryGetValue or a null check at each level.
    /// </summary>
    public class FrameXianshi : NetMsg
    {
        public Dictionary<int, Dictionary<int, int>> Items { set; get; }
    }

    public class FPRewardData:NetMsg
    {
        public Dictionary<int, int> FPRewards { set; get; }
    }

    /// <summary>
    /// Progress and Quality are uint and cannot hold negative values, while PosX and PosY are
    /// signed ints.
    /// </summary>
    public class LabourTreasure
    {
        public int PosX { set; get; }

        public int PosY { set; get; }

        public uint Progress { set; get; }

        public uint Quality { set; get; }
    }

    public class LabourInstance
    {
        public bool DailyLootsDist { set; get; }

        public Dictionary<int, bool> ChapterClear { set; get; }

        public Dictionary<int, long> BossesHp { set; get; }
    }

    /// <summary>
    /// Four of its five members are int-keyed dictionaries, with value types int, long, uint and
    /// long. LootsOrder is a single LabourInstanceOrder, the type that LabourInstanceLootOrderMsg
    /// sends alone and LabourInsLootsLogMsg sends as an array.
    /// </summary>
    public class LabourLiteInstance
    {
        public Dictionary<int, int> DailyTimes { set; get; }

        public LabourInstanceOrder LootsOrder { set; get; }

        public Dictionary<int, long> Damage { set; get; }

        public Dictionary<int, uint> Reward { set; get; }

        public Dictionary<int, long> LastRefTime { set; get; }
    }

    public class LabourInstanceOrder
    {
        public long PID { set; get; }

        public int Chapter { set; get; }

        public int Item { set; get; }

        public int Index { set; get; }

        public bool PresidentOrder { set; get; }

        public long OrderTime { set; get; }

        public long ReceiveTime { set; get; }
    }

    /// <summary>
    /// LootsOrderList maps an int key to an int array. InstanceData nests a LabourInstanceFight, so
    /// a chapter message carries that fight state inside it.
    /// </summary>
    public class LabourInstanceChapter
    {
        public long LastResetTime { set; get; }

        public bool IsPass { set; get; }

        public Dictionary<int, int> LootsTable { set; get; }

        public Dictionary<int, int[]> LootsOrderList { set; get; }

        public LabourInstanceFight InstanceData { set; get; }
    }

    /// <summary>
    /// AssistList, DamageTopData and OnceDamageTopData are keyed by long, while Bosses is keyed by
    /// int and holds long arrays. With Newtonsoft, both key types travel as JSON strings.
    /// </summary>
    public class LabourInstanceFight
    {
        public int Assist { set; get; }

        public Dictionary<long, int> AssistList { set; get; }

        public Dictionary<long, long> DamageTopData { set; get; }

        public Dictionary<long, long> OnceDamageTopData { set; get; }

        public Dictionary<int, long[]> Bosses { set; get; }
    }

    public class LabourInstanceMsg : NetMsg
    {
        public LabourInstance LabourInstance { set; get; }
    }

    public class LabourInsChapterMsg : NetMsg
    {
        public LabourInstanceChapter ChapterInfo { set; get; }
    }

    public class LabourInsLootsLogMsg : NetMsg
    {
        public LabourInstanceOrder[] LootsLog { set; get; }
    }

    public class LabourLiteInsMsg : NetMsg
    {
        public LabourLiteInstance InstanceData { set; get; }
    }

    public class LabourInstanceLootOrderMsg : NetMsg
    {
        public LabourInstanceOrder LootsOrder { set; get; }
    }

    public class CarnivalMsg:NetMsg
    {
        public Dictionary<int,int> Carnivals{set;get;}
    }

    /// <summary>
    /// Not a NetMsg; it travels inside EventFpListData.FPList. FP is long here, while
    /// RankEmbattle.Fp and EventFpListData.FPPos are int.
    /// </summary>
    public class EventFp
    {
        public long FP { get; set; }
        public PvpData Player { get; set; }
    }
    /// <summary>
    /// Gathers Fp, a PvpData, an EmbattleBase layout and a Cards array into one message; each
    /// reference member is null when left out.
    /// </summary>
    public class RankEmbattle:NetMsg
    {
        public int Fp { get; set; }

        public PvpData PvpData { get; set; }

        public EmbattleBase EmBattle { get; set; }

        public Card[] Cards { get; set; }
    }
    public class EventFpListData : NetMsg
    {
        public int FPPos { get; set; }
        public EventFp[] FPList { get; set; }
    }
    /// <summary>
    /// EventTongYong, CnfrechargeEvent, CnfuseDiamond and FnfuseCoin share the identical shape of
    /// an int Count and a uint Bit. Their JSON payloads are therefore interchangeable, and only the
    /// declared type tells them apart.
    /// </summary>
    public class EventTongYong:NetMsg
    {
        public int Count { get; set; }
        public uint Bit {get;set;}
    }
    public class FpValue:NetMsg
    {
        public int Id { get; set; }
    }
    public class DialInfo:NetMsg
    {
        public string[] Info { get; set; }
        public int First { get; set; }
    }
    /// <summary>
    /// Event configuration with a long StartTime and EndTime and three int-keyed maps whose value
    /// types differ: ConsumGift for Reward, FineSisterGift for Reward2 and ExchangeGift for
    /// Exchange. CfgeventInfo and CFGwelfareInfo each wrap one of these, and CFEventInfo holds them
    /// as dictionary values.
    /// </summary>
    public class ConfEvent
    {
        public int Id { get; set; }
        public long StartTime { get; set; }
        public long EndTime { get; set; }
        public Dictionary<int,ConsumGift> Reward { get; set; }
        public Dictionary<int,FineSisterGift> Reward2 { get; set; }
        public string Desc { get; set; }
        public int CardId { get; set; }
        public int NeedDiamond { get; set; }
        //兑换活动配置信息
        public Dictionary<int, ExchangeGift> Exchange { get; set; }
    }
    /// <summary>
    /// NeedRes and TargetRes are jagged arrays, so each inner array has its own length, and an
    /// inner array can itself be null after deserialization.
    /// </summary>
    public class ExchangeGift 
    {
        public int ID{get;set;}
        //次数限制
        public int LimitTimes { get; set; }
        //需要物品，二维数组，一维为不同的兑换方式，二维为每次兑换需要物品[[类型，id，个数],[.....]]
        //物品类型(0钻石1碎片2卷轴4卡片5金币6装备7符文8道具9神石10经验11徽章12徽章云集13精力)
        public int[][] NeedRes { get; set; }
        //得到物品，二维数组，一维为不同的兑换方式，二维为每次兑换得到的物品[[类型，id，个数],[.....]]
        public int[][] TargetRes { get; set; }
    }
    public class FineSisterGift
    {
        public int Id{get;set;}
        public int NDiamond { get; set; }
        public int MDiamond { get; set; }
    }
    /// <summary>
    /// Reward is a jagged int array with the same shape as ExchangeGift's arrays; Count is a
    /// separate int.
    /// </summary>
    public class ConsumGift
    {
        public int Id{get;set;}
        public int Count { get; set; }
        public int[][] Reward { get; set; }
    }
    public class Gift
    {
        public int Type { get; set; }
        public int ItemId { get; set; }
        public int Count { get; set; }
        public int DoubleLevel { get; set; }
    }
    public class CnfrechargeEvent :NetMsg{
        public int Count { get; set; }
        public uint Bit { get; set; }
    }
    public class CnfuseDiamond : NetMsg {
        public int Count { get; set; }
        public uint Bit { get; set; }
    }
    /// <summary>
    /// Wraps one ConfEvent under the key Event. CFGwelfareInfo wraps the same type under the key
    /// EWel, so the two messages differ only in that key.
    /// </summary>
    public class CfgeventInfo : NetMsg
    {
        public ConfEvent Event { get; set; }
    }
    public class FnfuseCoin:NetMsg{
        public int Count { get; set; }
        public uint Bit { get; set; }
    }
    public class FineSister:NetMsg{
        public int Reward { get; set; }
        public int Times { get; set; }
        public int RetTimes { get; set; }
    }

    /// <summary>
    /// Pairs an InstanceId with one DropRate. Ext_Drop pairs an InstanceId with an
    /// ExtDropController and derives from NetMsg; this class does not.
    /// </summary>
    public class OneDropRate//单个掉落倍率
    {
        public int InstanceId { set; get; }
        public DropRate DropData { set; get; }
    }

    /// <summary>
    /// Uses public fields with explicit zero initializers rather than properties. Newtonsoft
    /// serializes public fields by default, so these names also act as JSON keys. Rate is a float,
    /// and the window bounds are long.
    /// </summary>
    public class DropRate
    {
        public int ItemType = 0;
        public float Rate = 0;
        public long StartTime = 0;
        public long EndTime = 0;

        /// <summary>
        /// Looks up a display string for ItemType through Singleton&lt;StringManager&gt;.me on
        /// every call, so the string manager must be ready before this runs. Values 0 through 12,
        /// 100 and 101 each select their own StringIndex entry. Any other value falls out of the
        /// switch and gets the same entry as case 0. Trace: ItemType 7 returns Name1001, ItemType 1
        /// returns Name1374, and ItemType 50 or -1 returns Name994.
        /// </summary>
        public string GetItemTypeName()
        {
            switch (ItemType)
            {
                case 0:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name994);
                case 1:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name1374);
                case 2:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name996);
                case 3:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name997);
                case 4:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name998);
                case 5:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name999);
                case 6:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name1000);
                case 7:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name1001);
                case 8:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name1002);
                case 9:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name1003);
                case 10:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name1004);
                case 11:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name1005);
                case 12:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name1006);
                case 100:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name1007);
                case 101:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name1008);
            }
            return Singleton<StringManager>.me.GetById(StringIndex.Name994);
        }
    }

    /// <summary>
    /// Three int-keyed maps sent together. EDropRate values are the same DropRate type as
    /// OneDropRate.DropData, and EExtDrop values the same ExtDropController as Ext_Drop.DropData,
    /// so the bulk message and the single-item messages carry interchangeable payloads.
    /// </summary>
    public class CFEventInfo : NetMsg
    {
        public Dictionary<int, ConfEvent> CnfEvets { get; set; }
        public Dictionary<int, DropRate> EDropRate { get; set; }
        public Dictionary<int, ExtDropController> EExtDrop { get; set; }
    }
    public class Ext_Drop : NetMsg
    {
        public int InstanceId { get; set; }
        public ExtDropController DropData { get; set; }
    }

    /// <summary>
    /// Prob is in ten-thousandths per its comment, so 2500 means 25% and 10000 means 100%. Type, ID
    /// and Count are plain ints.
    /// </summary>
    public class DropContent
    {
        public int Type { get; set; }
        public int ID { get; set; }
        public int Prob { get; set; }//概率,万分比
        public int Count { get; set; }
    }

    /// <summary>
    /// Drop is an array of DropContent and is null when left out. StartTime and EndTime are long,
    /// the same type used for the time windows in DropRate and ConfEvent.
    /// </summary>
    public class ExtDropController
    {
        public DropContent[] Drop { get; set; }
        public long StartTime { get; set; }
        public long EndTime { get; set; }
    }

    public class EquipUpStarInt : NetMsg
    {
        public int Id { get; set; }//0为失败，
    }

    /// <summary>
    /// Interval is an int, while StartTime and EndTime are long. LoopNotifies carries these records
    /// as an array.
    /// </summary>
    public class LoopNotify
    {
        public int Id { get; set; }

        public long StartTime { get; set; }

        public long EndTime { get; set; }

        public int Interval { get; set; }

        public string Content { get; set; }
    }

    public class LoopNotifies : NetMsg
    {
        public LoopNotify[] Notify { get; set; }
    }

    public class CFGwelfareInfo : NetMsg
    {
        public ConfEvent EWel { get; set; }
    }

    public class WorldBossInfo:NetMsg
    {
        public TWorldBossInfo WorldBoss { set; get; }
    }

    /// <summary>
    /// Top is an array of TWorldBossDamage, and SelfDamage is one more entry of the same type held
    /// apart from that list. Appointment nests a TWorldBossAppointment that carries its own
    /// EmbattleBase.
    /// </summary>
    public class TWorldBossInfo
    {
        public int BossID { set; get; }

        public TWorldBossDamage[] Top { set; get; }

        public long OpenTime { set; get; }

        public long CloseTime { set; get; }

        public TWorldBossDamage SelfDamage { set; get; }

        public TWorldBossAppointment Appointment { set; get; }
        
        public int LeftTimes { set; get; }

        public long RefTime { set; get; }

        public int BuyTimes { set; get; }
    }

    public class TWorldBossDamage
    {
        public long PID { set; get; }

        public string Nick { set; get; }

        public int Rank { set; get; }

        /// <summary>
        /// Damage is ulong, unlike the long used for ids and times elsewhere. It cannot carry a
        /// negative value, and mixing it with long or int values needs an explicit conversion.
        /// </summary>
        public ulong Damage { set; get; }
    }

    public class TWorldBossAppointment
    {
        public long PID { set; get; }

        public string Nick { set; get; }

        public EmbattleBase Embattle { set; get; }

        public bool AutoBuy { set; get; }
    }

    public class TWorldBossBattleRank : NetMsg
    {
        public TWorldBossRank Self { set; get; }

        public TWorldBossRank Target { set; get; }
    }

    /// <summary>
    /// Holds only Rank, Head and Nick. TWorldBossBattleRank sends one of these for Self and one for
    /// Target.
    /// </summary>
    public class TWorldBossRank
    {
        public int Rank { set; get; }
        public int Head { set; get; }
        public string Nick { set; get; }
    }

    /// <summary>
    /// Tower-mode state as sent inside TowerInfo. CardsInfo is one Dictionary&lt;int,
    /// TowerCardInfo&gt;. EnemyCardsInfo is an array of such dictionaries, one per slot, and
    /// EnemyCards is a separate PvpData array.
    /// </summary>
    public class Tower
    {
        /// <summary>
        /// HardMode is uint here and in NewTower, TowerStop and PVPBattleClientTower, so values
        /// copied among the four need no conversion.
        /// </summary>
        public uint HardMode { set; get; }

        public int OneceProgress { set; get; }

        public int HardProgress { set; get; }

        public int HistoryProgress { set; get; }

        public int HistoryStar { set; get; }

        public int OneceGetStar { set; get; }

        public int ConsumStar { set; get; }

        public int Star { set; get; }

        public Dictionary<int, TowerCardInfo> CardsInfo { set; get; }

        public Dictionary<int, TowerCardInfo>[] EnemyCardsInfo { set; get; }

        public PvpData[] EnemyCards { set; get; }

        public BattleClient.PVPServerBattleData PvpCache { set; get; }

        public EmbattleBase Embattle { set; get; }

        public bool PreviousResult { set; get; }

        public Dictionary<int, bool> Buff { set; get; }


        /// <summary>
        /// CommonProp is a flat ExtProp array, while SpecifyProp maps an int key to its own ExtProp
        /// array. TowerBuff sends a CommonProp of the same type under the same name.
        /// </summary>
        public ExtProp[] CommonProp { set; get; }

        public Dictionary<int, ExtProp[]> SpecifyProp { set; get; }

        public bool FreeBox { set; get; }

        public int[] OnlyProf { set; get; }

        public bool BuffCancel { set; get; }

        public Dictionary<int, int> CardsBuffMp { set; get; }

        public bool SweepDone { set; get; }

        public bool SweepBoxDone { set; get; }

        public int SweepBoxMax { set; get; }

        public bool SweepBuffDone { set; get; }

        public int SweepBuffIndex { set; get; }

        public int SweepBuffMax { set; get; }

        public Dictionary<int, int> SweepDiamondBox { set; get; }

        public int MaxBoxNum { set; get; }

        public string StepReward { set; get; }

        /// <summary>
        /// stepLog starts with a lowercase letter, so Newtonsoft writes its JSON key as stepLog.
        /// Its type is Bit.BitSet, the same as TowerStepBit.Bit and PlayerMine.mineBitSet.
        /// </summary>
        public Bit.BitSet stepLog { set; get; }
    }


    public class TowerCardInfo
    {
        public int Hp { set; get; }

        public int Mp { set; get; }

        public int MaxHp { set; get; }
    }

    public class TowerInfo : NetMsg
    {
        public Tower Tower { set; get; }
    }

    public class TowerTopData
    {
        public long Pid { set; get; }

        public string Nick { set; get; }

        public int Level { set; get; }

        public int Head { set; get; }

        public int Frame { set; get; }
        public int FP { set; get; }

        public string LabourName { set; get; }

        public long LastPosTime { set; get; }

        public int Progress { set; get; }

        public int Star { set; get; }

        public int Index { set; get; }
    }

    public class TowerTopList : NetMsg
    {
        public TowerTopData[] Data { set; get; }
    }

    public class TowerBox : NetMsg
    {
        public bool FreeBox { set; get; }

        public int DiamondBox { set; get; }
    }

    /// <summary>
    /// Three plain members. The same type fills Tower.CommonProp, the Tower.SpecifyProp values and
    /// TowerBuff.CommonProp.
    /// </summary>
    public class ExtProp
    {
        public bool IsPercent { set; get; }

        public int Type { set; get; }

        public int Value { set; get; }
    }

    public class TowerBuff : NetMsg
    {
        //额外属性
        public ExtProp[] CommonProp { set; get; }

        //只会增加卡牌魔力值
        public Dictionary<int, bool> IdStatus { set; get; }

        public TowerCardInfo CardInfo { set; get; }

        public int BuffMp { set; get; }

        public int Consume { set; get; }
    }

    public class TowerBuffCan : NetMsg
    {
        //能否买buff
        public bool Status { set; get; }
    }

    /// <summary>
    /// CardsInfo has the same array-of-dictionaries shape as Tower.EnemyCardsInfo, and CardS is a
    /// PvpData array like Tower.EnemyCards, so these payloads fit those Tower members without
    /// conversion.
    /// </summary>
    public class NewTower : NetMsg
    {
        public int Progress { set; get; }

        public PvpData[] CardS { set; get; }

        public Dictionary<int, TowerCardInfo>[] CardsInfo { set; get; }

        public uint HardMode { set; get; }

        public int[] Prof { set; get; }
    }

    public class BuffInfo : NetMsg
    {
        public Dictionary<int, bool> Ids { set; get; }

        public int Index { set; get; }
    }

    //扫荡领取奖励
    public class SweepDone : NetMsg
    {
        public bool Status { set; get; }
    }

    //扫荡宝箱
    public class SweepBoxDone : NetMsg
    {
        public bool Status { set; get; }

        //1变2卷3石
        public Dictionary<int, int> Num { set; get; }
    }

    //关卡 统计22 21 11 12
    public class TowerStepBit : NetMsg
    {
        public Bit.BitSet Bit { set; get; }
    }
    /// <summary>
    /// CardsInfo and ECardsInfo are both single Dictionary&lt;int, TowerCardInfo&gt; maps, unlike
    /// the array-of-maps shape of Tower.EnemyCardsInfo.
    /// </summary>
    public class TowerStop : NetMsg
    {
        public bool Win { set; get; }

        public int Progress { set; get; }

        public int Star { set; get; }

        public Dictionary<int, TowerCardInfo> CardsInfo { set; get; }

        public uint HardMode { set; get; }

        public Dictionary<int, TowerCardInfo> ECardsInfo { set; get; }

        public int FightStar { set; get; }

        public bool Reset { set; get; }
    }

    public class TowerSweepDone : NetMsg
    {
        public bool Status { set; get; }

        public int MaxBox { set; get; }

        public int MaxBuff { set; get; }
    }

    //装备塔推荐阵容
    public class TowerEm : NetMsg
    {
        public EmbattleBase Value { set; get; }
    }

    public class PVPBattleClientTower : NetMsg
    {
        public BattleClient.PVPServerBattleData PvpStruct { set; get; }

        public BattleClient.PVPBattleResultData Result { set; get; }

        public uint HardMode { set; get; }
    }

    /// <summary>
    /// 清除排行榜缓存
    /// </summary>
    public class TowerSelfFrank : NetMsg
    {
        public int Index { set; get; }
    }

    public class EquipRefine:NetMsg
    {
        public bool Success { set; get; }

        public Equip Equip { set; get; }
    }

    public class PeakLevel : NetMsg
    {
        public int TeamExp { set; get; }
        public int TeamLevel { set; get; }

        public Dictionary<int, int> SkillLevels { set; get; }

    }
    public class PeakConsts
    {
        public int MaxPeakLevel { get; set; }
        public int MaxTeamLevel { get; set; }
    }
    /// <summary>
    /// Two matching triples, Start and Stop, each made of an int id, an int exp and a long time.
    /// </summary>
    public class AnimalTrain : NetMsg
    {
        public int StartId { get; set; }
        public int StartCardExp { get; set; }
        public long StartCardUpTime { get; set; }

        public int StopId { get; set; }
        public int StopCardExp { get; set; }
        public long StopCardUpTime { get; set; }
    }

    public class ShopPointMallLimit : NetMsg
    {
        public int Id { set; get; }

        public int Value { set; get; }
    }

    public class ExchangeRecord : NetMsg
    {
        public Dictionary<int, int> Record { set; get; }
    }

    /// <summary>
    /// Ranking row that embeds a whole Card object. NetRankDataBack sends an array of these under
    /// the key RankData, the same name as this class.
    /// </summary>
    public class RankData
    {
        public long Pid { set; get; }

        public int Level { set; get; }

        public string Nick { set; get; }

        public int Head { set; get; }

        public int Frame { set; get; }

        public Card Card { set; get; }

        public int Fp { set; get; }

        public int MineLv { set; get; }
    }

    public class NetRankDataBack : NetMsg
    {
        public RankData[] RankData { set; get; }
    }

    public class AptitudeValue:NetMsg
    {
        public int Id { get; set; }
        public int Value { set; get; }
    }

    public class InvasionData
    {
        public long InvasionId { set; get; }
        public long LabourId { set; get; }
        public long StartTime { set; get; }
        public long EndTime { set; get; }
        public int SlaveId { set; get; }
    }

    public class LabourMine
    {
        /// <summary>
        /// 工会Id
        /// </summary>
        public int LabourId { set; get; }
        /// <summary>
        /// 英灵Id
        /// </summary>
        public int HonorId { set; get; }
        /// <summary>
        /// 服务器Id
        /// </summary>
        public int ServerId { set; get; }

        public int Level { set; get; }
    }

    /// <summary>
    /// Id is long, while GemId, CardId and the remaining scalars are int. Prop and PersentProp are
    /// separate int-to-int maps, and both are null when left out.
    /// </summary>
    public class GemStone
    {
        public long Id { set; get; }
        public int GemId { set; get; }
        public int CardId { set; get; }
        public int Type { set; get; }
        public int Suit { set; get; }
        public int Quality { set; get; }
        public int BreakLevel { set; get; }
        public int EnhanceLevel { set; get; }
        public int Fp { set; get; }

        public Dictionary<int, int> Prop { set; get; }

        public Dictionary<int, int> PersentProp { set; get; }
    }

    public class GemStoneStatus : NetMsg
    {
        public int Status { set; get; }

        public GemStone Gem { set; get; }
    }

    /// <summary>
    /// WatchTimes and Reward are both keyed by int but hold different value types.
    /// WatchVideoFinishData repeats IsOpen and WatchTimes without Reward or CD.
    /// </summary>
    public class WatchVideoData : NetMsg
    {
        public bool IsOpen { set; get; }

        public Dictionary<int, WatchVideoTime> WatchTimes { set; get; }

        public Dictionary<int, WatchVideoReward> Reward { set; get; }
        public int CD { set; get; }
    }

    public class WatchVideoTime
    {
        public int AdId { set; get; }
        public int Times { set; get; }
        public long LastTime { set; get; }
    }

    public class WatchVideoReward
    {
        public int Id { set; get; }
        public long StartTime { set; get; }
        public int Num { set; get; }
        public long CoolingTime { set; get; }
        public int Coin { set; get; }
        public int Diamond { set; get; }
        public int[] ItemId { set; get; }
        public int[] ItemCount { set; get; }
    }

    public class WatchVideoFinishData : NetMsg
    {
        public bool IsOpen { set; get; }
        public Dictionary<int, WatchVideoTime> WatchTimes { set; get; }
    }

    /// <summary>
    /// Mixes long ids (Pid, LabourId) with int counters and nests the current InvasionData, whose
    /// LabourId is also long.
    /// </summary>
    public class MineInLabour
    {
        public long Pid { set; get; }

        public long LabourId { set; get; }

        public int Level { set; get; }

        public int TotalFP { set; get; }

        public InvasionData CurInvasionData { set; get; }

        public string MasterName { get; set; }

        public int Output { get; set; }

        public int DefenseOp { get; set; }

        public int SlaveOp { get; set; }
        public int CurGet { get; set; }
        public int SlaveId { get; set; }

        public int Rank { set; get; }
        public int Exp { set; get; }

        public int SearchTimes { set; get; }
        public int ReciveTimes { set; get; }
    }

    /// <summary>
    /// mineBitSet is a public field, and MineBitSet is a get-only property over it. Newtonsoft
    /// includes public fields and readable properties when writing, so serializing a PlayerMine
    /// reads the getter and can trigger its call.
    /// </summary>
    public class PlayerMine
    {
        public Bit.BitSet mineBitSet = null;
        public long Pid { set; get; }

        public int MineLevel { set; get; }
        public int MineExp { set; get; }

        public EmbattleBase AttackEmbattle { set; get; }
        public EmbattleBase DefenseEmbattle { set; get; }
        public long Fp { set; get; }

        public int MineId { set; get; }
        /// <summary>
        /// IsoDateTimeConverter writes these DateTime values as ISO 8601 strings and parses that
        /// format back. The int duration fields beside them get no converter.
        /// </summary>
        [JsonConverter(typeof(IsoDateTimeConverter))]
        public DateTime MineStartTime { set; get; }
        public int MineDuraTime { set; get; }

        public int GoldPickTimes { set; get; }
        [JsonConverter(typeof(IsoDateTimeConverter))]
        public DateTime GPStartTime { set; get; }
        [JsonConverter(typeof(IsoDateTimeConverter))]
        public DateTime GPEndTime { set; get; }
        public int GPDuraTime { set; get; }

        public int AtkTimes { set; get; }
        public int RobTimes { set; get; }
        public int AtkBuyTimes { set; get; }
        public int RobBuyTimes { set; get; }
        public int OwnBuyTimes { set; get; }

        public string RewardStep { set; get; }
        /// <summary>
        /// Reads the field lazily. When mineBitSet is null, it first calls SerializationGemToBytes
        /// on the UserData singleton, then returns the field as it stands after that call, so the
        /// result is still null if the call did not assign it. There is no setter, so writes must
        /// go through the public field.
        /// </summary>
        public Bit.BitSet MineBitSet
        {
            get 
            {
                if (mineBitSet == null)
                {
                    Singleton<Client.Data.UserData>.me.SerializationGemToBytes();
                }
                return mineBitSet; 
            }
        }
    }

    /// <summary>
    /// MineList maps an int key to a Mine. LabourId is long, matching KofTop and MineInLabour.
    /// </summary>
    public class MineCave
    {
        public int Id { set; get; }

        public int CaveQuality { set; get; }

        public int CaveCount { set; get; }

        public int CaveRegion { set; get; }

        public int PlayerNum { set; get; }

        public string LabourName { set; get; }

        public long LabourId { set; get; }

        public int MemberNum { set; get; }

        public Dictionary<int, Mine> MineList { set; get; }
    }
}
