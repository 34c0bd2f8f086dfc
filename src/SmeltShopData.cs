/*
 * Holds four integer columns per row, each settable after the empty constructor.
 */
using System;
//熔炼商店表
[Serializable]
public class SmeltShopData
{
    public SmeltShopData() { }

    public int Id { get; set; }
    public int Type { get; set; }
    public int ItemId { get; set; }
    public int Currency { get; set; }
}
