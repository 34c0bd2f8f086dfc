/*
 * Record of a NeedDiamond int, a CardID and a SoulsID int array.
 */
namespace Net.Data
{
	public class SoulBox
	{
		public SoulBox ()
		{
		}
		public int NeedDiamond{ get; set; }
		public int CardID{ get; set; }
		public int[] SoulsID{ get; set; }
	}
}
