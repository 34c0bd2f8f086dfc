/*
 * One boat log entry: BattlePlace, LogType, and the target's level, nick and labour name.
 */
namespace Net.Data
{
	public class BoatLog
	{
		public BoatLog ()
		{
		}

        public byte BattlePlace{ get;set;}
        public byte LogType{ get;set;}

        public int TargetLevel{ get;set;}

        public string TargetNick{ get;set;}

        public string TargetLabour{ get;set;}
	}
}
