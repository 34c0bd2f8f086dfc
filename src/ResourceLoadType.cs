/// <summary>
/// Seven load categories are numbered 0 to 7, and Max equals their count, 8.
/// </summary>
public enum ResourceLoadType
{
	Table = 0,
	Text = 1,
	Audio = 2,
	Actor = 3,
	Level = 4,
	Simple = 5,
	Images = 6,
	Effects = 7,
	Max = 8,
}
