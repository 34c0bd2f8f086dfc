/// <summary>
/// Images-type bundle resource; all behaviour comes from AssemblyResource.
/// </summary>
public class ImagesResource : AssemblyResource
{
    public ImagesResource()
    {
    }
}
