/// <summary>
/// 神龙动画播放信息
/// </summary>
public enum DragonState
{
    /// <summary>
    /// The values are positional, starting at 0.
    /// </summary>
    IDLE,
    RUN
}
