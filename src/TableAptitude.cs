/*
 * Specializes the generic Table for AptitudeTableData rows; the constructor adds nothing.
 */
using UnityEngine;


public class TableAptitude : Table<AptitudeTableData>
{
    public TableAptitude()
    { }
}
