/// <summary>
/// Slots of a seaway island's reward arrays (IslandInfo.RobReward, the notice's gains and losses),
/// laid out as a boat's contents are (UIGreatMyShipPanel): honor, coin, seaway coin, diamond.
/// </summary>
public enum IslandReward
{
    Honor = 0,
    Coin = 1,
    Dio = 2,
    Diamond = 3,
}
