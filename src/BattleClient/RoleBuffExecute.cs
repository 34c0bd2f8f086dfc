/*
 * Turns buff attach and remove events into visible reactions on a role: floating effects, a swap
 * to a sheep model and back, and a transformation routine. onEvent picks a reaction by buff type.
 * Some reactions go through the event role's buffExecute, while JiSi and Jeering act on this
 * instance's targetRole. On removal, the original model comes back only once targetRole no longer
 * carries a buff of that type.
 */
namespace BattleClient
{
	public class RoleBuffExecute
	{
		/// <summary>
		/// The role whose model and floating effects the helper methods act on; it has to be
		/// non-null before any of them run.
		/// </summary>
		public ClientRole targetRole;
		

		public RoleBuffExecute ()
		{
			
		}
	

		
		public void onEvent(BattleEvent evt)
		{

			if (evt.eventType == BattleEventType.RoleBuffAttached) {
				
				// The as-cast gives null for any other event class, and the null check then skips
				// the whole attach branch.
				BattleEvent_RoleBuffAttached evt_RoleBuffAttached = evt as BattleEvent_RoleBuffAttached;
				
				if (evt_RoleBuffAttached!= null) {
					
					BattleInterface.BuffStatusType buffType = evt_RoleBuffAttached.buff.type;
					
					// Each buff type is tested on its own, and types that match none of these
					// checks show nothing.
					if (buffType == BattleInterface.BuffStatusType.JingHua) {
						evt_RoleBuffAttached.role.buffExecute.BuffJingHua();			
					}
					
					if (buffType == BattleInterface.BuffStatusType.QuSanJianYi) {
						evt_RoleBuffAttached.role.buffExecute.BuffQuSan(BattleInterface.GainLose.Lose);
					}	
					
					if (buffType == BattleInterface.BuffStatusType.QuSanZengYi) {
						evt_RoleBuffAttached.role.buffExecute.BuffQuSan(BattleInterface.GainLose.Gain);
					}	
					
					if (buffType == BattleInterface.BuffStatusType.BianYang) {
						evt_RoleBuffAttached.role.buffExecute.BuffBianYang();
					}	
					
					if (buffType == BattleInterface.BuffStatusType.BianShenQiShi) {
					}
					
					if (buffType == BattleInterface.BuffStatusType.JiSi) {
						// Unlike the calls above, these two go to this instance's targetRole, not
						// to the role carried by the event.
						BuffImmediatelyDeath();
					}
					
					if (buffType == BattleInterface.BuffStatusType.Jeering) {
						BuffJeering();
					}
				}
				
			} 
			
			//buff 移除
			if (evt.eventType == BattleEventType.RoleBuffRemoved) {
				
				BattleEvent_RoleBuffRemoved evt_RoleBuffRemoved = evt as BattleEvent_RoleBuffRemoved;
				
				BattleInterface.BuffStatusType buffType = evt_RoleBuffRemoved.buff.type;
				
				if (buffType == BattleInterface.BuffStatusType.BianYang) {
					// With two BianYang buffs stacked, removing the first leaves the sheep model
					// in place because one is still attached; removing the second restores the
					// model.
					if (!targetRole.HasBuffOfType(BattleInterface.BuffStatusType.BianYang)) {
						evt_RoleBuffRemoved.role.buffExecute.BuffBianYangOver();
					}					
				}	else if (buffType == BattleInterface.BuffStatusType.BianShenQiShi) {
					if (!targetRole.HasBuffOfType(BattleInterface.BuffStatusType.BianShenQiShi)) {
					}
				}
				
				
				
			}
			
		}
		
		
		private void BuffImmediatelyDeath()
		{
			UiFloatEffect.Begin(targetRole, FloatEffectType.JiSi);
		} 
		
		public void BuffJingHua()
		{
			UiFloatEffect.Begin(targetRole, FloatEffectType.JingHua);
		} 
		
		//战斗开始入场，不能有僵化呢
		public void ClearAllBuffWhenAnimalToBattle()
		{
			ClearBuffJingHua();
		}
		
		private void ClearBuffJingHua()
		{
				
		}
		
		public void BuffQuSan(BattleInterface.GainLose gainLose)
		{
			UiFloatEffect.Begin(targetRole, FloatEffectType.QuSan);
		} 

		public void BuffBianYang()
		{
			targetRole.ChangeModel("g001_xiaoyang");
		} 

		public void BuffBianYangOver()
		{
			// The restored model is the first entry of the role data's Model list.
			targetRole.ChangeModel(targetRole.data.Model[0]);
		} 
		
		
		private void BuffJeering()
		{
			UiFloatEffect.Begin(targetRole, FloatEffectType.Jeering);
		}
		
		
		
		/// <summary>
		/// Swaps to a fixed model, replaces expGroupSet with one built for "Card_WuKong", and
		/// switches the scripts of skill slots 0 to 2 to the same key; a slot that returns null is
		/// skipped.
		/// </summary>
		public void BianShenQiShi()
		{
			targetRole.ChangeModel("m001_wukong01",false);
			
			targetRole.expGroupSet = new ExpGroupSet(targetRole,"Card_WuKong");
			
			Skill skill0 = targetRole.GetSkillFromIndex(0);
			Skill skill1 = targetRole.GetSkillFromIndex(1);
			Skill skill2 = targetRole.GetSkillFromIndex(2);
			
			if (skill0 != null) {
				skill0.SwitchSillScript("Card_WuKong");
			}
			
			if (skill1 != null) {
				skill1.SwitchSillScript("Card_WuKong");
			}

			if (skill2 != null) {
				skill2.SwitchSillScript("Card_WuKong");
			}
		
		}
			
	}
	
}
