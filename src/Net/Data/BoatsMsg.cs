/*
 * NetMsg carrying an array of Boat records, which is null until set.
 */
namespace Net.Data
{
	public class BoatsMsg : NetMsg
	{
		public BoatsMsg ()
		{
		}

        public Boat[] Boats{ get;set;}
	}
}
