using Net.Data;

/// <summary>
/// 任务跳转类型
/// </summary>
public enum QuestGoType
{
    /// <summary>
    /// The explicit values must match the quest table's jump ids.
    /// </summary>
    NormalInstance = 1,
    EliteInstance = 2, 
    EpicInstance = 3, 
    TrianInstance = 4, 
    Arena = 5, 
    Skill = 6, 
    HandOfMidas = 7, 
    VigourBuy = 8, 
    ShopMall = 9, 
    CallCard = 10,
    HeroUpLevel = 11, 
    HeroUpStar = 12,
    HeroCulture = 13,
    EquipBreak = 14,
    EquipStrengthen = 15,
    JewBreak =16,
    JewStrengthen = 17,
    Tower = 18, 
    RefreshHeroShop = 19,
    Fortress =20,
    BattleField =21,
    Seaway = 22,
    Kof = 23,
    Glyph = 24,
    GemBreak=25,
    GemStrength = 26,
    MineMain = 27,
    Recharge = 28,
    EquipEnchant = 29,
    ArenaWorship = 30,
    Storm = 31,

}

/// <summary>
/// 任务类型
/// </summary>
public enum QuestType
{
    /// <summary>
    /// These values match server quest kinds. 26, 52 and 53 are not used here.
    /// </summary>
    ReceiveVigour = 1,//领取体力
	HeroNum = 2,//获得指定数量x未等级英雄（不必等级够321）
	GivenLevelHero = 3,//达到x等级的卡牌数量321
	GivenQualityHero = 4,//达到x品质的卡牌数量321
    GivenStarLevelHero = 5,//达到x星级的卡牌数量321
    ClearanceGivenIns = 6,// 完成x章节普通321
    ClearanceInsCount = 7,//完成x次普通副本321
    NormalInsStar = 8,// 普通副本达到x星321
    ClearanceGivenEliteIns = 9,// 精英副本达到x星321
    ClearanceEliteInsCount = 10,//  完成x次精英副本321
    EliteInsStar = 11,// 精英副本 达到 x 星321
    ClearanceEpicCount = 12,//完成x次挑战副本（史诗副本）
    TeamLevel = 13,// 团队达到 x级321
    ArenaCount = 14,//角斗场挑战x次321
    ArenaPos = 15,//角斗场达到x名321
    ArenaWorshipCount = 16, //角斗场膜拜321
    TowerCount = 17,//爬塔x次321
    TowerWinCount = 18,//爬塔通关x小层123
    TowerStar = 19,//爬塔 获得X塔星123
    KofCount = 20,//竞技场挑战x次321
    KofDan = 21,//竞技场达到x段位321
    VipLevel = 22,//达到x级vip321
    UsedDiamond = 23,//使用x钻石321
    NormalCall = 24,//普通招募页面里抽卡x次暂
    SeniorCall = 25,//高级招募页面里抽卡x次
    DiamondBuyCoinCount = 27,//使用钻石购买银币x次123
    BuyVigour = 28,//使用钻石购买体力x次123
    UpSkillCount = 29,//指定卡牌技能升级x次
    HeroCultrueCount = 30,//英雄培养x次123
    HeroUseExpPotionCount = 31,//使用经验药水升级英雄x次
    StrengthenEquipCount = 32,//任意装备强化 x次
    BreachEquipCount = 33,//任意装备突破 x次
    StrengthenLevelEquipCount = 34,//任意等级装备强化x次
    StrengthenJewCount = 35,//任意宝石强化x次
    BreachJewCount = 36,//任意宝石突破x次
    StrengthenNecklaceLevelCount = 37,//任意等级项链类​​装备强化x次
    StrengthenRingLevelCount = 38,//任意等级戒指类装备强化x次
    BreachNecklaceLevelCount = 39,//任意等级项链类​​装备突破x次
    BreachRingLevelCount = 40,//任意等级戒指类装备突破x次
    RefreshHeroShopCount = 41,//刷新卡牌商店x次
    ShareMonsterCount = 42,//参与任意世界BOSS 挑战x次
    OpenFortressBoxCount = 43,//开启要塞宝箱 x 次
    FortressMaxDamage = 44,//在要塞内单次战斗中总累计 x 点伤害
    RuinsCount = 45,//参与 x 次遗迹之门挑战
    UpLevelGlyphCount = 46,//强化任意兵符 x 次 123
    TeamMaxFp = 47,//任意卡组战斗力达到 x，每次只统计1次
	RefineInsCount = 48,//副本中完成净化x次
    SeawayCount = 49,//闯海x次
    QuestCardFosterLv = 50,//培养指定卡牌至等级x
    QuestFosterLvCardCnt = 51,//将任意卡牌培养至等级x，nCount为任务数据
    QuestEnhanceLvGemCnt = 54,//强化 x，nCount为任务数据
    QuestBreakLvGemCnt = 55,//突破 x，nCount为任务数据
}


/// <summary>
/// 体力
/// </summary>
public enum RabbitState
{
    /// <summary>
    /// Positional values: IDLE is 0 and RUN is 1.
    /// </summary>
    IDLE,
    RUN
}
