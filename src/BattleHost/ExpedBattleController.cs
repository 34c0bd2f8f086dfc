/*
 * Sets expedition rules on top of PveCheckBattleController. Enemies in two Id ranges get an extra
 * buff along with their passives. An enemy wipe or round 20 ends the battle only in the last
 * banch. A timeout kills our remaining heroes and scores the fight as a loss.
 */
using BattleInterface;

namespace BattleHost
{
	class ExpedBattleController:PveCheckBattleController
	{
		public ExpedBattleController ():base()
		{

		}

		//Initial Pasive Buff
		public override void	ReleasAnimyCampPassive()
		{
			for (int i = (int)Stations.MonsterIndex0; i < (int)Stations.MonsterAnimal1; ++i){
				Role role = Singleton<Battle>.me.roles[i];
				if (role != null)
				{
					Singleton<Battle>.me.InitPassiveBuff(role);

					// Ids 39801–39806 and 39901–39906 get buff 39994001 attached after the normal
					// passives, when the table holds that buff.
					if ((role.data.Id >= 39801 && role.data.Id <= 39806) || (role.data.Id >= 39901 && role.data.Id <= 39906)) {
						int buffId = 39994001;
						BuffData buffData = Table.GetBuffData (buffId);
						if (buffData != null) {
							Buff buff = BuffFactory.New (buffData, role, (Buff)null, (Role)null);
							buff.TryAttach (role);
						}
					}

				}
			}
			Singleton<Battle>.me.hasAnimyCampReady = true;
		}
		
		public override bool CanBattleOver()
		{
			if (Singleton<ExecQueue>.me.counter > 10000) { return true; }
			
			if (Singleton<Battle>.me.step > 1000) { return true; }

			if (Singleton<Battle>.me.camps[0].HasAlived(false) == false){ return true; }
			
			// Before the last banch, an enemy wipe does not end the battle, so play goes on into
			// the next banch.
			if (IsLastBanch() && Singleton<Battle>.me.camps[1].HasAlived(false) == false){ return true; }
			
			if (IsLastBanch() && Singleton<Battle>.me.round>=20 && Singleton<Battle>.me.camps[0].HasAlived(false)) {return true;}
			
			return false;
		}
		
		public override void	ProcessBattleOver()
		{
			Singleton<Battle>.me.EndBattle();

			// At round 20 or later, every living role from index 0 up to PlayerAnimal0 is killed
			// before the result is built.
			if (Singleton<Battle>.me.round >= 20) {
				for (int i = 0; i < (int)BattleInterface.Stations.PlayerAnimal0; ++i) {
					Role role = Singleton<Battle>.me.roles [i];
					if (role != null && role.isAlive) {
						role.Death ();
					}
				}
			}

			OutBattleResult resultNoti = new OutBattleResult();
			resultNoti.result = GetBattleResult();
			Singleton<ResultQueue>.me.PushOutBase(resultNoti);
		}

		public override BattleResult GetBattleResult()
		{
			BattleResult resultdata = base.GetBattleResult();
			// Checked in order: a timeout with enemies alive is a zero-star loss even if our side
			// survived; both camps dead is a zero-star win; anything else keeps the base result.
			if (Singleton<Battle>.me.round >= 20 && Singleton<Battle>.me.camps[1].HasAlived(false)) {
				resultdata.winlose = false;
				resultdata.star = 0;
			}
			//全都死亡的情况
			else if(!Singleton<Battle>.me.camps[0].HasAlived(false) && !Singleton<Battle>.me.camps[1].HasAlived(false))
			{
				resultdata.winlose = true;
				resultdata.star = 0;
			}
			return resultdata;
		}
	}
}
