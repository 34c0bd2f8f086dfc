/// <summary>
/// IslandInfo.Type of a seaway island, as UIGreatRobIslandPanel names it; 0 is the mainland
/// island that SeawayData.ProductDiomand tells apart from the others.
/// </summary>
public enum IslandType
{
    HardIsland = 0,
    LayerIsland = 1,
    LayerGoldIsland = 2,
    LayerDioIsland = 3,
}
