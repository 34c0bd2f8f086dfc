/// <summary>
/// The state ErrorManager hands UIGreatRoutePanel.OnMyBoatStateChanged(int) when the server says
/// the player has no fleet left at the lost land: the boat stands still again. No file held it;
/// Stop is the free state (0), the one Net.Data.Boat.State has before a trip (1 is under way).
/// </summary>
public static class StateType
{
    public const int Stop = 0;
}
