/*
 * Holds the single running battle's state: the 18 role slots, the two camps, the attached
 * controllers and the turn order. Callers use Reset to clear everything, then InitBattle and
 * InitRoles to set up, and StartBattle to attach passive buffs. Each turn, ResetShotQueue and
 * GetShot decide who acts. EndBattle clears buffs and sets hasBattleOver, which GetBattleResult
 * needs before it returns a result. Several methods read the singleton Battle.me rather than this,
 * so they assume this instance is that singleton.
 */
using System.Collections.Generic;
using BattleInterface;
namespace BattleHost{
    using RoleProperty = BattleInterface.RoleProperty;
	class Battle : Singleton<Battle>{
		public BattleType battleType;
		public Role[] roles;
		public Camp[] camps;
		public BigSkillQueue inputQueue;
		public List<BattleController> controllers = new List<BattleController>();
		/// <summary>
		/// Role indexes in acting order, filled by ResetShotQueue and drained by GetShot.
		/// </summary>
		public Queue<int> shotQueue = new Queue<int>();
		public Dictionary<int, BattleRoleDamageStats> StatsHpList = new Dictionary<int, BattleRoleDamageStats>();		//战斗期间统计的每个角色伤害和治疗
		
		public bool hasInit;
		public bool hasOurCamp;
		public bool hasAnimyCamp;
		public bool hasOurCampInBattle;
		public bool hasAnimyCampInBattle;
		public bool hasOurCampReady;
		public bool hasAnimyCampReady;
		
		public bool hasBattleStart;
		public bool hasBattleOver;
		public bool replay;
		public bool isAutoBattle;
		public int step;
		public int buffStep;
		/// <summary>
		/// Starts at 1 after Reset. GetBattleResult reports it and, for the four auto-battle types,
		/// treats round 20 or later as a loss.
		/// </summary>
		public int round;
		/// <summary>
		/// Stamped on the OutAddRole and OutRemoveRole records pushed to ResultQueue.
		/// </summary>
		public long timer;
		public BattleTiredLevel tiredLevel;
		/// <summary>
		/// Makes new role and camp arrays, gives both camps the same roles array and makes a new
		/// controller list. The shot queue and every flag are cleared, so this must run before
		/// InitBattle and InitRoles.
		/// </summary>
		public void Reset(){
			battleType = BattleType.BattleType_None;
			tiredLevel = BattleTiredLevel.None;
			roles = new Role[18];
			camps = new Camp[2];
			camps[0] = new Camp(roles, 0);
			camps[1] = new Camp(roles, 1);
			controllers = new List<BattleController>();
			inputQueue = BigSkillQueue.me;
			shotQueue = new Queue<int>();
			hasInit = false;
			hasOurCamp = false;
			hasAnimyCamp = false;
			hasOurCampInBattle = false;
			hasAnimyCampInBattle = false;
			hasOurCampReady = false;
			hasAnimyCampReady = false;
			hasBattleStart = false;
			hasBattleOver = false;
			replay = false;
			isAutoBattle = false;
			step = 0;
			buffStep = 0;
			round = 1;
			timer = 0;
			this.StatsHpList.Clear();
		}
		/// <summary>
		/// Controllers are reset before roles, and empty slots are skipped.
		/// </summary>
		public void ResetStep(){
			foreach(var controller in controllers){
				controller.ResetStep();
			}
			foreach(var role in roles){
				if(role != null){
					role.ResetStep();
				}
			}
		}
		
		public void EndStep(){
		}
		
		public void InitBattle(InputData inputData){
			this.battleType = inputData.battleType;
			
			// These four types always run as auto battles, whatever the input asked for.
			// GetBattleResult checks the same four types for the round-20 rule.
			var iType = inputData.battleType;
			switch (iType)
			{
			case BattleType.BattleType_ArenaOnLine:
			case BattleType.BattleType_GuildMineAttack:
			case BattleType.BattleType_Jiewel_Capture:
			case BattleType.BattleType_Arena:
				inputData.isAutoBattle = true; 
				
				break;
			}	

			this.isAutoBattle = inputData.isAutoBattle;
			// Each controller is added to the list and registered with BattleEventSystem.
			// InitSpecialController then runs for the battle type, and hasInit is set only after
			// all of this.
			AttachController(new PursuitController());
			AttachController(GodAnimalController.me);
			AttachController(new BattleStatsController());
			this.InitSpecialController(inputData.battleType);
			this.hasInit = true;
		}
		
		public void StartBattle(){			
			this.ReleaseAllRolesPassiveSkill();
			this.hasBattleStart = true;
		}
		
