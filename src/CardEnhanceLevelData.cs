/*
 * Holds a serializable row of three ints and, unlike the other row types here, no Id property.
 */
using System;

[Serializable]
public class CardEnhanceLevelData  //珠子强化等级表
{
    public CardEnhanceLevelData() { }

    public int Level { get; set; }
    public int NeedLevel { get; set; }
    public int Coin { get; set; }
}
