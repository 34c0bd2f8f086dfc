/*
 * Specializes the generic Table for ModelChangeData rows; the constructor adds nothing.
 */
using UnityEngine;



public class TableModelChange : Table<ModelChangeData>
{
    public TableModelChange()
    {
    }
}
