/*
 * Holds a serializable row of plain ints: a type, a coin, a score, an index and three drop fields,
 * all zero until assigned.
 */
using System;

[Serializable]
public class ExpdData     //萌斗打boss奖励表
{
    public ExpdData() { }

    public int Id { get; set; }
    public int Type { get; set; }
    public int Coin { get; set; }
    public int Score { get; set; }
    public int Index { get; set; }
    public int Drop1 { get; set; }
    public int Drop2 { get; set; }
    public int Drop3 { get; set; }
}
