/*
 * Per-player seaway state record: Coin, counters, long cooldown values, a Shop, a SeawayGuard, a
 * SeaReward string and a BitSet. It has no logic.
 */
using Bit;

namespace Net.Data
{
	public class Seaway
	{
		public Seaway ()
		{
		}
		
        public long Coin{get;set;}

        /// <summary>
        /// SeawayCDTimes repeats these counters and cooldowns, without Coin, Shop, GuardInfo,
        /// TotalRobBoatTimes, SeaReward or seaBitSet.
        /// </summary>
        public long CaptureIslandTime{get;set;}

        public int SailTimes{get;set;}

        public int RollBoatTimes{ get;set;}

        public int ResetRobCDTimes{get;set;}

        public int ResetAttackIslandCDTimes{get;set;}

        public long RobIslandCD{get;set;}

        public long RobBoatCD{get;set;}

        public Shop Shop{get;set;}

        public SeawayGuard GuardInfo{ get;set;}

        public int RobBoatTimes{get;set;}

        public int RobBoatBuyTimes{get;set;}

        public int RobIslandTimes{get;set;}

        public int TotalRobBoatTimes{get; set;}

        public string SeaReward{get;set;}

        public BitSet seaBitSet{get;set;}
	}
}
