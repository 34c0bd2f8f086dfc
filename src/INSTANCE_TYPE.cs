/// <summary>
/// GameData.mCurrentInstanceType for the activity instances, counted as common instances (0).
/// </summary>
public static class INSTANCE_TYPE
{
    public const int ACTIVITE = 0;
}
