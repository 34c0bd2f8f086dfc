/// <summary>
/// How hard an instance is for the player's power; the value indexes the screen's difficulty marks.
/// </summary>
public enum InstanceDifficultyType
{
    Easy,
    Medium,
    Hard,
}
