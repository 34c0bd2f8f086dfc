/*
 * Holds a serializable row with a name, a talent value and four stat arrays, each null until
 * assigned because the constructor does nothing.
 */
using System;

[Serializable]
public class CardAdvancedData //卡片进阶表
{
    public CardAdvancedData() { }

    public int Id { get; set; }
    public string CardName { get; set; }
    public int Talent { get; set; }
    public int[] HealthValue { get; set; }
    public int[] ApValue { get; set; }
    public int[] DppValue { get; set; }
    public int[] DmpValue { get; set; }
}
