/*
 * Adds no members to Table<FrameTeamData>; TableManager.Init registers that row type as
 * "TitleFrame".
 */
using UnityEngine;
using UnityEngine.UI;

public class FrameTeamTable : Table<FrameTeamData>
{
}
