/*
 * Holds a serializable row with a type and a level, a skill name, one property and its value, a
 * cost type, a coin cost and a description.
 */
using System;

[Serializable]
public class PeakSkillData  //巅峰技能表
{

    public PeakSkillData() { }

    public int Id { get; set; }
    public int Type { get; set; }
    public int Level { get; set; }
    public string SkillName { get; set; }
    public int Property { get; set; }
    public int Value { get; set; }
    public int CostType { get; set; }
    public int Coin { get; set; }
    public string Desc { get; set; }
}
