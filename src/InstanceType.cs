/// <summary>
/// Values of GameData.mCurrentInstanceType: 0 the common instances, 1 the elite ones.
/// </summary>
public enum InstanceType
{
    INSTANCE_JINGYING = 1,
}
