/*
 * NetMsg carrying an array of SeawayGuard records.
 */
namespace Net.Data
{
	public class SeawayLabourGuardsMsg : NetMsg
	{
		public SeawayLabourGuardsMsg ()
		{
		}

        public SeawayGuard[] Guards{ get;set;}
	}
}
