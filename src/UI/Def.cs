/*
 * Shared UI enums, one click delegate and error codes. Members with initializers keep fixed
 * numbers whatever their order. Enums without initializers, such as GodTag, NoticeType,
 * LabourSkillItemStatus and GrowthItemStatus, are numbered by position from 0, so inserting or
 * moving a member renumbers the ones after it.
 */
namespace UI
{
    public enum EffectType
    {
        Def = 0,			//子弹
        LevelUpCard = 1,
        LoveReward = 2, //女尊情缘获得奖励飘字
        CrusadeGridDeadTips = 3 //圣域战格子死亡文字
    }


    public enum EffectExecuteType
    {
        Def = 0,
        CallCard = 1,
        Particle = 2,
    }

    public enum ExpType
    {
        /// <summary>
        /// Values start at 1, so default(ExpType) is 0, which names no member.
        /// </summary>
        ExpLiliang = 1, //力量体质，一般的加减属性的丹药
        ExpJianRen = 2,  //坚韧体质
        ExpXunJie = 3,    //迅捷体质
        ExpJiMin = 4,   //机敏体质
        ExpShenFa = 5,  //身法体质
        ExpZhuanZhu = 6,//专注体质
    }

    public enum EPlayVideoType
    {
        None = 0,
        /// <summary>
        /// Values jump from None at 0 to 1001, 1002 and 1003, so these are not positions.
        /// </summary>
        Main = 1001,		//正常播放视频，一开始播放一生播放一次
        Task = 1002,		//本关卡第一次打，关卡播放完播，不是第一打不播放
        BattleWin = 1003,	//关卡，战斗胜利后播放，需要播放完视频玩家才可以获得关卡奖励
    }

    public enum GodTag
    {
        UpLevel,
        UpStar,
        UpSkill
    }

    /// <summary>
    /// Handlers receive the clicked GameObject, an integer id and two flags, isDead and isBattle.
    /// </summary>
    public delegate void ClickDelegate(UnityEngine.GameObject go, int id, bool isDead, bool isBattle);

    public enum ErrorID
    {
        Def = 0,
        E_AUTH_TRY = 1, //请重复登陆帐号
        E_AUTH_FAILED = 2, //重新登录账号
        E_WRONG_PARAM = 3,
        E_TO_LOGIN = 4, // 重新登录账号
        E_TO_COINHAND = 5,//战斗时银币不足（如果当前已经是战斗场景Loading场景问题）
        E_BAG_FULL = 6,    // 战斗时还在战斗时背包已满
    }

    ///<summary>
    /// 月卡类型：
    ///1）高级月卡：480太阳，每日返还240太阳；3亿月亮，每日7%的
    ///2）至尊月卡：960太阳，每日返还480太阳；6亿月亮，每日15%的
    ///3）终身月卡：960太阳，每日返还480太阳；6亿月亮，每日15%的
    /// </summary>
    public enum EMonthType
    {
        /// <summary>
        /// Values run from 1 to 3, so default(EMonthType) is 0, which names no member.
        /// </summary>
        NormalMonth = 1, //普通月卡,
        HighMonth = 2, //高级月卡,
        FinalMonth = 3,//至尊月卡
    }

    internal enum InfoIconParentType
    {
        Occupied,//被占领状态
        UnOccupied,//未被占领状态
    }

    public enum AddItemType
    {
        /// <summary>
        /// AddItemType puts Addition at 0 and Output at 1, while MineRuleItemType has Output at 0
        /// and Addition at 1. A cast between the two swaps their meanings.
        /// </summary>
        Addition = 0,
        Output = 1,
    }

    internal enum MineInfoTabType
    {
        Reward = 0,
        Event = 1,
    }

    public enum MineRewardTabType
    {
        Reward = 0,
        SelfLog = 1,
        MineLog = 2,
    }

    /// <summary>
    /// 玉矿=玉石矿坑+玉矿洞
    /// 玉石矿坑
    /// </summary>
    public enum MineType
    {
        /// <summary>
        /// Values start at 1, so a zero MineType names no member.
        /// </summary>
        NormalMine = 1, //普通矿坑
        HighMine = 2, //高级矿坑
    }

    public enum GemCoinType
    {
        /// <summary>
        /// Values start at 15 and 16 rather than 0, so they cannot be used as positions.
        /// </summary>
        GemCoin = 15,
        GemToken = 16,
    }

    public enum MinePanelType
    {
        Main = 0,
        MainAfter = 1,
    }

    /// <summary>
    /// 次数类型
    /// </summary>
    public enum MineTimesType
    {
        Attack = 0,//攻矿
        Rob = 1,//抢矿
        Extend = 2,//矿洞延长时间
    }

    public enum NoticeType
    {
        IslandLose = 0,
        /// <summary>
        /// IslandLevel takes 1 and BoatArr takes 2, following IslandLose's explicit 0.
        /// </summary>
        IslandLevel,
        BoatArr
    }
    public enum LabourSkillItemStatus
    {
        currentSkill,//当前技能
        Activated, //已激活技能
        NotActivated,//未激活技能
    }

    internal enum MineRuleItemType
    {
        Output,
        Addition,
    }

    internal enum GrowthItemStatus
    {
        /// <summary>
        /// Numbered by position: Receiveed is 0, CanReceive 1, CannotReceive 2 and HasNotBuy 3.
        /// </summary>
        Receiveed,//已领取
        CanReceive,//可以领取
        CannotReceive,//不可领取
        HasNotBuy,//未购买基金
    }
}
