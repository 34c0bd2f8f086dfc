/*
 * Keeps an ordered list of pending big-skill inputs, with at most one entry per role index,
 * drained from the front by Dequeue. Init or Reset registers it with the battle event system.
 * After that, Mp changes and buff removals make it check whether that role can now use its big
 * skill. Switching to auto battle also adds the player's ready roles, sorted before they are
 * added.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
	class BigSkillQueue : Singleton<BigSkillQueue>, EventReceiver
	{
		public List<BattleInterface.ManualInputData> queue = new List<BattleInterface.ManualInputData>();

		public void Init()
		{
			Singleton<BattleEventSystem>.me.RegistReceiver(this);
		}
		public void onEvent(BattleEvent evt)
		{
			if (evt.eventType == BattleEventType.RolePropertyChanged)
			{
				BattleEvent_RolePropertyChanged evt_RolePropertyChanged = evt as BattleEvent_RolePropertyChanged;
				if (evt_RolePropertyChanged.property == BattleInterface.RoleProperty.Mp)
				{
					TryEnqueRole(evt_RolePropertyChanged.role);
				}
			}
			else if(evt.eventType == BattleEventType.RoleBuffRemoved)
            {
				BattleEvent_RoleBuffRemoved e = evt as BattleEvent_RoleBuffRemoved;
				TryEnqueRole(e.role);
			}
		}

		public void TryEnqueRole(Role r)
		{
			// Roles at index 9 or above qualify in any PVP battle, lower indices only during auto
			// battle. Enqueue drops repeats, so repeated Mp events for a waiting role add nothing.
			if (r.CanUseBigSkill() && (!r.isAnimal) && Singleton<Battle>.me.IsPVPBattle())
			{
				// 判断要不要加入大招队列
				// 手动战斗不处理己方玩家
				if ( r.roleIndex >= 9 || Singleton<Battle>.me.isAutoBattle)
				{
					Enqueue(new BattleInterface.ManualInputData(r.roleIndex, 2, true));
				}
			}
		}
		// 切换自动/手动战斗时，检查待释放大招队列
		public void OnSwitchAutoBattle()
		{
			// When switching to manual the list stays empty, so nothing is added and entries
			// already queued remain. Only slots 0 to 5 are checked, without the isAnimal or PVP
			// tests used in TryEnqueRole.
			List<Role> enqueRoles = new List<Role>();
			if (Singleton<Battle>.me.isAutoBattle)
            {
				// 切换自动战斗，只处理己方玩家
				for (int i = 0; i < 6; i++)
                {
					Role r = Singleton<Battle>.me.roles[i];
					if (r != null && r.CanUseBigSkill())
                    {
						enqueRoles.Add(r);
                    }
                }
			}
			Battle.SortRoleListByType(enqueRoles, 0); //英雄优先
			// 切回自动并确认大招skill2释放队列
			foreach (Role r in enqueRoles)
			{
				Enqueue(new BattleInterface.ManualInputData(r.roleIndex, 2, true));
			}
		}

        public void Reset()
        {
			Singleton<BattleEventSystem>.me.RegistReceiver(this);
			// The list is replaced rather than cleared.
			queue = new List<BattleInterface.ManualInputData>();
        }

        public void ResetStep()
        {
        }

		public int Count
		{
			get { return queue.Count; }
		}

		public void Enqueue(BattleInterface.ManualInputData manualInputData)
		{
			// A role already waiting keeps its original place; the newer input is discarded.
			if(queue.Find((i)=>{return i.Roleidx == manualInputData.Roleidx;})!=null)
            {
				return;
            }
			queue.Add(manualInputData);
		}

		public bool _ContainInputData(int roleIndex)
		{
			if (queue.Find((i) => { return i.Roleidx == roleIndex; }) != null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// First in, first out; returns null when empty.
		/// </summary>
		public BattleInterface.ManualInputData Dequeue()
		{
            if (queue.Count != 0)
            {
                var removedData = queue[0];
	           queue.RemoveAt(0);
               return removedData;                
            }
            else
            {
                return null;
            }
		}

		//被击晕需要检查该离开队列
		public void RemoveSkill(int roleIndex)
		{
			// Entries added through Enqueue are unique per role, so removing the first match
			// clears that role.
			BattleInterface.ManualInputData findData = queue.Find((i) => { return i.Roleidx == roleIndex; });
			if(findData == null)
            {
				return;
            }
			queue.Remove(findData);
		}
	}
}
