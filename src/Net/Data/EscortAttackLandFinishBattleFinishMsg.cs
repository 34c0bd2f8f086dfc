/*
 * NetMsg that reports a battle result through the single BattleWin flag.
 */
namespace Net.Data
{
	public class EscortAttackLandFinishBattleFinishMsg : NetMsg
	{
		public EscortAttackLandFinishBattleFinishMsg ()
		{
		}

        public bool BattleWin{ get;set;}
	}
}
