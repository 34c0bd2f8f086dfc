/*
 * Empty subclass of BaseNetData that adds no fields or behavior.
 */
namespace Net.Data
{
	public class Diamond : BaseNetData
	{
		public Diamond ()
		{
		}
	}
}
