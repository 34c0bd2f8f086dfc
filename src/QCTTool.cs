/// <summary>
/// The codes of the thousand-layer tower's buff rows (QCTBuffData): Property is a role property in
/// BattleInterface.RoleProperty's numbering (6 the crit rate, shown as a percent; 10 the starting
/// energy), Target 1 a buff on one hero the player picks.
/// </summary>
public static class QCTTool
{
    public enum BuffAdd
    {
        Multiple = 6,
        Anger = 10,
    }

    public enum BuffTarget
    {
        OneRole = 1,
    }
}