		/// <summary>
		/// Clears buffs on every occupied slot before setting hasBattleOver, which unblocks
		/// GetBattleResult.
		/// </summary>
		public void EndBattle(){
			foreach(var role in roles){
				if(role != null){
					role.ClearBuff();
				}
			}
			this.hasBattleOver = true;
		}
		
		///释放所有角色被动技能
		public void ReleaseAllRolesPassiveSkill(){
			this.InitBuffs();
		}
		
		public void AttachController(BattleController controller){
			controllers.Add(controller);
			BattleEventSystem.me.RegistReceiver(controller);
		}
		
		public void DetachController(BattleController controller){
			controllers.Remove(controller);
			BattleEventSystem.me.UnRegistReceiver(controller);
		}
		
		public void ClearControllers(){
			// Works on a copy because DetachController removes from controllers, and changing a
			// List while a foreach runs over it throws InvalidOperationException.
			var ctrls = controllers.ToArray();
			foreach(var ctrl in ctrls){
				this.DetachController(ctrl);
			}
		}
		public void AddRole(Stations station, Role role){
			// Overwrites whatever role was in the slot and always reports an OutAddRole.
			roles[(int)station] = role;
			ResultQueue.me.PushOutBase(new OutAddRole(Battle.me.timer, role.roleIndex, role.data));
		}
		
		public void RemoveRole(Stations station){
			// Emits OutRemoveRole only when the slot was occupied, so removing an empty slot does
			// nothing.
			if(roles[(int)station] != null){
				roles[(int)station] = null;
				ResultQueue.me.PushOutBase(new OutRemoveRole(Battle.me.timer, (int)station));
			}
		}
		
		public void ProcessBuff()
		{
			foreach(var role in Battle.me.roles) {
				if (role != null) {
					role.OnStepChangeDealBuff();
				}
			}
			// Goes up once per call, not once per role.
			Battle.me.buffStep ++;
		}
		
		///初始化特殊控制器
		private void InitSpecialController(BattleType battleType){
			
		}
		
		///初始化角色
		public void InitRoles(InputData inputData){
			foreach(var kv in inputData.roles){
				// Input entries with a null value leave their slot empty. The dictionary key is
				// used both as the slot index and as the role's station.
				if(kv.Value != null){
					AddRole((Stations)kv.Key, new Role(kv.Value, (Stations)kv.Key));
				}
			}
		}
		
		///初始化阵营
		public void InitCamps(){
		}
		
		public void InitBuffs(){
			for(int i = 0; i < 18; i++){
				var r = roles[i];
				if(r != null && r.data != null){
					InitPassiveBuff(r);
				}
			}
		}
		public void InitPassiveBuff(Role r){
			if(r != null && r.data != null){
				// Animal roles, and bosses in WorldBoss or Trian battles, get buff 103 through
				// TryAddBuffById.
				if(r.isAnimal || (battleType == BattleType.BattleType_WorldBoss && r.data.IsBoss) || (battleType == BattleType.BattleType_Trian && r.data.IsBoss)){
					r.TryAddBuffById(103, 1);
				}
				//被动技能
				if(r.skill3 != null && r.skill3.data.BuffId != 0){
					BuffData bufData = Table.GetBuffData(r.skill3.data.BuffId);
					if (bufData != null) {
						Buff buff = BuffFactory.New(bufData, r, null, null);
						buff.TryAttach(r);
					}
				}
				if(r.skill4 != null && r.skill4.data.BuffId != 0){
					BuffData bufData = Table.GetBuffData(r.skill4.data.BuffId);
					if (bufData != null) {
						Buff buff = BuffFactory.New(bufData, r, null, null);
						buff.TryAttach(r);
					}
				}
				if(r.skill5 != null && r.skill5.data.BuffId != 0){
					BuffData bufData = Table.GetBuffData(r.skill5.data.BuffId);
					if (bufData != null) {
						Buff buff = BuffFactory.New(bufData, r, null, null);
						buff.TryAttach(r);
					}
				}
				if(r.skill6 != null && r.skill6.data.BuffId != 0){
					BuffData bufData = Table.GetBuffData(r.skill6.data.BuffId);
					if (bufData != null) {
						Buff buff = BuffFactory.New(bufData, r, null, null);
						buff.TryAttach(r);
					}
				}
			}
		}

		///重置技能排队
		public void ResetSkillQueue(){
			// Only slots 0 to 7 have ResetBanch called.
			for(int i = 0; i < 8; i++){
				var role = roles[i];
				if(role != null){
					role.ResetBanch();
				}
			}
		}

		///重置攻击顺序
		public void ResetShotQueue()
		{
			shotQueue.Clear();
			List <Role> listRoles = new List<Role> ();
			for(int i = 0; i < 18; i++){
				var r = roles[i];
				if(r != null) {
					listRoles.Add(r);
				}
			}
			// After sorting, the order of role indexes becomes the auto-attack order that GetShot
			// hands out.
			SortRoleListByType(listRoles);
			for(int i = 0; i < listRoles.Count; i++)
			{
				Role r = listRoles[i];
				shotQueue.Enqueue(r.roleIndex);
			}
		}

