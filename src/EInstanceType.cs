/// <summary>
/// Multipliers for composing ids. For example, chapter 3 × 100 = 300 and instance 2 × 10000 =
/// 20000.
/// </summary>
public enum EInstanceCalcType
{
    ChapterType = 100,
    InstanceType = 10000,
}


// 副本类型
public enum EInstanceType
{
    /// <summary>
    /// The tens digit groups the type: 1x normal dungeons, 2x trials, 3x maps, 4x play modes.
    /// </summary>
    None = 0,				// 忽略
    CommonNormal = 11,				    // 副本 - 幻灵域 - 普通
    CommonElite = 12,					// 副本 - 天人域 - 精英
    CommonHeroic = 13,					// 副本 - 史诗战 - 史诗
    CommonHorrible = 14,				// 副本 - 独孤求败
    TrialGold = 21,						// 试炼 - 炼金术
    TrialExp = 22,						// 试炼 - 修炼
    TrialBrain = 23,					// 试炼 - 脑力
    TrialStrength = 24,					// 试炼 - 武力
    MapArena = 31,						// 地图 - 角斗场
    MapKOF = 32,						// 地图 - 竞技场
    PlayTower = 41,						// 玩法 - 千层塔
    PlayLabourIns = 42,						// 玩法 - 纷繁世界
    PlayExped = 45,						// 玩法 - 弑龙远征
    PlayFortification = 46,						// 玩法 - 边境要塞
    MineCave = 47,						// 玩法 - 矿洞探寻
    MapStorm = 48,                         //风暴挑战
    MapFake = 51,                         //严冬挑战
}
