/*
 * Specializes the generic Table for ArtifactStarTableData rows; the constructor adds nothing.
 */
using UnityEngine;

public class ArtifactStarTable : Table<ArtifactStarTableData>

{
    public ArtifactStarTable()
    {
    }
}
