/*
 * NetMsg carrying a long CDTime and an int Times count.
 */
namespace Net.Data
{
	public class FreeDiamondRoll:NetMsg
	{
		public FreeDiamondRoll ()
		{
		}
		public long CDTime{ get; set;}
		public int Times{ get; set;}
	}
}
