/*
 * Specializes the generic Table for GemStoneBreak rows; the constructor adds nothing.
 */
using UnityEngine;


public class GemStoneBreakTable : Table<GemStoneBreak>
{
    public GemStoneBreakTable()
    { }
}
