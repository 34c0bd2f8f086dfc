/// <summary>
/// AssetBundle created for ResourceLoadType.Table and read by TableResourceCtrl.
/// </summary>
public class TableResource : AssemblyResource
{
    public TableResource()
    {
    }
}
