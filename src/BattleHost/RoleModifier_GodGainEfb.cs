/*
 * Gives a god animal Efb while it is off the field, by rules chosen by its Id. 100002 gains on
 * own-camp deaths and on HP changes while its camp is below half total HP. 100003 gains on
 * own-camp index-2 skills, 100001 on enemy non-animal deaths, 100004 on round starts up to round
 * 4, and 100005 on any index-2 skill. GodAnimalController lets an animal enter at 6000 Efb.
 */
using BattleInterface;

namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
	class RoleModifier_GodGainEfb:RoleModifier
	{
		public RoleModifier_GodGainEfb(Role role):base(role)
		{
			
		}

		/// <summary>
		/// Sums Hp and MaxHp over hero slots 0–5, so 4900 of 10000 gives 0.49 and returns true.
		/// With no heroes, max is 0, 0/0 is NaN and the comparison yields false.
		/// </summary>
		public bool LoseHalfHp(Camp camp)
		{
			long max = 0;
			long hp = 0;
			for (int i = 0; i < 6; ++i) 
			{
				Role hero = camp.GetRoleByIndex (i);
				if (hero != null) {
					max += hero.data.MaxHp;
					hp += hero.data.Hp;
				}
			}


			if (hp * 1d / max < 0.5) {
				return true;
			}
			return false;
		}

		public override void	onEvent(BattleEvent evt)
		{
			if (role.data.Id == 100002) {
				if (evt.eventType == BattleEventType.RoleDeath) { // others 自己阵营的英雄死亡增加神兽能量
					BattleEvent_RoleDeath realevt = evt as BattleEvent_RoleDeath;
					if (realevt.role.camp == role.camp && !role.isInBattle) {
						role.TryChangePropertity (RoleProperty.Efb, 3000, null);
					}
				} else if (evt.eventType == BattleEventType.RolePropertyChanged) {
					BattleEvent_RolePropertyChanged realevt = evt as BattleEvent_RolePropertyChanged;
					if (realevt.role.camp == role.camp && realevt.property == RoleProperty.Hp && !role.isInBattle && LoseHalfHp(role.camp)) {
						// Fires on every own-camp HP change while the camp is below half, so each
						// such change adds another 6000.
						role.TryChangePropertity (RoleProperty.Efb, 6000, null);
					}
				}
			} else if (role.data.Id == 100003) {
				if (evt.eventType == BattleEventType.PreFireSkill) { // others 释放2号技能的时候增加神兽能量
					BattleEvent_PreFireSkill realevt = evt as BattleEvent_PreFireSkill; 
					if (realevt.role.camp == role.camp && realevt.skill.index==2 && !role.isInBattle) {
						role.TryChangePropertity (RoleProperty.Efb, 1500, null);
					}
				}
			} else if (role.data.Id == 100001) {
				if (evt.eventType == BattleEventType.RoleDeath) { // 对方英雄死亡的时候增加神兽能量
					BattleEvent_RoleDeath realevt = evt as BattleEvent_RoleDeath;
					if (realevt.role.foeCamp == role.camp && !realevt.role.isAnimal && !role.isInBattle) {
						role.TryChangePropertity (RoleProperty.Efb, 3000, null);
					}
				}
			} else if (role.data.Id == 100004) {
				if (evt.eventType == BattleEventType.RoundStart && Singleton<Battle>.me.round <= 4 && !role.isInBattle) { // 回合开始的时候增加神兽能量
					role.TryChangePropertity (RoleProperty.Efb, 1500, null);
				}
			} else if (role.data.Id == 100005) {
				if (evt.eventType == BattleEventType.PreFireSkill) { // 释放2技能的时候加神兽能量
					BattleEvent_PreFireSkill realevt = evt as BattleEvent_PreFireSkill; 
					// There is no camp check here, so index-2 skills from either side count; four
					// of them take Efb from 0 to 6000.
					if (realevt.skill.index==2 && !role.isInBattle) {
						role.TryChangePropertity (RoleProperty.Efb, 1500, null);
					}
				}
			}
		}
	}
}
