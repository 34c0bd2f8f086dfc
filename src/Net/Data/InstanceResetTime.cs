/*
 * NetMsg carrying one integer Value and nothing else.
 */
namespace Net.Data
{ 
	public class InstanceResetTime:NetMsg
	{
		public InstanceResetTime()
		{
		}
		public int Value{ get; set;}
	}
}
