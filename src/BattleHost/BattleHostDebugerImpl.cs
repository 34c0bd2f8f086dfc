/*
 * Debug hooks that change a live battle's roles by slot index through the Battle singleton. If the
 * slot is empty, the call does nothing.
 */
using BattleInterface;

namespace BattleHost{
    using RoleProperty = BattleInterface.RoleProperty;
	internal class BattleHostDebugerImpl : Singleton<BattleHostDebugerImpl>, BattleInterface.BattleHostDebuger{
		public void ChangePropertity(int roleIndex, BattleInterface.RoleProperty roleProperty, long deita) {
			var role  = Battle.me.roles[roleIndex];
			if(role != null){
				// Property changes are queued on ExecQueue, not applied right away.
				ExecQueue.me.PushTail(new ExecRoleChangePropertity(0, role, roleProperty, deita));
			}
		}
		
		public int AddBuff(int roleIndex, int buffid){
			var role = Battle.me.roles[roleIndex];
			if (role != null) {
				Buff buff = BuffFactory.New(buffid, null, null);
				role.AddBuff(buff);
			}
			// Returns 0 whether or not a buff was added.
			return 0;
		}
		
		public bool RemoveBuff(int roleIndex, int buffUid){
			var role = Battle.me.roles[roleIndex];
			if (role == null) {
				return false;
			}
			var buff = role.buffs.Find(r=>{return r.uid == buffUid;});
			if (buff == null) {
				return false;
			}
			role.RemoveBuff(buff, true);
			return true;
		}
	}
}
