/*
 * NetMsg carrying one GuideData record in its Guide property.
 */
namespace Net.Data
{
	public class GuideMsg : NetMsg
	{
		public GuideMsg ()
		{
		}
		public GuideData Guide{ get; set;}
	}
}
