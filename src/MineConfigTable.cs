/*
 * Specializes the generic Table for MineConfigData rows; the constructor adds nothing.
 */
using UnityEngine;


public class MineConfigTable : Table<MineConfigData>
{
    public MineConfigTable()
    {
    }
}
