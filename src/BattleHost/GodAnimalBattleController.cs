/*
 * Adds fixed buffs to enemy roles by Id range after their passives are released: 30011–30016 get
 * buff 101, 30031–30036 get 102, and 30021–30026 get both 111 and 112.
 */
using BattleInterface;

namespace BattleHost
{
	class GodAnimalBattleController:PveCheckBattleController
	{
		public GodAnimalBattleController():base()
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

					// The three ranges don't overlap, so each role matches at most one branch.
					if(role.data.Id >= 30011 && role.data.Id <= 30016)
					{
						role.TryAddBuffById(101, 1);
					}
					else if(role.data.Id >= 30031 && role.data.Id <= 30036)
					{
						role.TryAddBuffById(102, 1);
					}
					else if(role.data.Id >= 30021 && role.data.Id <= 30026)
					{
						role.TryAddBuffById(111, 1);
						role.TryAddBuffById(112, 1);
					}
				}
			}
			Singleton<Battle>.me.hasAnimyCampReady = true;
		}
	}
}
