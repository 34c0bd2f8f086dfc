/*
 * NetMsg carrying one SoulBox record.
 */
namespace Net.Data
{
	public class SoulBoxMsg : NetMsg
	{
		public SoulBoxMsg ()
		{
		}
		public SoulBox SoulBox{ get; set; }
	}
}
