/*
 * NetMsg carrying one int array named Value.
 */
namespace Net.Data
{ 
	public class TaskNew:NetMsg
	{
		public TaskNew ()
		{
		}
		public int[] Value{get;set;}
	}
}
