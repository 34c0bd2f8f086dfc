/*
 * Network message with three integers, CurPos, Diff and Diamond, and no logic.
 */
namespace Net.Data
{
	public class ArenaHistoryTop:NetMsg
	{
		public ArenaHistoryTop ()
		{
		}
		public int CurPos{ get; set;}
		public int Diff{ get; set;}
		public int Diamond{ get; set;}
		
	}
}
