/// <summary>
/// The "force" sent with seaway/attackislandstart; INVALIDTYPE: no result forced.
/// </summary>
public enum RobResultType
{
    INVALIDTYPE = 0,
}
