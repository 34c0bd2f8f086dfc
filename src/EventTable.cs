/*
 * Adds no members to Table<EventData>; TableManager.Init registers that row type as "Event".
 */
using UnityEngine;
using UnityEngine.UI;

public class EventTable : Table<EventData>
{
}
