/*
 * Holds a serializable shop row of five ints, each zero until a loader assigns it, since the
 * constructor does nothing.
 */
using System;

[Serializable]
public class ArtifactShopData //珠子宝物商店售卖表
{
    public ArtifactShopData() { }

    public int Id { get; set; }
    public int ItemId { get; set; }
    public int Currency { get; set; }
    public int NeedItemId { get; set; }
    public int NeedItemNum { get; set; }
}
