/*
 * NetMsg carrying the counter and cooldown fields of Seaway, with the same names and types. It
 * omits Coin, Shop, GuardInfo, TotalRobBoatTimes, SeaReward and the BitSet.
 */
namespace Net.Data
{
	public class SeawayCDTimes : NetMsg
	{
		public SeawayCDTimes ()
		{
		}

        public long CaptureIslandTime{get;set;}

        public int SailTimes{get;set;}

        public int RollBoatTimes{ get;set;}

        public int ResetRobCDTimes{get;set;}

        public int ResetAttackIslandCDTimes{get;set;}

        public long RobIslandCD{get;set;}

        public long RobBoatCD{get;set;}

        public int RobBoatTimes{get;set;}

        public int RobBoatBuyTimes{get;set;}

        public int RobIslandTimes{get;set;}
	}
}
