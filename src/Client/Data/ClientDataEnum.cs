/*
 * Client-side enums for activities, artifacts, carnival tasks, currencies, bags, equipment and
 * items. System.ComponentModel supplies DescriptionAttribute, which attaches a display string to
 * each equipment attribute, each equipment type and many item types. That string is read by
 * reflection on the member, not on the number. Some enums give one value two names, so turning a
 * number back into a name may return either alias.
 */
using System.ComponentModel;

namespace Client.Data
{
    /// <summary>
    /// 活动类型
    /// </summary>
    public enum ActivityType
    {
        Null = 0,
        DailyCheck = 100,
        GrowthPlan = 101,
        SevenBags = 102,
        FirstGiftBag = 103,
        PayBack = 104,
        DiamondRewards = 105,
        CoinRewards = 106,
        DailyPay = 107,
        DiamondCallRewards = 108,
        DiscountGift = 109,
        MonthCard = 110,
        OnlineRewards = 111,
        OpenDressCarnival = 112,
        ForcsRewards = 113,
        XianShiZeKou = 114,
        RechargeTotal = 115,
        Dial = 116,
        /// <summary>
        /// The Cf kinds use a separate range from 2000 upward, well clear of the 100-range kinds.
        /// </summary>
        CfDiamondUse = 2000,
        CfCoinUse = 3000,
        CfRecharge = 4000,
        CfXiMei = 5000,
        CfGwelfareInfo = 6000,
        CfDiamondCall = 6001,
        CfDailyPay = 6002,
        CFForcesTo = 6003,
        CFForcesUp = 6004,
        /// <summary>
        /// LoginVip through LifeTimeCard continue the 100-range (117 to 120) after the Cf kinds, so
        /// list order is not numeric order. A new value must be checked against both ranges.
        /// </summary>
        LoginVip = 117,
        CFExchange = 118,
        SaintSeiya = 119,
        LifeTimeCard = 120,
        CFLoginTotal = 6005,
        CFSingleb = 6008,
        /// <summary>
        /// The kinds the new-activity tips (UINewActivityTips) test for: a festival opens the
        /// carnival screen (OpenDressCarnival); zero-recharge stands in no file and takes the next
        /// free number, which the activity's Type must use.
        /// </summary>
        TYPE_Festival = OpenDressCarnival,
        TYPE_ZeroRecharge = 121,
    }

    /// <summary>
    /// 活动分类
    /// </summary>
    public enum AllActivityType
    {
        Null,
        Recharge,
        Welfare,
        Rebate,
        Other
    }

    public enum ArtifactRedType
    {
        none,
        upstar,
        enhance
    }

    public enum ArtifactType
    {
        details,
        upstar,
        enchant,
        nohaveArtifact
    }

    public enum CarnivalFinishType
    {
        CanFinish,
        NotFinish,
        HadFinish
    }

    public enum CarnivalTaskType
    {
        /// <summary>
        /// Starts at 1, so the default 0 names no task.
        /// </summary>
        TeamLevel = 1,
        NormalInstance = 2,
        HardInstance = 3,
        CardStar = 4,
        CardQuality = 5,
        EquipGet = 6,
        CardLevel = 7,
        EquipStar = 8,
        EquipStrength = 9,
        GodTalent = 10,
        ArenaScore = 11,
        KOFRank = 12,
    }

    public enum ChestType
    {
        None,
        Enchant,
        Artifect
    }

    /// <summary>
    /// 货币类型
    /// </summary>
    public enum CurrencyType
    {
        /// <summary>
        /// The numbers have gaps (10, 11 and 15 to 19 are unused), so an array indexed by currency
        /// would hold empty slots.
        /// </summary>
        Null = 0,
        Coin = 1,
        Diamond = 2,
        ArenaCoin = 3,
        YiJiCoin = 4,
        LabourCoin = 5,
        SeawayCoin = 6,
        RongLianCoin = 7,
        VipCoin = 8,
        SoulCoin = 9,
        KOFCoin = 12,
        QCTCoin = 13,
        GloryCoin = 14,
        GemCoin = 20,
        GemExchangeToken = 21,
    }

    public enum DialRollType
    {
        One,
        Five
    }

    public enum DragPanelType
    {
        NULL,
        GridPanel,
        CheckPanel
    }

    public enum ENUM_BAGTYPE
    {
        NormalBag,
        GemBag,
        /// <summary>
        /// MAX is 2, the count of bag kinds before it. A bag kind inserted above it moves MAX to 3.
        /// </summary>
        MAX
    }

