/*
 * Specializes the generic Table for ArtifactTableData rows; the constructor adds nothing.
 */
using UnityEngine;


public class ArtifactTable : Table<ArtifactTableData>
{
    public ArtifactTable()
    { }
}
