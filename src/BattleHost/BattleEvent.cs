/*
 * Carries battle events to receivers through one FIFO operation queue in the BattleEventSystem
 * singleton, which holds registrations, unregistrations and posted events together. Nothing in
 * that queue takes effect until Update drains it, so a post sees only the receivers whose
 * registration was queued before it. Calling send skips the queue and fires at once to the
 * receivers already in the set. The event classes carry the subject role and extra data, and
 * IGetRole, IGetAttacker and IGetSkill let a handler read the role, attacker or skill without
 * knowing the concrete event class.
 */
using System.Collections.Generic;
using BattleInterface;

namespace BattleHost{
    using RoleProperty = BattleInterface.RoleProperty;
	///事件的描述信息
	class BattleEvent {
		BattleEventType type;
		public BattleEvent(BattleEventType type) {
			this.type = type;
		}
		public BattleEventType eventType {
			get {return type;}
		}
		/// <summary>
		/// Queued: listeners get the event only on the next Update, in order with pending
		/// registrations.
		/// </summary>
		public void post(){
			BattleEventSystem.me.postEvent(this);
		}
		/// <summary>
		/// Delivered immediately to the current receivers, skipping any registration still queued.
		/// </summary>
		public void send(){
			BattleEventSystem.me.sendEvent(this);
		}
	}

	///事件处理的操作
	class PostEvent : Operation {

		/// <summary>
		/// Wraps an event as an Operation so a posted event waits in operQueue in line with pending
		/// registrations.
		/// </summary>
		BattleEvent evt;
		public PostEvent(BattleEvent evt){
			this.evt = evt;
		}

		/// <summary>
		/// Fires to the receivers present when this operation is dequeued, not when the event was
		/// posted.
		/// </summary>
		public void Do(){
			BattleEventSystem.me.fireEvent(evt);
		}
	}

	///注册事件操作
	class RegistReceiver : Operation{

		EventReceiver receiver;

		public RegistReceiver(EventReceiver receiver){
			this.receiver = receiver;
		}
		public void Do(){
			// Receivers are a HashSet, so registering the same receiver twice has no effect.
			BattleEventSystem.me.receivers.Add(receiver);
		}
	}

	///反注册事件操作
	class UnrgistReceiver : Operation{

		EventReceiver receiver;

		public UnrgistReceiver(EventReceiver receiver){
			this.receiver = receiver;
		}
		public void Do(){
			// Unregistering a receiver that is not in the set does nothing.
			if(BattleEventSystem.me.receivers.Contains(receiver)){
				BattleEventSystem.me.receivers.Remove(receiver);
			}
		}
	}

	
	///事件系统
	class BattleEventSystem : Singleton<BattleEventSystem>{
		/// <summary>
		/// Operations enqueued by a receiver during Update are also processed in the same loop,
		/// until the queue is empty.
		/// </summary>
		Queue<Operation> operQueue = new Queue<Operation>();
		public Queue<BattleEvent> evtQueue = new Queue<BattleEvent>();
		public HashSet<EventReceiver> receivers = new HashSet<EventReceiver>();
		
		/// <summary>
		/// Replaces all three collections. Pending operations, including posted events not yet
		/// fired, are dropped, and every receiver must register again.
		/// </summary>
		public void Reset(){
			operQueue = new Queue<Operation>();
			evtQueue = new Queue<BattleEvent>();
			receivers = new HashSet<EventReceiver>();
		}
		/// <summary>
		/// A null receiver is queued and added here too. fireEvent skips null entries when it
		/// delivers.
		/// </summary>
		public void RegistReceiver(EventReceiver receiver){
			this.operQueue.Enqueue(new RegistReceiver(receiver));
		}
		
		/// <summary>
		/// A null receiver is ignored, and nothing is queued.
		/// </summary>
		public void UnRegistReceiver(EventReceiver receiver){
			if(receiver != null){
				this.operQueue.Enqueue(new UnrgistReceiver(receiver));
			}
		}
		
		/// <summary>
		/// Iteration order over a HashSet is not defined, so receivers must not depend on the order
		/// they are called in.
		/// </summary>
		public void fireEvent(BattleEvent evt){
			// A receiver that calls RegistReceiver or UnRegistReceiver inside onEvent only
			// enqueues an operation, so the set does not change while this loop runs.
			foreach(var e in receivers){
				if(e != null){
					e.onEvent(evt);
				}
			}
		}
		
