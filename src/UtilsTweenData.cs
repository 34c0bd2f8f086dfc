using System;

/// <summary>
/// Config record for one UI tween step; StartValue and EndValue are arrays so one record can drive
/// position, frame or alpha.
/// </summary>
[Serializable]
public class UtilsTweenData
{
    /// <summary>
    ///     id
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    ///     类型 1移动2动画 3 alpha
    /// </summary>
    public int Type { get; set; }

    /// <summary>
    ///     时间
    /// </summary>
    public float StartTime { get; set; }
    /// <summary>
    ///开始
    /// </summary>
    public float[] StartValue { get; set; }
    /// <summary>
    ///结束
    /// </summary>
    public float[] EndValue { get; set; }
    /// <summary>
    ///持续
    /// </summary>
    public float ContinueTime { get; set; }

}
