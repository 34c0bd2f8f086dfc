/*
 * Holds a serializable row with only an id and an Exp amount.
 */
using System;

[Serializable]
public class PeakLevelData //巅峰等级表
{
    public PeakLevelData() { }

    public int Id { get; set; }
    public int Exp { get; set; }
}
