/*
 * NetMsg wrapper that carries a single Boat record.
 */
namespace Net.Data
{
	public class BoatMsg : NetMsg
	{
		public BoatMsg ()
		{
		}

        public Boat Boat{get;set;}
	}
}
