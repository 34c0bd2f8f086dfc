/// <summary>
/// Level-type bundle resource; all behaviour comes from AssemblyResource.
/// </summary>
public class LevelResource : AssemblyResource
{
    public LevelResource()
    {
    }
}
