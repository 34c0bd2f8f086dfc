namespace BattleHost
{
    /// <summary>
    /// 阵营索引：Battle.camps 中我方为 0，敌方为 1
    /// </summary>
    internal enum BattleSide
    {
        our = 0,    //我方
        animy = 1,  //敌方
    }
}
