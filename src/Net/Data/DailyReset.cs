/*
 * Empty NetMsg subclass; the message type alone is the whole payload.
 */
namespace Net.Data
{
	public class DailyReset:NetMsg
	{
		public DailyReset()
		{
			
		}
	}
}
