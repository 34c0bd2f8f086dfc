/*
 * Adds up the HP damage each role deals during a battle into Battle.StatsHpList, fed by
 * RoleBeDamage and RolePropertyChanged events. Entries are created at construction from the
 * current flow controller's inputData, so InitBattle must have run first, and only roles with an
 * entry are ever credited.
 */
using System.Collections.Generic;
using BattleInterface;
using UnityEngine;

namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
	class BattleStatsController:BattleController,EventReceiver
	{
		public BattleStatsController()
		{
			Reset();
		}

		void Reset()
		{
			foreach(KeyValuePair<int,RoleData> pair in Singleton<FlowCtrlSelector>.me.controller.inputData.roles)
			{
				if(pair.Value != null)
				{
					Singleton<Battle>.me.StatsHpList.Add(pair.Key,new BattleInterface.BattleRoleDamageStats(pair.Key, pair.Value.Id));
				}
			}
		}

		public void onEvent(BattleEvent evt)
		{
			if(evt.eventType == BattleEventType.RoleBeDamage)
			{
				BattleEvent_RoleBeDamage realevt = evt as BattleEvent_RoleBeDamage;
				// Indexes below 9 are used as they are; larger ones are shifted by 9 per banch, so
				// banch 2 and roleIndex 10 give key 28.
				int attackindex = (realevt.data.attacker.roleIndex < 9 ? realevt.data.attacker.roleIndex : 9 * Singleton<FlowCtrlSelector>.me.controller.banch + realevt.data.attacker.roleIndex);
				if(Singleton<Battle>.me.StatsHpList.ContainsKey(attackindex))
				{
					Singleton<Battle>.me.StatsHpList[attackindex].DamageHp += Mathf.Abs(realevt.data.damage);
				}
			}
			else if(evt.eventType == BattleEventType.RolePropertyChanged)
			{
				BattleEvent_RolePropertyChanged realevt = evt as BattleEvent_RolePropertyChanged;
				// Only HP loss caused by a buff is counted here, and it is credited to the buff's
				// root caster; Abs turns the negative delta into a positive amount.
				if(realevt.property == RoleProperty.Hp && realevt.waytype == ChangePropertyByWayType.ChangeByBuff && realevt.deita<0)
				{
					int casterindex = (realevt.casterrootIndex < 9 ? realevt.casterrootIndex : 9 * Singleton<FlowCtrlSelector>.me.controller.banch + realevt.casterrootIndex);
		
					if(Singleton<Battle>.me.StatsHpList.ContainsKey(casterindex))
					{
						Singleton<Battle>.me.StatsHpList[casterindex].DamageHp += Mathf.Abs(realevt.deita);
					}
				}
			}
		}
		
		public void ResetStep()
		{
			
		}
	}
}
