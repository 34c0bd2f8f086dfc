/*
 * Adds no members; it only names Table<BattleClient.BatterConfigData> as its own type.
 */
using UnityEngine;
using UnityEngine.UI;

public class BatterConfigTable : Table<BattleClient.BatterConfigData>
{
}