		///新先手值排序
		public static void SortRoleListByType(List <Role> listRoles, int iType = 0)
		{
			// Exchange sort: each pair (i, j) with j > i is swapped when the comparer returns a
			// positive value. iType 1 sorts by Hp; any other value sorts by Sp. Both comparers put
			// higher values first. For example, Sp 50 at i and Sp 80 at j swap, so the role with
			// 80 comes first.
			int iCount = listRoles.Count;
			if (iCount > 1) {
				for (int i = 0; i < iCount - 1; i ++) {	
					for (int j = i + 1; j < iCount; j ++) {
						Role r1 = listRoles[i];
						Role r2 = listRoles[j];
						int iCompare = 0;
						if(iType == 1) {
							iCompare = CompareRoleByHp(r1, r2);
						}
						else {
							iCompare = CompareRoleBySpNew(r1, r2);
						}

						if (iCompare > 0) {
							listRoles[i] = r2;
							listRoles[j] = r1;
						}
					}
				}
			}
		}

		public static int CompareRoleBySpNew(Role x, Role y)
		{
			int iResult = 0;
			if (x.data != null && y.data == null) {
				iResult = -1;
			}

			// Roles with null data sort after roles with data. Among roles with data, higher Sp
			// comes first, and equal Sp falls back to the lower roleIndex first. The result is 0
			// only when both Sp and roleIndex match.
			if (y.data == null) {
				iResult = -1;
			}
			else if (x.data == null) {
				iResult = 1;
			}
			else if (x.data.Sp < y.data.Sp) {
				iResult = 1;
			}
			else if (x.data.Sp > y.data.Sp) {
				iResult = -1;
			}
			else if (x.roleIndex < y.roleIndex) {
				iResult = -1;
			} 
			else if (x.roleIndex > y.roleIndex) {
				iResult = 1;
			}
			return iResult;
		}

		public static int CompareRoleByHp(Role x, Role y)
		{
			// Same ordering as CompareRoleBySpNew, but by Hp: the higher Hp goes first, null data
			// goes last, and ties go to the lower roleIndex.
			if (x.data != null && y.data == null) {
				return -1;
			}
			if (y.data == null) {
				return -1;
			}
			else if (x.data == null) {
				return 1;
			}
			else if (x.data.Hp < y.data.Hp) {
				return 1;
			}
			else if (x.data.Hp > y.data.Hp) {
				return -1;
			}
			else if (x.roleIndex < y.roleIndex) {
				return -1;
			} 
			else if(x.roleIndex > y.roleIndex) {
				return 1;
			}
			return 0;
		}
		
		public ShotData GetShot()
		{
			// Manual big-skill inputs always go before the automatic order and carry the chosen
			// skill index. Automatic shots use skill 0. The method returns null once both queues
			// are empty.
			if(this.inputQueue.Count > 0) {
				ShotData shot = new ShotData();
				ManualInputData input = this.inputQueue.Dequeue();
				shot.roleidx = input.Roleidx;
				shot.skillidx = input.Skillidx;
				shot.isManual = true;
				return shot;
			}
			else {
				if (this.shotQueue.Count > 0) {
					return new ShotData() {
						roleidx = this.shotQueue.Dequeue(),
						skillidx = 0,
						isManual = false
					};
				}
				return null;
			}
		}
		
		public void EnqueueInputData(ManualInputData inputData)
		{
			// Keeps at most one pending manual input per role, and later duplicates are dropped.
			if (!this._ContainInputData(inputData.Roleidx)) {
				this.inputQueue.Enqueue(inputData);
			}
		}
				
		private bool _ContainInputData(int roleIndex)
		{
			return (this.inputQueue._ContainInputData(roleIndex));
		}
		
		///获取战斗星级。（0星、1星、2星、3星）
		public int GetBattleStar(){
			int alive = 0;
			int total = 0;
			// Counts only slots 0 to 5. Stars are 3 minus the number of fallen roles in that
			// range, with a floor of 1, and 0 when none are alive. For example, 5 roles with 3
			// alive gives 3 - 2 = 1 star, and 5 roles with 2 alive also gives 1.
			for(int i = 0; i < 6; i++){
				var role = roles[i];
				if(role != null){
					total++;
					if(role.isAlive){
						alive++;
					}
				}
			}
			int star = (total - alive);
			star = (3 - star <= 0)?1:3-star;
			if(alive == 0){
				return 0;
			}else{
				return star;
			}
		}
		
