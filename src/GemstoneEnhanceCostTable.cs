/*
 * Specializes the generic Table for GemEnhanceCostData rows; the constructor adds nothing.
 */
using UnityEngine;


public class GemstoneEnhanceCostTable : Table<GemEnhanceCostData>
{
    public GemstoneEnhanceCostTable()
    { }
}
