/*
 * Record pairing a cached PvpData with a long TargetID and a byte TargetType.
 */
namespace Net.Data
{
	public class SeawayBattle
	{
		public SeawayBattle ()
		{
		}

        public PvpData PVPCache{get;set;}

        public long TargetID{get;set;}

        public byte TargetType{ get;set;}
	}
}
