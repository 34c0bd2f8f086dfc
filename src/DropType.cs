/// <summary>
/// DropItemData.Type of one drop entry. The DropItem table's items are type 1; a card is type 2,
/// as reward type 2 is a card where UIDial shows rewards.
/// </summary>
public enum DropType
{
    CARD = 2,
}
