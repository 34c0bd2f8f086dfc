namespace BattleClient
{
    /// <summary>
    /// The debug strings that log lines of the battle put before their text to name the system they
    /// come from (BattleClientScene).
    /// </summary>
    public class DebugerSystem
    {
        public static readonly DebugerSystem Instance = new DebugerSystem();

        public DebugStrings DebugString = new DebugStrings();

        public class DebugStrings
        {
            public string DBStrBattleSystem = "[BattleSystem] ";
        }
    }
}
