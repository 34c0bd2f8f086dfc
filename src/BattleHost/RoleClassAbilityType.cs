namespace BattleHost
{
    /// <summary>
    /// 职业科技属性（OccData.Property），Settlement.CalOccFactor2 按它加减职业系数。
    /// 克制职业的前四项与 Settlement.CardOccupation 同值。
    /// </summary>
    internal enum RoleClassAbilityType
    {
        SwordsMan = 1,          //克制剑士
        Magician = 2,           //克制术士
        Fightingman = 3,        //克制斗士
        Allmighty = 4,          //克制万能职业
        AttackerRage = 5,       //怒气技能加成
        AttackerNoRage = 6,     //怒气技能减成
        AttackerPhy = 7,        //物理伤害加成
        AttackerMag = 8,        //魔法伤害加成
        DenfenSwordsMan = 9,    //抵抗剑士
        DefenMagician = 10,     //抵抗术士
        DenfenFightingman = 11, //抵抗斗士
    }
}
