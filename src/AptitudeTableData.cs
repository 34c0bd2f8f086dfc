/*
 * Holds one serializable row of integer requirement fields and seven int arrays; the empty
 * constructor sets nothing, so the ints start at zero and the arrays at null.
 */
using System;

[Serializable]
public class AptitudeTableData  //宝物资质升级表
{
    public AptitudeTableData() { }

    public int Id { get; set; }
    public int PreId { get; set; }
    public int NextId { get; set; }
    public int CardId { get; set; }
    public int Talent { get; set; }
    public int Step { get; set; }
    public int Type { get; set; }
    public int NeedCardLevel { get; set; }
    public int NeedCardStar { get; set; }
    /// <summary>
    /// The class does not tie these arrays' lengths together, so any pairing by index depends on
    /// the data.
    /// </summary>
    public int[] NeedCoins { get; set; }
    public int[] NeedOres { get; set; }
    public int[] NeedItemIds { get; set; }
    public int[] NeedItemCounts { get; set; }
    public int[] EffectIndex { get; set; }
    public int[] EffectValue { get; set; }
}
