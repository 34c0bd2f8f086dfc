/*
 * Holds a serializable row with a card id, an open level, skill group, quality and type, a name, a
 * SkillIcon stored as an int rather than a string, a Param array, a buff and a description.
 */
using System;

[Serializable]
public class PursuitSkillData //奥义技能表
{
    public PursuitSkillData() { }

    public int Id { get; set; }
    public int CardId { get; set; }
    public int OpenLevel { get; set; }
    public int SkillGroup { get; set; }
    public int SkillQuality { get; set; }
    public string SkillName { get; set; }
    public int SkillIcon { get; set; }
    public int SkillType { get; set; }
    public int[] Param { get; set; }
    public int Buff { get; set; }
    public string Desc { get; set; }
}
