/*
 * Adds no members to Table<AnimationUpStarData>; TableManager.Init registers that row type as
 * "TalentStar".
 */
using UnityEngine;
using UnityEngine.UI;

public class TalentUpStarTable : Table<AnimationUpStarData>
{
}
