/*
 * NetMsg pairing one SeawayGuard with a PvpData record.
 */
namespace Net.Data
{
	public class SeawayLabourGuardPvpMsg : NetMsg
	{
		public SeawayLabourGuardPvpMsg ()
		{
		}

        public SeawayGuard Guard{ get;set;}
        public PvpData PVP{get;set;}
	}
}
