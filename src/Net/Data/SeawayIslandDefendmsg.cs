/*
 * NetMsg pairing an IslandInfo summary with a PvpData record.
 */
namespace Net.Data
{
	public class SeawayIslandDefendmsg : NetMsg
	{
		public SeawayIslandDefendmsg ()
		{
		}

        public IslandInfo Island{ get;set;}
        public PvpData PVP{get;set;}
	}
}
