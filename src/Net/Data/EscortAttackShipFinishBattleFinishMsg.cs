/*
 * NetMsg carrying only the BattleWin flag for this battle result.
 */
namespace Net.Data
{
	public class EscortAttackShipFinishBattleFinishMsg : NetMsg
	{
		public EscortAttackShipFinishBattleFinishMsg ()
		{
		}

        public bool BattleWin{ get;set;}
	}
}
