using System;

//系统刷新时间表
[Serializable]
public class SystemRefreshTime
{
    public SystemRefreshTime() { }
    /// <summary>
    /// 序号
    /// </summary>
    public int Id { get; set; }
    /// <summary>
    /// 系统名称
    /// </summary>
    public string SystemName { get; set; }
    /// <summary>
    /// 刷新时间段
    /// </summary>
    public string[] Time { get; set; }

}
