/// <summary>
/// Release region and language codes, numbered 0 to 5.
/// </summary>
public enum EReleaseVersion
{
    CHINA = 0,
    MALAYSIA = 1,
    CHINATAIWAN = 2,
    THAILAND = 3,
    ENGLISH = 4,
    Vietnam=5,
}
