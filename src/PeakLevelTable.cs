/*
 * Specializes the generic Table for PeakLevelData rows; the constructor adds nothing.
 */
using UnityEngine;
public class PeakLevelTable : Table<PeakLevelData>
{
    public PeakLevelTable()
    {
    }
}
