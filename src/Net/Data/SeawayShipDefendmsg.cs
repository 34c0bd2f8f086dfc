/*
 * NetMsg pairing a Boat with a separate PvpData record.
 */
namespace Net.Data
{
	public class SeawayShipDefendmsg : NetMsg
	{
		public SeawayShipDefendmsg ()
		{
		}
        public Boat Boat{ get;set;}
        public PvpData PVP{get;set;}
	}
}
