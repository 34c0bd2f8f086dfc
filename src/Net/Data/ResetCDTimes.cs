/*
 * NetMsg pairing a DailyCDS record with a DailyTimes record.
 */
namespace Net.Data
{
	public class ResetCDTimes:NetMsg
	{
		public ResetCDTimes()
		{
			
		}
		public DailyCDS CD{get;set;}
		public DailyTimes Times{get;set;}
	}
}
