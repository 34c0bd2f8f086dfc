/*
 * Adds no members to Table<RandNickData>; TableManager.Init registers that row type as "RandNick".
 */
using UnityEngine;

public class RandNickTable : Table<RandNickData>
{
}
