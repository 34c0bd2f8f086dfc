/*
 * Adds no members to Table<TalentUpData>; TableManager.Init registers that row type as "TalentUp".
 */
using UnityEngine;

public class TalentUpTable : Table<TalentUpData>
{
}
