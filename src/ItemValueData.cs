/*
 * Holds a serializable row with a name, an item type and thirteen int amounts from Coin through
 * GemToken; every amount stays zero unless the loader assigns it, because the constructor sets
 * nothing.
 */
using System;

[Serializable]
public class ItemValueData //掉落表
{
    public ItemValueData() { }
    public int Id { get; set; }
    public string Name { get; set; }
    public int ItemType { get; set; }
    public int Coin { get; set; }
    public int Diamond { get; set; }
    public int ExpdScore { get; set; }               //经验副本积分
    public int ArenaCoin { get; set; }
    public int LabourCoin { get; set; }
    public int SeaCoin { get; set; }
    public int SmeltCoin { get; set; }
    public int SoulCoin { get; set; }
    public int EnchantCoin { get; set; }
    public int GloryCoin { get; set; }             //荣耀坊币
    public int RecycleSoul { get; set; }
    public int GemCoin { get; set; }
    public int GemToken { get; set; }
}
