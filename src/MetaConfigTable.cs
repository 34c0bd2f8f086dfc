/*
 * Specializes the generic Table for MetaConfigTableData rows; the constructor adds nothing.
 */
using UnityEngine;

public class MetaConfigTable :  Table<MetaConfigTableData>
{
    public MetaConfigTable()
    {
    }
}
