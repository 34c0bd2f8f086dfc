/*
 * One seaway log entry. It holds BattlePlace, an int Content array, a long Time, each side's nick,
 * head and level, and the target's labour. It also holds IsAttacker and IsWin flags and a cached
 * BattleClient.PVPServerBattleData.
 */
namespace Net.Data
{
	public class SeawayLog
	{
		public SeawayLog ()
		{
		}

        public byte BattlePlace{ get;set;}
        public int[] Content{ get;set;}
        public long Time{ get;set;}


        public string SelfNick{ get;set;}
        public int SelfHead{ get;set;}
        public int SelfLevel{ get;set;}

        public string TargetNick{ get;set;}
        public int TargetHead{ get;set;}
        public int TargetLevel{ get;set;}

        public string TargetLabour{ get;set;}

        public bool IsAttacker{ get;set;}

        public BattleClient.PVPServerBattleData PvpCache{get;set;}
        public bool IsWin{ get;set;}
	}
}
