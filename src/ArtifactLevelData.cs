/*
 * Holds a serializable row of level and experience ints, with Quality stored as a string rather
 * than a number.
 */
using System;

[Serializable]
public class ArtifactLevelData  //宝物培养等级表
{
    public ArtifactLevelData() { }

    public int Id { get; set; }
    public int Level { get; set; }
    public string Quality { get; set; }
    public int NeedExp { get; set; }
}
