/// <summary>
/// Render quality levels, where a lower number means higher quality.
/// </summary>
public enum ERenderEfficient
{
    High = 0,
    Middle = 1,
    Low = 2,
}
