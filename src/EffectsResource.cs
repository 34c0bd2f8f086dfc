/// <summary>
/// Effects-type bundle resource; all behaviour comes from AssemblyResource.
/// </summary>
public class EffectsResource : AssemblyResource
{
    public EffectsResource()
    {
    }
}