		/// <summary>
		/// Runs operations in queue order. Example: queue Register A, then Post E, then Unregister
		/// A, and A receives E before it is removed. Queue Unregister A before Post E, and A never
		/// sees E.
		/// </summary>
		public void Update(){
			while(operQueue.Count != 0){
				var oper = operQueue.Dequeue();
				oper.Do();
			}
		}
		public void postEvent(BattleEvent evt){
			this.operQueue.Enqueue(new PostEvent(evt));
		}

		//直接发送事件（慎用）
		public void sendEvent(BattleEvent evt){
			// Fires at once through a throwaway PostEvent. Called from a handler, this runs nested
			// inside the current Update or fireEvent.
			var po = new PostEvent(evt);
			po.Do();
		}
	}
	
	/// <summary>
	/// Base for events about one role. GetRole returns that role to handlers that only see
	/// IGetRole.
	/// </summary>
	class BattleEvent_Role : BattleEvent, IGetRole{
		public Role role;
		
		public BattleEvent_Role(BattleEventType type, Role role) : base(type){
			this.role = role;
		}
		
		public Role GetRole(){
			return role;
		}
	}
	
	class BattleEvent_RoleBeCure : BattleEvent_Role, IGetAttacker {
		public BeCureData data;
		
		public BattleEvent_RoleBeCure(Role role, BeCureData data) : base(BattleEventType.RoleBeCure, role){
			this.data = data;
		}
		
		/// <summary>
		/// Reads through data, so an event built with null data throws NullReferenceException here.
		/// </summary>
		public Role GetAttacker() {
			return data.attacker;
		}
	}
	
	
	class BattleEvent_RoleBeDamage : BattleEvent_Role, IGetAttacker, IGetSkill {
		public BeDamageData data;
		
		public BattleEvent_RoleBeDamage(Role role, BeDamageData data) : base(BattleEventType.RoleBeDamage, role){
			this.data = data;
		}
		
		/// <summary>
		/// Reads through data, as the cure event does, so attacker and skill both need a non-null
		/// data.
		/// </summary>
		public Role GetAttacker() {
			return data.attacker;
		}
		
		public Skill GetSkill() {
			return data.skill;
		}
	}
	
	class BattleEvent_RoleBeHit : BattleEvent_Role, IGetAttacker, IGetSkill {
		public Role attacker;
		public Skill skill;
		public bool isFirstReleaseSkillHit = true;
		/// <summary>
		/// The last argument is stored as isFirstReleaseSkillHit.
		/// </summary>
		public BattleEvent_RoleBeHit(Role role, Role attacker, Skill skill, bool isFirstRelease):base(BattleEventType.RoleBeHit, role){
			this.skill = skill;
			this.attacker = attacker;
			this.isFirstReleaseSkillHit = isFirstRelease;
		}

        public Role GetAttacker()
        {
			return attacker;
		}
		
		public Skill GetSkill() {
			return skill;
		}
	}
	
	class BattleEvent_RoleDodge : BattleEvent_Role, IGetAttacker {
		public Role attacker;
		public BattleEvent_RoleDodge(Role role, Role attacker):base(BattleEventType.RoleDodge, role){
			this.attacker = attacker;
		}
		public Role GetAttacker() {
			return attacker;
		}
	}
	
	class BattleEvent_RoleReadyToDeath : BattleEvent_Role{
		public BattleEvent_RoleReadyToDeath(Role role) : base(BattleEventType.RoleReadyToDeath, role) {
		}
	}
	
	class BattleEvent_RoleBuffAttached : BattleEvent_Role {
		public Buff buff;
		public BattleEvent_RoleBuffAttached(BattleEventType type, Role role, Buff buff) : base(type, role){
			this.buff = buff;
		}
	}
	
	class BattleEvent_RoleBuffRemoved : BattleEvent_Role {
		public Buff buff;
		public bool isCanTriggerBuff;
		public BattleEvent_RoleBuffRemoved(Role role, Buff buff, bool isCanTriggerBuff = true) : base(BattleEventType.RoleBuffRemoved, role){
			this.buff = buff;
			this.isCanTriggerBuff = isCanTriggerBuff;
		}
	}
	
	class BattleEvent_RolePropertyChanged : BattleEvent_Role {
		public RoleProperty property;
		public GainLose gainlose;
		public long deita;
		public ChangePropertyByWayType waytype;
		public int casterrootIndex;
		public BattleEvent_RolePropertyChanged(Role role, RoleProperty property, GainLose gainlose ,long deita, ChangePropertyByWayType waytype, int casterrootIndex) : base(BattleEventType.RolePropertyChanged, role){
			this.property = property;
			this.gainlose = gainlose;
			this.deita = deita;
			this.waytype = waytype;
			this.casterrootIndex = casterrootIndex;
		}
	}
	
