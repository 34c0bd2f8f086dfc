/*
 * Holds one serializable row of stat integers and a description string; the empty constructor
 * leaves every int at zero and Desc null until a loader sets them.
 */
using System;

[Serializable]
public class AnimationUpStarData   //珠子升星表
{
    public AnimationUpStarData() { }

    public int Id { get; set; }
    public int AnimalId { get; set; }
    public int Star { get; set; }
    public int NeedExp { get; set; }
    public int Hp { get; set; }
    public int Ap { get; set; }
    public int Dpp { get; set; }
    public int Dmp { get; set; }
    public int Tp { get; set; }
    public int Dtp { get; set; }
    public string Desc { get; set; }
}
