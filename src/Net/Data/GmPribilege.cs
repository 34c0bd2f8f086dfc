/*
 * NetMsg wrapping a single Privilege object in its Privilege property.
 */
namespace Net.Data
{
	public class GmPribilege : NetMsg
	{
		public GmPribilege ()
		{
		}
		
		public Privilege Privilege { get; set; }
	}
}
