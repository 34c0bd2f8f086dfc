/*
 * Marks the caster as a special boss and reacts to round starts: one counter pushes a danger
 * warning to the result queue, a second enrages the boss. The enrage buff is built once in the
 * constructor and attached later along with a 15% Ap boost.
 */
using BattleInterface;

namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
	//从第6回合开始，ap提升15%
	internal class Buff_BossShuangTouQuan : Buff
	{
		private Buff buffKuangBao;

		private int dangerfirst = 5;

		private Counter showDanger = new Counter();

		private Counter stepCounter = new Counter();

		public Buff_BossShuangTouQuan(BuffData data, Role caster, Buff casterBuff = null)
			: base(data, caster, casterBuff)
		{
			caster.isSpecialBoss = true;
			caster.TryAddBuffById(103, 1);
			// The warning is armed with 5 and the enrage with 6, so the warning shows one round
			// start before the enrage.
			showDanger.Reset(dangerfirst);
			stepCounter.Reset(6);
			BuffData bf = Table.GetBuffData(105);
			buffKuangBao = BuffFactory.New(bf, caster);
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
				}
				if (stepCounter.Try())
				{
					ChangeToKuangBao();
					// Resetting to -1 stops the counter firing again, so enrage happens once.
					stepCounter.Reset(-1);
				}
			}
		}

		public override void onStep()
		{
		}

		private void ChangeToKuangBao()
		{
			// The attach comes before the Ap change.
			buffKuangBao.TryAttach(suffer);
			// Gain is 15% of base Ap, so 1000 Ap gives 150.
			suffer.ChangePropertity(RoleProperty.Ap, suffer.data.Ap * 1500 / 10000, null);
		}
	}
}
