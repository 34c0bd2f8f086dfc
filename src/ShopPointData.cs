/*
 * Holds a serializable row of seven ints: a limit type and count, a commodity type and id, a
 * needed level and a VipCoin amount.
 */
using System;

[Serializable]
public class ShopPointData  // 商城表
{
    public ShopPointData(){}

    public int Id { get; set; }
    public int LimitType { get; set; }
    public int CommodityType { get; set; }
    public int CommodityId { get; set; }
    public int LimitCount { get; set; }
    public int NeedLevel { get; set; }
    public int VipCoin { get; set; }
}
