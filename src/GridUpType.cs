/// <summary>
/// 上阵类型
/// </summary>
public enum GridUpType
{
    /// <summary>
    /// 2 and 5-9 are unused. None means the slot is left unchanged.
    /// </summary>
    MainForce = 1,//主力
    AidOne = 3,//辅助
    AidTwo = 4,//辅助二
    None = 10//不变
}
