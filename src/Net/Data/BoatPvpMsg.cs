/*
 * NetMsg carrying a Boat together with a separate PvpData instance.
 */
namespace Net.Data
{
	public class BoatPvpMsg : NetMsg
	{
		public BoatPvpMsg ()
		{
		}
        public Boat Boat{ get;set;}
        public PvpData PVP{ get;set;}
	}
}