		public BattleResult GetBattleResult(){
			if(!this.hasBattleOver){
				return null;
			}
			var battleResult = new BattleResult();
			battleResult.star = Battle.me.GetBattleStar();
			// A battle is a win whenever at least one role in slots 0 to 5 is alive.
			battleResult.winlose = (battleResult.star == 0)? false :true;
			battleResult.totalRounds = Battle.me.round;
			battleResult.totalSteps = Battle.me.step;
			battleResult.totalExecSteps = ExecQueue.me.counter;
			for(int i = 0; i < 18; i++){
				var role = Battle.me.roles[i];
				if(role != null){
					battleResult.roles.Add(i, role.data);
				}
			}

			foreach (var kv in Battle.me.StatsHpList) {
				battleResult.battlestats.StatsHpList.Add(kv.Value);
			}			
			// An ExecQueue counter above 10000 or more than 1000 steps marks the result with
			// StepOverflow, but the other fields are still filled in.
			if (ExecQueue.me.counter > 10000 || Battle.me.step > 1000) {
				battleResult.errorCode = ErrorCode.StepOverflow;
			}
			var iType = this.battleType;
			switch (iType)
			{
			case BattleType.BattleType_ArenaOnLine:
			case BattleType.BattleType_GuildMineAttack:
			case BattleType.BattleType_Jiewel_Capture:
			case BattleType.BattleType_Arena:
				
				if (Battle.me.round >= 20) {
					battleResult.winlose = false;
				}
				
				break;
			}	
			return battleResult;
		}
		
		///是否PVP战斗
		public bool IsPVPBattle(){
			switch(this.battleType){
			case BattleType.BattleType_EscortLand:
			case BattleType.BattleType_EscortShip:
			case BattleType.BattleType_KOF:
			case BattleType.BattleType_ArenaOnLine:
			case BattleType.BattleType_GuildMineAttack:
			case BattleType.BattleType_Jiewel_Capture:
			case BattleType.BattleType_Arena:
				return true;
			default:
				return false;
			}
		}

		public void ResetRound()
		{
			// In PVE battles the monsters toggle IsRoundBig each round: true on odd rounds, false on
			// even; PveBattleController.CheckReleaseMonsterSkill reads it.
			if (this.battleType == BattleType.BattleType_None) {
				bool isOdd = (round % 2) == 1;
				for (int i = (int)Stations.MonsterIndex0; i <= (int)Stations.MonsterIndex5; i++) {
					Role r = Battle.me.roles[i];
					if(r != null)
					{
						r.IsRoundBig = isOdd;
					}
				}	
			}
		}

		public long CheckBattleTired(RoleProperty roleProperty, long deita)
		{
			long iDeita = deita;
			// Only Hp losses are scaled, and only in the seven PvP types. The same types as
			// IsPVPBattle are listed again here, so changing one list does not change the other.
			if (iDeita < 0 && roleProperty == RoleProperty.Hp) {
				switch (Battle.me.battleType)
				{
				case BattleType.BattleType_EscortLand:
				case BattleType.BattleType_EscortShip:
				case BattleType.BattleType_KOF:
				case BattleType.BattleType_ArenaOnLine:
				case BattleType.BattleType_GuildMineAttack:
				case BattleType.BattleType_Jiewel_Capture:
				case BattleType.BattleType_Arena:
					if (tiredLevel == BattleTiredLevel.TiredLevelOne) {
						// Integer arithmetic truncates toward zero: -100 becomes -150, and -7
						// becomes -105 / 10 = -10. Level two doubles the loss and level three
						// triples it.
						iDeita = iDeita * 15 / 10;
					}
					else if (tiredLevel == BattleTiredLevel.TiredLevelTwo) {
						iDeita = iDeita * 2;
					}
					else if (tiredLevel == BattleTiredLevel.TiredLevelThree) {
						iDeita = iDeita * 3;
					}	
					break;
				}	
			}
			return iDeita;
		}
	}

	class BeDamageData {
		public Role attacker;
		public Skill skill;
		public long damage;
		public FlyStatus flyStatus;
		public bool isFirstHit = true;
		public bool isLastHit = true;
		public bool isCritical = false;
	}
	
	class BeHitData{
		public Role attacker;
		public Skill skill;
		public bool isFirstHit = true;
		public bool isLastHit = true;
	}
	
	class BeCureData{
		public Role attacker;
		public Skill skill;
		public long cure;
	}
	
	class SkillProcessData{
		public Role attacker;
		public Skill skill;
		public Role[] skillTargets;
		public Role[] damageTargets;
		public Role[] buffTargets;
		public bool isPassiveSkillAttack = false;
		public bool isNeedToChangeMp = true;
	}
	
	class ShotData {
		public int roleidx;
		public int skillidx;
		public bool isManual;
	}
}
