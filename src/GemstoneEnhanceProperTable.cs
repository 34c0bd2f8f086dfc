/*
 * Specializes the generic Table for GemEnhanceProperData rows; the constructor adds nothing.
 */
using UnityEngine;

public class GemstoneEnhanceProperTable : Table<GemEnhanceProperData>
{
    public GemstoneEnhanceProperTable()
    { }
}
