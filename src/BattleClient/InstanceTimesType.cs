namespace BattleClient
{
    /// <summary>
    /// Keys under which the player's daily instance times (UserData.GetRelationRefTimes) count a
    /// whole activity: the trial tower's instances from 60000, the god beasts' from 80000.
    /// </summary>
    public static class InstanceTimesType
    {
        public const int INSTANCE_TIMES_TYPE_YONGZHE = 60000;
        public const int INSTANCE_TIMES_TYPE_GOD_ANIMAL = 80000;
    }
}
