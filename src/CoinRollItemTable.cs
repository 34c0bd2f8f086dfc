/*
 * Adds no members to Table<CoinRollItemData>; TableManager.Init registers that row type as
 * "CoinRollItem".
 */
using UnityEngine;

public class CoinRollItemTable : Table<CoinRollItemData>
{
}
