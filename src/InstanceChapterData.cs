/*
 * Serializable chapter row: id, name and type, Start and End values, a level, a PreId, the integer
 * arrays Drop and DropGroup, and a description.
 */
using System;

[Serializable]
public class InstanceChapterData  {

    public int Id { get; set; }
    public string Name { get; set; }
    public int Type { get; set; }
    public int Start { get; set; }
    public int End { get; set; }
    public int Level { get; set; }
    public int PreId { get; set; }
    public int[] Drop { get; set; }
    public int[] DropGroup { get; set; }

    public string Desc { get; set; }
}
