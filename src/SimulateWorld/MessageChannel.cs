namespace SimulateWorld
{
    /// <summary>
    /// The channel a battle message travels on (BattleInfo.channel); the client names no channel
    /// itself, so the field keeps its default.
    /// </summary>
    public enum MessageChannel
    {
    }
}
