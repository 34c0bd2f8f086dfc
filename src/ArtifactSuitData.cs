/*
 * Holds a serializable row of a suit type and three int arrays; nothing here keeps the array
 * lengths equal.
 */
using System;

[Serializable]
public class ArtifactSuitData    //宝物套装成长表
{
    public ArtifactSuitData() { }

    public int Id { get; set; }
    public int SuitType { get; set; }
    public int[] NeedValue { get; set; }
    public int[] Type { get; set; }
    public int[] Values { get; set; }
}
