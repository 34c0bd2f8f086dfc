/// <summary>
/// Describes how a panel switch treats the current panel and scene. NULL is the zero value, so an
/// unset field of this type reads as NULL.
/// </summary>
public enum SwitchPanelType
{
    NULL,
    /// <summary> 切换面板 </summary>
    SwitchOnlyPanel,
    /// <summary> 切换面板，隐藏原面板 </summary>
    SwitchHidePanel,
    /// <summary> 切换场景和面板 </summary>
    SwitchSceneAndPanel,
    /// <summary> 切换面板并清除场景 </summary>
    SwitchPanelAndClearScene
}
