/// <summary>
/// 背景形状
/// </summary>
public enum BackType
{
    /// <summary>
    /// The values are used by position, starting at 0.
    /// </summary>
    select1,//选择形状1
    select2//选择 矩形
}
