/*
 * NetMsg with a Winbattle flag and an integer Progress value.
 */
using System;
namespace Net.Data
{
	public class ExpdBattleFinishMsg:NetMsg
	{
		public ExpdBattleFinishMsg ()
		{
		}

		public bool Winbattle{ get; set;}
		public int Progress{ get; set;}
	}
}
