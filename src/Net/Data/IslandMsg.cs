/*
 * NetMsg carrying one full Island record rather than the IslandInfo summary.
 */
namespace Net.Data
{
	public class IslandMsg : NetMsg
	{
		public IslandMsg ()
		{
		}

        public Island Island{get;set;}
	}
}
