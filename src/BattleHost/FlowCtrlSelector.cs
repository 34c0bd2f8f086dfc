/*
 * Maps a battle type to a new flow controller for that mode and exposes it through the controller
 * property, which BattleStatsController reads for inputData and banch. A controller must be
 * selected and its InitBattle called before a BattleStatsController is built, since that
 * constructor reads controller.inputData.roles.
 */
using BattleInterface;

namespace BattleHost
{
	class FlowCtrlSelector : Singleton<FlowCtrlSelector>
	{
		/// <summary>
		/// Stays null until SelectFlowController matches a type, and the controller property
		/// returns it unchecked, so callers see null before then.
		/// </summary>
		BattleFlowController flowController = null;

		public FlowCtrlSelector ()
		{

		}

		public void Reset()
		{
			flowController = null;
		}

		public void SelectFlowController(BattleInterface.BattleType battleType)
		{
			// Any battle type not listed leaves flowController unchanged, so the value from before
			// is kept, or null after Reset.
			if(battleType == BattleType.BattleType_KOF)
			{
				flowController = new KofBattleController();
			}
			else if (battleType == BattleType.BattleType_Arena || battleType == BattleType.BattleType_EscortLand || battleType == BattleType.BattleType_EscortShip
			         || battleType == BattleType.BattleType_GuildMineAttack
			         || battleType == BattleType.BattleType_ArenaOnLine || battleType == BattleType.BattleType_Jiewel_Capture)
			{
				// These six types are the same ones that get fatigue at rounds 8, 12 and 16 in
				// ProcessRoundOver.
				flowController = new ArenaBattleController();
			}
			else if(battleType == BattleType.BattleType_Exped)
			{
				flowController = new ExpedBattleController();
			}
			else if(battleType == BattleType.BattleType_None || battleType == BattleType.BattleType_Jiewel_Occupy)
			{
				flowController = new PveCheckBattleController ();
			}
			else if(battleType == BattleType.BattleType_Trial)
			{
				flowController = new TrialBattleController();
			}
			else if(battleType == BattleType.BattleType_GodAnimal)
			{
				flowController = new GodAnimalBattleController ();
			}
			else if(battleType == BattleType.BattleType_LabourIns)
			{
				flowController = new LabourInsBattleController ();
			}
			else if(battleType == BattleType.BattleType_Trian)
			{
				flowController = new TrianBattleController();
			}
			else if(battleType == BattleType.BattleType_HeroTrain)
			{
				// HeroTrain gets the same controller class as None and Jiewel_Occupy, but in its
				// own branch.
				flowController = new PveCheckBattleController ();
			}
			else if(battleType == BattleType.BattleType_WorldBoss)
			{
				flowController = new WorldBossBattleController ();
			}
			else if(battleType == BattleType.BattleType_ThousandLayersTower)
			{
				flowController = new ThousandLayersTowerBattleController ();
			}
		}

		public BattleFlowController controller
		{
			get{
				return flowController;
			}
		}
	}
}
