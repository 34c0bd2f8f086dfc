/*
 * NetMsg pairing an int Content array with a full Island record.
 */
namespace Net.Data
{
	public class SeawayRobIslandReward : NetMsg
	{
		public SeawayRobIslandReward ()
		{
		}

        public int[] Content{get;set;}

        public Island Island{get;set;}
	}
}
