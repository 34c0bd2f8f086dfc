/*
 * Adds no members to Table<Login7DayData>; TableManager.Init registers that row type as
 * "EventSevenSign".
 */
using UnityEngine;
using UnityEngine.UI;

public class Login7DayTable : Table<Login7DayData>
{
}
