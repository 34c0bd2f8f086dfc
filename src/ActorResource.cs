/// <summary>
/// Actor-type bundle resource; all loading and decryption comes from AssemblyResource.
/// </summary>
public class ActorResource : AssemblyResource
{
    public ActorResource()
    {
    }
}
