/*
 * Specializes the generic Table for ArtifactLevelData rows; the constructor adds nothing.
 */
using UnityEngine;


public class ArtifactLevelTalbe : Table<ArtifactLevelData>
{
    public ArtifactLevelTalbe()
    {

    }
}
