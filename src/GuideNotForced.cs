/// <summary>
/// Names the optional guide steps by number. None is 0 and the values run without gaps up to 35.
/// Each step is known by its value, not its name, so Guide15 to Guide17 sit at 26 to 28.
/// </summary>
public enum GuideNotForced
{
    None=0,

    Guide1 = 1,
    Guide2 = 2,
    Guide3 = 3,
    Guide4 = 4,
    Guide5 = 5,
    Guide6 = 6,
    Guide7 = 7,
    Guide8 = 8,
    Guide9 = 9,
    Guide10 = 10,
    Guide11 = 11,
    Guide12 = 12,
    Guide13 = 13,
    Guide14 = 14,
    FistCallAnimal = 15,
    FistCallAnimal2 = 16,
    FistCallAnimal3 = 17,
    BattleAccelerate = 18,
    BattleAccelerate1 = 19,
    BattleAccelerate2 = 20,
    BattleAccelerate3 = 21,
    BattleAccelerate4 = 22,
    BattleAccelerate5 = 23,
    BattleAccelerate6 = 24,
    BattleFail = 25,
    Guide15 = 26,
    Guide16 = 27,
    Guide17 = 28,

    GuideUpSkill = 29,
    GuidePeiYang=30,
    GuideEnchant = 31,

    GodUpSkill = 32,
    GodUpStar = 33,

    AidHeroOne = 34,
    AidHeroTwo = 35,

}
