/*
 * Adds no members to Table<ActivityData>; TableManager.Init registers that row type as "Activity".
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivityTable : Table<ActivityData>
{
}
