/*
 * Drives a boss at each round start with three independent Counters, each starting from its
 * constructor value and Reset to its interval after firing: danger notice 4 then 5, summon 1 then
 * 5, skill-2 cast 2 then 2. A summon replaces the role at every non-boss enemy station with a
 * fresh called role, and the cast is suppressed when the boss's camp is down to one living role.
 */
using System.Collections.Generic;
using BattleInterface;

namespace BattleHost
{
	//死得只剩老板一个人，大招屏蔽不放
	//召唤小怪
	internal class Buff_BossJinMu : Buff, EventReceiver
	{
		private int dangerFirst = 4;

		private int dangerInvertal = 5;

		private Counter showDanger = new Counter();

		private Counter refreshMonsterCounter = new Counter();

		private Counter fireBigCounter = new Counter();

		private List<Role> list_SangShi = new List<Role>();

		public Buff_BossJinMu(BuffData data, Role caster, Buff casterBuff = null)
			: base(data, caster, casterBuff)
		{
			caster.isSpecialBoss = true;
			caster.TryAddBuffById(103, 1);
			showDanger.Reset(dangerFirst);
			refreshMonsterCounter.Reset(1);
			fireBigCounter.Reset(2);
		}

		public override void onEvent(BattleEvent evt)
		{
			if (evt.eventType == BattleEventType.RoundStart)
			{
				if (showDanger.Try())
				{
					OutShowDanger outShowDanger = new OutShowDanger();
					outShowDanger.roleIndex = suffer.roleIndex;
					outShowDanger.time = Singleton<Battle>.me.timer;
					Singleton<ResultQueue>.me.PushOutBase(outShowDanger);
					showDanger.Reset(dangerInvertal);
				}
				if (refreshMonsterCounter.Try())
				{
					Apply_SangShi();
					refreshMonsterCounter.Reset(5);
				}
				if (fireBigCounter.Try())
				{
					ReleaseBugSkill();
					fireBigCounter.Reset(2);
				}
			}
		}

		public override void onStep()
		{
		}

		private void ReleaseBugSkill()
		{
			// The cast is skipped only when exactly one role in the holder's camp is alive, which
			// the header note says is the boss alone; with zero or two or more alive, it fires
			// untargeted.
			if (suffer.camp.AliveCount() != 1)
			{
				suffer.skill2.fire(null, true);
			}
		}

		private void Apply_SangShi()
		{
			list_SangShi.Clear();
			int bossIndex = suffer.roleIndex;
			for (int i = 0; i < 6; i++)
			{
				// Stations 9 to 14 are refilled except the boss's own; with the boss at 9,
				// stations 10 to 14 get five new roles.
				if (bossIndex != 9 + i)
				{
					Role oldRole = Singleton<Battle>.me.roles[9 + i];
					if (oldRole != null)
					{
						oldRole.LeaveBattle();
					}
					// The old occupant leaves battle and its station is emptied before a new role
					// is built for that same station.
					Singleton<Battle>.me.RemoveRole((Stations)(9 + i));
					Role he = new Role(Singleton<FlowCtrlSelector>.me.controller.inputData.callRole, (Stations)(9 + i));
					Singleton<Battle>.me.AddRole((Stations)(9 + i), he);
					he.EnterBattle();
					list_SangShi.Add(he);
				}
			}
			// Camps are rebuilt once, after every station has changed, not once per role.
			Singleton<Battle>.me.InitCamps();
		}

		private void PlayBirthAni(Role r)
		{
		}
	}
}
