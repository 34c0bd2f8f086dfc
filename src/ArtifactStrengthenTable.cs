/*
 * Specializes the generic Table for ArtifacetStrengthenTableData rows; the constructor adds
 * nothing.
 */
using UnityEngine;

public class ArtifactStrengthenTable : Table<ArtifacetStrengthenTableData>

{
    public ArtifactStrengthenTable()
    {
    }
}
