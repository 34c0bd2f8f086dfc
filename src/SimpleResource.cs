/// <summary>
/// AssetBundle created for ResourceLoadType.Simple; adds nothing to its base.
/// </summary>
public class SimpleResource : AssemblyResource
{
    public SimpleResource()
    {
    }
}