    /// <summary>
    /// 装备属性
    /// </summary>
    public enum ENUM_EQUIPATT
    {
        [Description("NULL")]
        None = 0,
        [Description("攻击")]
        Ap = 1,
        [Description("物防")]
        Dpp = 2,
        [Description("魔防")]
        Dmp = 3,
        [Description("生命")]
        Hp = 4,
        [Description("速度")]
        Sp = 5,
        [Description("暴击")]
        Cp = 6,
        [Description("暴伤减免")]
        Dcp = 7,
        [Description("命中")]
        Tp = 8,
        [Description("闪避")]
        Dtp = 9,
        [Description("初始能量")]
        OriMp = 10,
        /// <summary>
        /// Ap through OriMp (1 to 10) match BattleInterface.RoleProperty by number. From 11 they
        /// diverge: HpTake is 13 where RoleProperty.Mp is 13, so a cast by number maps one onto the
        /// other.
        /// </summary>
        [Description("血量恢复")]
        HpRe = 11,
        [Description("能量恢复")]
        MpRe = 12,
        [Description("吸血")]
        HpTake = 13,
    }

    /// <summary>
    /// 装备类型
    /// </summary>
    public enum ENUM_EQUIPTYPE
    {
        /// <summary>
        /// Numbering starts at 1. The text shown for a type comes from its Description, which need
        /// not match the member name.
        /// </summary>
        [Description("武器")]
        Weapon = 1,
        [Description("衣服")]
        Helmet = 2,
        [Description("饰品")]
        Necklace = 3,
        [Description("鞋")]
        Breastplate = 4,
    }

    /// <summary>
    /// 道具类型
    /// </summary>
    public enum ENUM_ITEMTYPE
    {
        [Description("无")]
        NONE = 0,
        [Description("碎片")]
        ItemFrag = 1,
        [Description("经验药")]
        Exp = 2,
        [Description("杂货")]
        Groceries = 3,
        [Description("兽魂")]
        ShouHun = 4,
        [Description("升星道具")]
        QiangHuaCaiLiao = 5,
        [Description("恋爱道具")]
        LoveItem = 6,
        [Description("体力药")]
        TiLiItem = 7,
        [Description("礼包")]
        LiBaoItem = 8,
        [Description("装备碎片")]
        EquipPicec = 9,
        [Description("进阶道具")]
        JinJieItem = 10,
        [Description("神兽经验")]
        GodFrag = 11,
        [Description("战队经验")]
        TeamFrag = 12,
        [Description("培养道具")]
        PeiYang = 13,
        [Description("突破道具")]
        TuPo = 14,
        [Description("精炼道具")]
        Refine = 15,
        [Description("精炼道具")]
        GodSkillSoul = 18,
        [Description("精炼道具")]
        Enchant = 19,
        [Description("符文")]
        FuWen = 100,
        [Description("装备")]
        Equip = 101,
        [Description("展示道具")]
        ShowItem = 1000,
        [Description("货币")]
        HuoBi = 10000,
        /// <summary>
        /// NomalZhaoHuanLing and HighZhaoHuanLing (16, 17) fill the gap before GodSkillSoul (18),
        /// so list order here is not numeric order.
        /// </summary>
        [Description("普通召唤道具")]
        NomalZhaoHuanLing = 16,
        [Description("高级召唤道具")]
        HighZhaoHuanLing = 17,
        [Description("随机礼包")]
        RandomGift = 20,
        [Description("选择礼包")]
        SelectGift = 21,
        [Description("刷新券")]
        RefreshProp = 22,
        [Description("兑换道具")]
        GiftProp = 23,
        [Description("神器")]
        Artifact = 24,
        [Description("神器碎片")]
        ArtifactPiece = 25,
        [Description("神器经验药")]
        ArtifactExp = 26,
        [Description("宝石碎片")]
        GemPiece = 27,
        /// <summary>
        /// The gem item types, as ItemTypeEnum numbers them (ITEM_TYPE_GEM, ITEM_TYPE_GemEnhance).
        /// </summary>
        [Description("宝石")]
        GemStone = 301,
        [Description("强化石")]
        GemEnhance = 304,
        /// <summary>
        /// The names the bag's detail panel (UIBagDetails) routes by. Where a name's screen shows
        /// it is a type above it points there (a choice gift opens GiftChoose, a random one
        /// GiftRandom, a hero fragment the hero's gain panel). The others' codes stand in no file:
        /// they take the next free numbers, which the item table's ItemType must use.
        /// </summary>
        GiftBag = SelectGift,
        /// <summary>
        /// Like GiftBag, GiftBagRecycle and PassROLE share a number with an earlier member (20 and
        /// 1). Mapping such a number back to a name may give either name, and the aliases carry no
        /// Description.
        /// </summary>
        GiftBagRecycle = RandomGift,
        PassROLE = ItemFrag,
        /// <summary>
        /// From ShipPiece = 28 the members count up unset: Stone 29, GemBreak 30, and so on to
        /// FBStone 45. Inserting a member in this run renumbers every later one, so new kinds
        /// belong at the end.
        /// </summary>
        ShipPiece = 28,
        Stone,
        GemBreak,
        EnergyItem,
        ToyItem,
        ToyStone,
        Ticket,
        GemUpitem,
        EquipStone,
        ChestCard,
        MatchWinNumItem,
        MatchShopItem,
        VIPScoreItem,
        VIPLevelItem,
        ShipJob,
        DetailItem,
        EnergyItem2,
        FBStone,
    }
}
