/*
 * Holds a serializable row of a NeedPoint value, glory coin and coin amounts, one item with its
 * count, and a description.
 */
using System;

[Serializable]
public class GloryPointData  //荣耀点表
{
    public GloryPointData() { }

    public int Id { get; set; }
    public int NeedPoint { get; set; }
    public int GloryCoin { get; set; }
    public int Coin { get; set; }
    public int Item { get; set; }
    public int ItemCount { get; set; }
    public string Desc { get; set; }
}
