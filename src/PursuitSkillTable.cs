/*
 * Adds no members to Table<PursuitSkillData>; TableManager.Init registers that row type as
 * "PursuitSkill".
 */
using UnityEngine;
using UnityEngine.UI;

public class PursuitSkillTable : Table<PursuitSkillData>
{
}
