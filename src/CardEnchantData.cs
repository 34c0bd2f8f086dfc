/*
 * Holds a serializable row for a card, an enchant place and a level, with one property value, an
 * Item and ItemNum array pair that is never length-checked, and a coin cost.
 */
using System;

[Serializable]
public class CardEnchantData //珠子附魔表
{
    public CardEnchantData() { }

    public int Id { get; set; }
    public int CardId { get; set; }
    public string CardName { get; set; }
    public int Talent { get; set; }
    public string Prof { get; set; }
    public int EnchantPlace { get; set; }
    public int EnchantLevel { get; set; }
    public int Property { get; set; }
    public int PropertyValue { get; set; }
    public int[] Item { get; set; }
    public int[] ItemNum { get; set; }
    public int Coin { get; set; }
}
