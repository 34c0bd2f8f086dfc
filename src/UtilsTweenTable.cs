/*
 * Specializes the generic Table for UtilsTweenData rows; the constructor adds nothing.
 */
using UnityEngine;

public class UtilsTweenTable : Table<UtilsTweenData>
{
    public UtilsTweenTable()
    { }
}
