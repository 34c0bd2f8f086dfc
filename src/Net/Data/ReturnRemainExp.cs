/*
 * NetMsg carrying one int Exp value.
 */
namespace Net.Data
{
	public class ReturnRemainExp:NetMsg
	{
		public ReturnRemainExp ()
		{
		}
		public int Exp{ get; set;}
	}
}
