/*
 * Specializes the generic Table for MineCaveConfigData rows; the constructor adds nothing.
 */
using UnityEngine;
 

public class MineCaveConfigTable : Table<MineCaveConfigData>
{
    public MineCaveConfigTable()
    { }
}
