/*
 * Holds a serializable row pairing an Attr array with an AttrValue array; the class keeps no
 * length match between them.
 */
using System;

[Serializable]
public class ArtifacetStrengthenTableData    //宝物强化成长表
{
    public ArtifacetStrengthenTableData() { }

    public int Id { get; set; }
    public int Type { get; set; }
    public int Level { get; set; }
    public int[] Attr { get; set; }
    public int[] AttrValue { get; set; }
}
