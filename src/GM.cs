/// <summary>
/// Target of the chat's GM commands: UIChat runs "# Name args..." by calling the public method
/// Name of GM.me with the split words. A name that no method has does nothing.
/// </summary>
public class GM : Singleton<GM>
{
}
