/// <summary>
/// Kinds of tip the role-naming screen passes (as an int) to GameData.ShowTips, whose second
/// argument is the seconds before another tip may show; an error keeps its default of 2.
/// </summary>
public enum ToolTipType
{
    TIP_ERROR = 2,
}
