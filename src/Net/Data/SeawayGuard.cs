/*
 * Guard record with identity fields plus DailyGuard, WinTimes, LoseTimes, State, a Target string
 * and FP. SeawayLabourGuardsMsg sends an array of these records.
 */
namespace Net.Data
{
	public class SeawayGuard
	{
		public SeawayGuard ()
		{
		}

        public long PID{get;set;}

        public string Nick{get;set;}

        public int HeadPort{get;set;}

        public int TeamLevel{get;set;}

        public int DailyGuard{get;set;}

        public int WinTimes{get;set;}

        public int LoseTimes{ get;set;}

        public int State{ get;set;}

        public string Target{ get;set;}

        public int FP{ get;set;}
	}
}
