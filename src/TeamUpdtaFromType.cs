/// <summary> 队伍更新来源 </summary>
public enum TeamUpdtaFromType
{
    /// <summary>
    /// Null is the zero value and is what an unset field of this type holds.
    /// </summary>
    Null,
    Task
}
