using System;

/// <summary>
///     基础表
/// </summary>
[Serializable]
public class MetaConfigTableData
{
    /// <summary>
    ///     id
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    ///     类型
    /// </summary>
    public int Type { get; set; }

    /// <summary>
    ///     值
    /// </summary>
    public string Value { get; set; }

    /// <summary>
    ///     描述
    /// </summary>
    public string Desc { get; set; }
}
