/*
 * Shows floating text when a buff is attached, one for each of the buff's two effect slots. A slot
 * counts as an increase when its effect value is above zero, and FloatBuffEffect maps the property
 * and that direction to an effect type. A property outside the listed cases shows nothing.
 */
namespace BattleClient
{
	/// <summary>
	/// 英雄角色属性变更
	/// </summary>
	public class UpdateRolePropertity
	{
		private ClientRole m_curRole = null;
		
		public UpdateRolePropertity (ClientRole role)
		{
			m_curRole = role;
		}
		
		/// <summary>
		/// 战斗增益减益buff时做飘窗
		/// </summary>
		public void FloatBuffEffect(bool promopt,BattleInterface.RoleProperty rolePropertity)
		{
			// Each listed property has an increase and a decrease effect, except Mp, which shows
			// SubEngry on a decrease and nothing on an increase.
			switch(rolePropertity)
			{
				case BattleInterface.RoleProperty.Ap:
					UiFloatEffect.Begin(m_curRole, promopt?FloatEffectType.ApPromopt:FloatEffectType.ApReduce);
					break;
				case BattleInterface.RoleProperty.Dpp:
					UiFloatEffect.Begin(m_curRole, promopt?FloatEffectType.DppPromopt:FloatEffectType.DppReduce);
					break;
				case BattleInterface.RoleProperty.Dmp:
					UiFloatEffect.Begin(m_curRole, promopt?FloatEffectType.DmpPromopt:FloatEffectType.DmpReduce);
					break;
				case BattleInterface.RoleProperty.Cp:
					UiFloatEffect.Begin(m_curRole, promopt?FloatEffectType.CpPropmopt:FloatEffectType.CpReduce);
					break;
				case BattleInterface.RoleProperty.Dcp:
					UiFloatEffect.Begin(m_curRole, promopt?FloatEffectType.DcpPromopt:FloatEffectType.DcpReduce);
					break;
				case BattleInterface.RoleProperty.Tp:
					UiFloatEffect.Begin(m_curRole, promopt?FloatEffectType.TpPromopt:FloatEffectType.TpReduce);
					break;
				case BattleInterface.RoleProperty.Dtp:
					UiFloatEffect.Begin(m_curRole, promopt?FloatEffectType.DtpPromopt:FloatEffectType.DtpReduce);
					break;
				case BattleInterface.RoleProperty.Mp:
					if(!promopt)
					{
						UiFloatEffect.Begin(m_curRole, FloatEffectType.SubEngry);
					}
					break;
			}
		}
		
		/// <summary>
		/// 处理所有buff预处理影响
		/// </summary>
		public void onEvent(BattleEvent evt)
		{
			
			//buff 影响
			if (evt.eventType == BattleEventType.RoleBuffAttached) {
				
				BattleEvent_RoleBuffAttached evt_RoleBuffAttached = evt as BattleEvent_RoleBuffAttached;
				
				if (evt_RoleBuffAttached!= null) {
					
					// Zero counts as a decrease. Example: EffectValue1 = -10 with EffectProperty1
					// = Ap shows ApReduce, and EffectValue1 = 0 shows ApReduce as well.
					bool promopt1 = evt_RoleBuffAttached.buff.data.EffectValue1 >0;
					
					bool promopt2 = evt_RoleBuffAttached.buff.data.EffectValue2 >0;
						
					// Both slots are always sent, so a buff with two effects produces two floating
					// effects.
					FloatBuffEffect(promopt1,evt_RoleBuffAttached.buff.data.EffectProperty1);
					
					FloatBuffEffect(promopt2,evt_RoleBuffAttached.buff.data.EffectProperty2);
				}
			} 
		}
			
	}
	
}
