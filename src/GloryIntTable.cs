/*
 * Adds no members to Table<GloryIntData>; TableManager.Init registers that row type as "GloryInt".
 */
using UnityEngine;
using UnityEngine.UI;

public class GloryIntTable : Table<GloryIntData>
{
}
