/*
 * Holds a serializable row with the same properties as CardAdvancedData: a name, a talent and four
 * stat arrays left null until set.
 */
using System;

[Serializable]
public class CardUpstarData //卡片升星表
{
    public CardUpstarData() { }

    public int Id { get; set; }
    public string CardName { get; set; }
    public int Talent { get; set; }
    public int[] HealthValue { get; set; }
    public int[] ApValue { get; set; }
    public int[] DppValue { get; set; }
    public int[] DmpValue { get; set; }
}
