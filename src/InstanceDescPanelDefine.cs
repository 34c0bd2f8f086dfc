/// <summary>
/// Ids the instance description screen builds on: the trial tower's instance ids start at TaMapID
/// (TaMapID + (tower + 1) * 100 + difficulty * 10 + stage).
/// </summary>
public static class InstanceDescPanelDefine
{
    public const int TaMapID = 60000;
}