	class BattleEvent_RoleDeath : BattleEvent_Role , IGetAttacker{
		public Role killer;
		public BattleEvent_RoleDeath(Role role, Role killer) : base(BattleEventType.RoleDeath, role){
			this.killer = killer;
		}
		/// <summary>
		/// Exposes the killer through IGetAttacker, so handlers read it the same way as an
		/// attacker.
		/// </summary>
		public Role GetAttacker() {
			return this.killer;
		}
	}
	
	class BattleEvent_RoleStateChanged : BattleEvent_Role , IGetAttacker {
		public Role attacker;
		public RoleStatusChangeType changeType;
		public BuffStatusType status;
		public BattleEvent_RoleStateChanged(Role role, Role attacker ,RoleStatusChangeType changeType, BuffStatusType status) : base(BattleEventType.RoleStateChanged, role){
			this.attacker = attacker;
			this.changeType = changeType;
			this.status = status;
		}

		public Role GetAttacker()
		{
			return attacker;
		}
	}
	
	class BattleEvent_RoleShot : BattleEvent_Role{
		public Skill skill;
		public BattleEvent_RoleShot(Role role, Skill skill):base(BattleEventType.RoleShot, role){
			this.skill = skill;
		}
	}
	
	class BattleEvent_RoleMaskChanged : BattleEvent_Role{
		public RoleMask mask;
		public GainLose gainlose;
		public BattleEvent_RoleMaskChanged(Role role, RoleMask mask, GainLose gainlose):base(BattleEventType.RoleMaskChanged, role){
			this.mask = mask;
			this.gainlose = gainlose;
		}
	}

	class BattleEvent_RoleEnterBattle : BattleEvent_Role{
		public BattleEvent_RoleEnterBattle(Role role):base(BattleEventType.RoleEnterBattle, role){
		}
	}

	class BattleEvent_RoleLeaveBattle : BattleEvent_Role{
		public BattleEvent_RoleLeaveBattle(Role role):base(BattleEventType.RoleLeaveBattle, role){
		}
	}
	
	/// <summary>
	/// Flow events such as RoundStart and BanchOver carry no role or data beyond their type.
	/// </summary>
	class BattleEvent_Flow : BattleEvent{
		public BattleEvent_Flow(BattleEventType type):base(type){
			
		}
	}
	
	class BattleEvent_RoundStart : BattleEvent_Flow {
		public BattleEvent_RoundStart():base(BattleEventType.RoundStart){
			
		}
	}
	
	class BattleEvent_BanchOver : BattleEvent_Flow {
		public BattleEvent_BanchOver() : base(BattleEventType.BanchOver) {
		}
	}
	
	class  BattleEvent_Skill: BattleEvent{
		public BattleEvent_Skill(BattleEventType type):base(type){
		}
	}
	
	/// <summary>
	/// Holds role and skill as its own fields. It does not derive from BattleEvent_Role, so it
	/// offers no IGetRole.
	/// </summary>
	class BattleEvent_PreFireSkill:BattleEvent_Skill{
		public Role role;
		public Skill skill;
		
		public BattleEvent_PreFireSkill(Role role, Skill skill) : base(BattleEventType.PreFireSkill){
			this.role = role;
			this.skill = skill;
		}
	}
	
	class BattleEvent_PostFireSkill:BattleEvent_Skill{
		public Role role;
		public Skill skill;
		
		public BattleEvent_PostFireSkill(Role role, Skill skill) : base(BattleEventType.PostFireSkill){
			this.role = role;
			this.skill = skill;
		}
	}
	
	class BattleEvent_CallMonster : BattleEvent {
		
		public Role bossRole;
		/// <summary>
		/// Uses BattleEventType.CallMonsterDeath as its type and keeps the passed role in bossRole.
		/// </summary>
		public BattleEvent_CallMonster(Role role) : base(BattleEventType.CallMonsterDeath) {
			this.bossRole = role;
		}
	}
	
	/// <summary>
	/// Implements none of the getter interfaces, so a handler must cast to BattleEvent_Crit to read
	/// attacker and defender.
	/// </summary>
	class BattleEvent_Crit : BattleEvent {
		public Role attacker;
		public Role defender;
		public BattleEvent_Crit(Role attack, Role defend):base(BattleEventType.RoleCrit) {
			this.attacker = attack;
			this.defender = defend;
		}
	}
}
