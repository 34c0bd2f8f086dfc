/*
 * Specializes the generic Table for MineCaveLevelData rows; the constructor adds nothing.
 */
using UnityEngine;


public class MineCaveLevelTable : Table<MineCaveLevelData>
{
    public MineCaveLevelTable()
    { }
}
