/// <summary>
/// 新手引导 type
/// </summary>
public enum GuideType
{
    /// <summary>
    /// These values are positional. Inserting a step shifts every later value, including the Max
    /// bound, and breaks any stored step.
    /// </summary>
    ShowCard,//查看第一个卡片
    MainCallCard,//点击召唤卡片等 点击招募界面
    CallCardCoin,//点击 金币 召唤
    CallCardDiamond,//点击 钻石 召唤
    MainInstance,//点击 副本
    InstanceIntoPass,//点击进入关卡
    InstanceDesc,//等待说话
    GridSelectCard1,//选择卡牌
    GridSelectCard2,//选择卡牌
    GridStartBattle,//开始战斗
    GridRealStartBattle,//开始战斗
    WinBack,//胜利
    InstanceBack1,//退出副本


    /// <summary>
    /// A second pass begins here, still numbered by position.
    /// </summary>
    InstanceDesc2,
    GridStartBattle2,//开始战斗
    GridGuide2,

    GridGuide21_25,
    GridGuide21_26,
    GridGuide21_30,
    GridGuide5,
    GridGuide6,


    WinBack1,//退出胜利界面
    GuideStep34,
    GuideStep35,
    GuideStep36,
    GuideStep37,
    GuideStep38,
    GuideStep39,
    InstanceDesc3,
    GridStartBattle3,
    GridRealStartBattle3,
    WinBack2,
    InstanceBack2,

    /// <summary>
    /// The later steps follow. Names with numbers do not match their enum values.
    /// </summary>
    HeroList1,
    GuideStep46,
    GuideStep47,
    GuideStep48,
    GuideStep49,
    GuideStep50,
    GuideStep51,
    GuideStep52,
    GuideStep53,
    GuideStep57,

    GuideStepInstance4,
    GuideStepInstance4Desc,
    GridStartBattle4Next,
    GridStartBattle4Star,
    InstanceBack4,

    QuickMenuHeroList3,

    HeroLevel2,
    CardQualityupBackListHero,
    CardQualityupBackInstance,

    GridGuide64,
    InstanceDesc4,
    GridSelectCard3,
    GridStartBattle5,
    GridRealStartBattle5,
    Instance5Back,
    GuideStep81,
    GuideStep82,
    GuideStep83,
    GuideStep84,
    GuideStep85,
    GuideStep86,
    Instance6_74,
    Instance6_75,
    Instance6_76,
    Instance6_76_77,
    Instance6_76_78,
    WinBack16,
    InstanceBack5,
    QuickMenuHeroList4,
    Talk3,

    GuideStep104,
    Talk4,

    InstanceBack6,

    GridInstanceSelectGodTab,
    GridInstanceSelectGod,
    GridInstanceBattleStart,
    InstanceElite,
    WinBackThird,

    /// <summary>
    /// Max is a count or upper bound and must stay last.
    /// </summary>
    Max,
}

public enum GuideType2
{
    /// <summary>
    /// None is 0. The battle steps follow in order.
    /// </summary>
    None,
    BattleFirst1,
    BattleFirst2
}

/// <summary>
/// 新手引导配置数据 
/// </summary>
public enum GuideTypeData
{
    /// <summary>
    /// 显示卡牌
    /// </summary>
    V1 = 1,
    /// <summary>
    /// 点击招募界面标签按钮
    /// </summary>
    V2 = 2,
    /// <summary>
    /// 点击银币召唤按钮
    /// </summary>
    V3 = 3,
    /// <summary>
    /// 点击砖石召唤3次按钮
    /// </summary>
    V4 = 4,
    /// <summary>
    /// 点击副本
    /// </summary>
    V5 = 5,
    /// <summary>
    /// 点击简单关卡1
    /// </summary>
    V6 = 6,
    /// <summary>
    /// 等待对话
    /// </summary>
    V7 = 7,

    /// <summary>
    /// 选择英雄卡牌1
    /// </summary>
    V8 = 8,
    /// <summary>
    /// 选择英雄卡牌2
    /// </summary>
    V9 = 9,
    /// <summary>
    /// 开始战斗
    /// </summary>
    V10 = 10,

    /// <summary>
    /// 开始战斗2
    /// </summary>
    V11 = 11,

    /// <summary>
    /// 战境结束
    /// </summary>
    V12 = 12,


    /// <summary>
    /// 退出副本
    /// </summary>
    V13 = 13,

    /// <summary>
    /// 等待对话
    /// </summary>
    V14 = 14,
    /// <summary>
    /// 开始战斗2
    /// </summary>
    V15 = 15,


    /// <summary>
    /// 点击背包按钮
    /// </summary>
    V16 = 16,
    /// <summary>
    /// 使用背包道具 狮鹫
    /// </summary>
    V17 = 17,
    /// <summary>
    /// 使用背包道具 霜纹盾
    /// </summary>
    V18 = 18,
    /// <summary>
    /// 使用背包道具 黑龙披风
    /// </summary>
    V19 = 19,


    //////////////////////////////////////////////////////新手教程继续


    V20 = 20,
    V21 = 21,
    V22 = 22,
    V23 = 23,
    V24 = 24,
    V25 = 25,
    V26 = 26,
    V27 = 27,
    V28 = 28,
    V29 = 29,

    V30 = 30,
    V31 = 31,
    V32 = 32,
    V33 = 33,
    V34 = 34,
    V35 = 35,
    V36 = 36,
    V37 = 37,
    V38 = 38,
    V39 = 39,

    V40=40,
    V41=41,
    V42=42,
    V43=43,
    V44=44,
    V45=45,
    V46=46,
    V47=47,
    V48=48,
    V49=49,

    V50=50,
    V51=51,
    V52=52,
    V53=53,
    V54=54,
    V55=55,
    V56=56,
    V57=57,
    V58=58,
    V59=59,

    V60=60,
    V61=61,
    V62=62,
    V63=63,
    V64=64,
    V65=65,
    V66=66,
    V67=67,
    V68=68,
    V69=69,

    V70=70,
    V71=71,
    V72=72,
    V73=73,
    V74=74,
    V75=75,
    V76=76,
    V77=77,
    V78=78,
    V79=79,

    V80=80,
    V81=81,
    V82=82,
    V83=83,
    V84=84,
    V85=85,
    V86=86,
    V87=87,
    V88=88,
    V89=89,
    V90=90,
    V91=91,
    V92=92,
    V93 = 93,
}
