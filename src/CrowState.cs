/// <summary>
/// 狗浪动画播放信息
/// </summary>

public enum CrowState
{
    /// <summary>
    /// Playback phases for the animation, in order starting at 0.
    /// </summary>
    IDLE,
    START,
    RUN,
    END
}
