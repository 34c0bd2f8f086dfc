/*
 * Holds a serializable row of a system name, a money type, a NeedMoney array and a SystemCount.
 */
using System;

[Serializable]
public class SystemRefreshCostData //系统刷新表
{

    public SystemRefreshCostData() { }

    public int Id { get; set; }
    public string SystemName { get; set; }
    public int MoneyType { get; set; }
    public int[] NeedMoney { get; set; }
    public int SystemCount { get; set; }
}
