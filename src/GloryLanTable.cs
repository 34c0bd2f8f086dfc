/*
 * Adds no members to Table<GloryLanData>; TableManager.Init registers that row type as "GloryLan".
 */
using UnityEngine;
using UnityEngine.UI;

public class GloryLanTable : Table<GloryLanData>
{
}
