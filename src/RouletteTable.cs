/*
 * Adds no members; it only names Table<RouletteData> as its own type.
 */
using UnityEngine;

public class RouletteTable : Table<RouletteData>
{
}
