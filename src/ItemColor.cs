/// <summary>
/// An item's quality read as its colour.
/// </summary>
public enum ItemColor
{
}
