/// <summary>
/// Bits of Guide.ClickFunc (Utils.getGuideCommonValue/setGuideCommonValue) that are set once a
/// feature's button has been clicked; like UiMain's red points they are indexed by the feature's
/// SystemUnlockType.
/// </summary>
public static class GuideOptionType
{
    /// <summary>
    /// The god animal panel's upgrade button (UIGod), shown once GodSrtengthOpen is unlocked.
    /// </summary>
    public const int ClickUpgrade_OtherFunc_on_godAnimalPanel = (int)UI.SystemUnlockType.GodSrtengthOpen;
}
