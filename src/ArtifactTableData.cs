using System;

/// <summary>
/// One row of the artifact table ("Artifact"): the artifact's name, slot type, quality and the
/// item counts each star step needs (StarNeed[star]), as the artifact data and screens read it.
/// </summary>
[Serializable]
public class ArtifactTableData  //法宝
{
    public ArtifactTableData()
    {
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public int Type { get; set; }
    public int Quality { get; set; }
    public int[] StarNeed { get; set; }
}
