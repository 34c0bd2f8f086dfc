/*
 * Specializes the generic Table for GemStoneSuit rows; the constructor adds nothing.
 */
using UnityEngine;


public class GemStoneSuitTable : Table<GemStoneSuit>
{
    public GemStoneSuitTable()
    { }
}
