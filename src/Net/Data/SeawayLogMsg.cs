/*
 * NetMsg carrying an array of SeawayLog entries.
 */
namespace Net.Data
{
	public class SeawayLogMsg : NetMsg
	{
		public SeawayLogMsg ()
		{
		}

        public SeawayLog[] Log{get;set;}
	}
}
