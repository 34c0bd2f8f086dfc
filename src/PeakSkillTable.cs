/*
 * Specializes the generic Table for PeakSkillData rows; the constructor adds nothing.
 */
using UnityEngine;

public class PeakSkillTable : Table<PeakSkillData>
{
    public PeakSkillTable()
    {
    }
}
