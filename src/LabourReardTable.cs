/*
 * Adds no members to Table<LabourReardData>; TableManager.Init registers that row type as
 * "LabourReward".
 */
using UnityEngine;
using UnityEngine.UI;

public class LabourReardTable : Table<LabourReardData>
{
}
