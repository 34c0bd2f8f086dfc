/*
 * Specializes the generic Table for MineEventData rows; the constructor adds nothing.
 */
using UnityEngine;


public class MineEventTable : Table<MineEventData>
{
    public MineEventTable()
    {
    }
}
