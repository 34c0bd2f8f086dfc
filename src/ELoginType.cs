/// <summary>
/// Three login choices by number: default, U8SDK, or other.
/// </summary>
public enum ELoginType
{
    UseDefault = 0,
    UseU8SDK = 1,
    UseOther = 2,
}
