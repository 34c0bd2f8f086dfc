/*
 * Specializes the generic Table for ArtifactShopData rows; the constructor adds nothing.
 */
using UnityEngine;


public class ArtifactShopTable : Table<ArtifactShopData>
{
    public ArtifactShopTable()
    {

    }
}
