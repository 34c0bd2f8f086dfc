/*
 * Adds no members to Table<StarPrizeData>; TableManager.Init registers that row type as
 * "StarPrize".
 */
using UnityEngine;
using UnityEngine.UI;

public class StarPrizeTable : Table<StarPrizeData>
{
}
