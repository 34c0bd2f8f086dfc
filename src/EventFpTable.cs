/*
 * Adds no members to Table<EventFpData>; TableManager.Init registers that row type as "EventFP".
 */
using UnityEngine;
using UnityEngine.UI;

public class EventFpTable : Table<EventFpData>
{
}
