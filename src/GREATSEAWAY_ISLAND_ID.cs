/// <summary>
/// Ids of the seaway's islands, counted from 1; MAX is the number of island items UIGreatRoutePanel makes
/// (its islandItems array holds 15, and its updates walk all of them). Diamond islands are the
/// ones SeawayData.islandType lists by index (id - 1): LONG_SHAN is the last of them; the coin
/// islands after XING_HAI are the gold layer islands.
/// </summary>
public enum GREATSEAWAY_ISLAND_ID
{
    GREATSEAWAY_ISLAND_ID_LONG_SHAN = 8,
    GREATSEAWAY_ISLAND_ID_XING_HAI = 9,
    GREATSEAWAY_ISLAND_ID_MAX = 15,
}
