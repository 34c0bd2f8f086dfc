/// <summary>
/// Boat.State of a seaway boat; 1 is a boat under sail (SeawayData lists such boats).
/// </summary>
public enum BoatState
{
    FREE = 0,
    GOING = 1,
    BACK = 2,
    YUYUE = 3,
}
