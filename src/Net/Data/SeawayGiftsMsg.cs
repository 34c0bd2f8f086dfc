/*
 * NetMsg carrying one int array, Content, which is null until set.
 */
namespace Net.Data
{
	public class SeawayGiftsMsg : NetMsg
	{
		public SeawayGiftsMsg ()
		{
		}

        public int[] Content{ get;set;}
	}
}
