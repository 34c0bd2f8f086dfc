/*
 * Holds a serializable row with two attribute arrays and three skill-related ints; the arrays
 * remain null until set, and their lengths are not checked against each other.
 */
using System;

[Serializable]
public class ArtifactStarTableData //宝物等级表
{
    public ArtifactStarTableData() { }

    public int Id { get; set; }
    public int ArtifactId { get; set; }
    public int ArtifactStar { get; set; }
    public int[] StarAttr { get; set; }
    public int[] StarAttrValue { get; set; }
    public int Skill1Id { get; set; }
    public int Skill2Id { get; set; }
    public int SkillFP { get; set; }
}
