/*
 * Specializes the generic Table for ArtifactSuitData rows; the constructor adds nothing.
 */
using UnityEngine;


public class ArtifactSuitTable : Table<ArtifactSuitData>
{
    public ArtifactSuitTable()
    {
    }
}
