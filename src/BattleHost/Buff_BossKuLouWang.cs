/*
 * Each time its Counter allows at round start, resets the Counter to 3, refills enemy stations 9
 * to 14 (other than the boss's) with fresh called roles, and then fires skill 2 with no target.
 * The refill first empties all non-boss stations, then empties and fills each one again, and
 * rebuilds camps once at the end.
 */
using System.Collections.Generic;
using BattleInterface;

namespace BattleHost
{
	//3回合刷新马仔，然后释放大招
	internal class Buff_BossKuLouWang : Buff
	{
		private Counter stepCounter = new Counter();

		private List<Role> list_SangShi = new List<Role>();

		public Buff_BossKuLouWang(BuffData data, Role caster, Buff casterBuff = null)
			: base(data, caster, casterBuff)
		{
			caster.isSpecialBoss = true;
			caster.TryAddBuffById(103, 1);
			stepCounter.Reset(3);
		}

		public override void onEvent(BattleEvent evt)
		{
			if (evt.eventType == BattleEventType.RoundStart && stepCounter.Try())
			{
				stepCounter.Reset(3);
				ApplyLittleMonster();
				ReleaseBigSkill();
			}
		}

		public override void onStep()
		{
		}

		private void ApplyLittleMonster()
		{
			list_SangShi.Clear();
			int bossIndex = suffer.roleIndex;
			for (int i = 0; i < 6; i++)
			{
				if (bossIndex != 9 + i)
				{
					// Every non-boss slot's occupant leaves battle and the slot is cleared here,
					// then the slot is cleared again below.
					Role leavingRole = Singleton<Battle>.me.roles[9 + i];
					if (leavingRole != null)
					{
						leavingRole.LeaveBattle();
					}
					Singleton<Battle>.me.RemoveRole((Stations)(9 + i));
				}
			}
			for (int j = 0; j < 6; j++)
			{
				if (bossIndex != 9 + j)
				{
					Role oldRole = Singleton<Battle>.me.roles[9 + j];
					if (oldRole != null)
					{
						oldRole.LeaveBattle();
					}
					Singleton<Battle>.me.RemoveRole((Stations)(9 + j));
					// Each new role is built from the controller's input callRole for this
					// station; with the boss at 12, stations 9, 10, 11, 13 and 14 each get one.
					Role he = new Role(Singleton<FlowCtrlSelector>.me.controller.inputData.callRole, (Stations)(9 + j));
					Singleton<Battle>.me.AddRole((Stations)(9 + j), he);
					he.EnterBattle();
					list_SangShi.Add(he);
				}
			}
			Singleton<Battle>.me.InitCamps();
		}

		private void ReleaseBigSkill()
		{
			// Fires no matter how many roles are alive, unlike the JinMu boss's alive-count check.
			suffer.skill2.fire(null, true);
		}

		private void PlayBirthAni(Role r)
		{
		}
	}
}
