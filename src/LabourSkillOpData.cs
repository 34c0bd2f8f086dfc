/*
 * Holds a serializable row with title and icon strings, a money type and a needed number, a skill
 * step, coin and exp amounts, and a description.
 */
using System;

[Serializable]
public class LabourSkillOpData //萌斗技能操作表
{
    public LabourSkillOpData() { }

    public int Id { get; set; }
    public string Title { get; set; }
    public string Icon { get; set; }
    public int NeedMoneyType { get; set; }
    public int NeedNumber { get; set; }
    public int SkillStep { get; set; }
    public int LabourCoin { get; set; }
    public int LabourExp { get; set; }
    public string Desc { get; set; }
}
