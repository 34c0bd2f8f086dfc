/*
 * Adds no members to Table<GloryPointData>; TableManager.Init registers that row type as
 * "GloryPoint".
 */
using UnityEngine;
using UnityEngine.UI;

public class GloryPointDataTable : Table<GloryPointData>
{
}
