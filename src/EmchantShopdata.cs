/*
 * One enchant shop row pairing an ItemId with a Currency, keyed by Id.
 */
using System;
//附魔商店表
[Serializable]
public class EmchantShopData
{
    public EmchantShopData() { }

    public int Id { get; set; }
    public int ItemId { get; set; }
    public int Currency { get; set; }
}
