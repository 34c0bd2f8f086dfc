/*
 * Models one combatant in a battle simulation: its stats, its skills keyed by slot, its buffs and
 * modifiers, and the checks that decide what it may do. The constructor copies the RoleData,
 * builds expression groups from a skill script and only then fills the skill slots, because
 * pursuit setup reads those groups. During a fight every stat change runs through
 * TryChangePropertity and then ChangePropertity. That pushes an output record to the ResultQueue
 * singleton, posts a battle event and, for Hp, runs CheckDeath. CheckDeath schedules the death
 * rather than applying it, and Death later clears buffs, zeroes Hp and marks the role dead.
 */
namespace BattleHost {
    using RoleProperty = BattleInterface.RoleProperty;

    using BattleInterface;
    using System.Collections.Generic;

    /// <summary>
    /// Each role reports to the battle through two channels: BattleEvent objects posted to
    /// registered receivers, and Out records pushed to the ResultQueue singleton, stamped with the
    /// battle timer.
    /// </summary>
    internal class Role {

        /// <summary>
        /// originaldata is written only in the constructor, while data takes every change made by
        /// ChangePropertity, so originaldata keeps the values the role started with.
        /// </summary>
        public RoleData originaldata;
        public RoleData data;
        /// <summary>
        /// Slot keys used in this class: 0 to 2 for active skills, 3 and 4 for passives, 5 and 6
        /// for god passives, 7 and 8 for pursuit skills, and 10 for the death skill.
        /// </summary>
        public Dictionary<int, Skill> skills;
        public List<Buff> buffs;
        public List<RoleModifier> modifiers;
        public ExpGroupSet expGroupSet;
        /// <summary>
        /// These hold pursuit data of types 1 and 2 when expression group 7 exists; they are not
        /// Skill objects and never enter skills.
        /// </summary>
        public BattleInterface.PursuitSkillData pusuit1, pusuit2;
        public Stations statioin;
        /// <summary>
        /// Bit set of RoleMask flags; change it through SetMask and ClearMask so that a
        /// RoleMaskChanged event is posted.
        /// </summary>
        public int mask;
        bool _isInBattle = true;
        /// <summary>
        /// Cursor into data.SkillSeq, advanced by SelectNextSkill and reset to 0 by ResetBanch.
        /// </summary>
        int currentSkillIndex;
        public bool isRemoved;
        /// <summary>
        /// Set by CheckDeath when a non-final skill hit leaves Hp at 0; CanDodge and CanBeHitFly
        /// already refuse while isDeath is still false.
        /// </summary>
        public bool isDeath1; //---是否将要死亡
        public bool isDeath; //---是否已死亡
        public FlyStatus flyStatus;
        public bool hasSkilled;
        public Role killer;
        /// <summary>
        /// Built with time 0 in the constructor; CheckDeath moves it to the current battle timer
        /// with ChangeTime when the role should die.
        /// </summary>
        public ExecRoleToDeath excToDeath;
        /// <summary>
        /// Index into data.SkillScript; 0 at construction and replaced by SwitchScirpt.
        /// </summary>
        int iChangeScript = 0;
        bool bIsSpecialBoss = false;//---是否是战神关卡的BOSS
        public bool bIsLastHit = true;//---是否是最后一击
        bool m_bIsRoundBig = false; //---被击退
        bool m_bIsAidProtection;//---血包保护的角色，将敌方Buff转移后，额外产生的特性
        /// <summary>
        /// TryChangePropertity refuses positive Mp deltas for roles whose data.Id appears in this
        /// list.
        /// </summary>
        List<int> CantChangeMpIds = new List<int>() { 30041, 30061, 30071, 30091, 30101, };

        /// <summary>
        /// Integer division maps stations to camps: 0 to 8 give camp 0 (8 * 2 / 18 = 0), and 9 to
        /// 17 give camp 1 (9 * 2 / 18 = 1). foeCamp takes the other of the two entries.
        /// </summary>
        public Camp camp { get { return Singleton<Battle>.me.camps[((int)statioin) * 2 / 18]; } }
        public Camp foeCamp { get { return Singleton<Battle>.me.camps[1 - ((int)statioin * 2 / 18)]; } }
        /// <summary>
        /// The slot accessors return null for an empty slot instead of throwing.
        /// </summary>
        public Skill skill0 { get { return skills.ContainsKey(0) ? skills[0] : null; } }
        public Skill skill1 { get { return skills.ContainsKey(1) ? skills[1] : null; } }
        public Skill skill2 { get { return skills.ContainsKey(2) ? skills[2] : null; } }
        public Skill skill3 { get { return skills.ContainsKey(3) ? skills[3] : null; } }
        public Skill skill4 { get { return skills.ContainsKey(4) ? skills[4] : null; } }
        public Skill skill5 { get { return skills.ContainsKey(5) ? skills[5] : null; } }
        public Skill skill6 { get { return skills.ContainsKey(6) ? skills[6] : null; } }
        /// <summary>
        /// The as cast makes a slot that holds some other Skill type read as null; deathSkill at
        /// slot 10 behaves the same way.
        /// </summary>
        public PursuitSkill pursuit3 { get { return skills.ContainsKey(7) ? skills[7] as PursuitSkill : null; } }
        public PursuitSkill pursuit4 { get { return skills.ContainsKey(8) ? skills[8] as PursuitSkill : null; } }
        public DeathSkill deathSkill { get { return skills.ContainsKey(10) ? skills[10] as DeathSkill : null; } }
        public bool isAlive { get { return !isDeath; } }
        public bool isInBattle { get { return _isInBattle; } }
        /// <summary>
        /// By the camp formula, station 6 is in camp 0 and station 15 is in camp 1, so each camp
        /// has one such station.
        /// </summary>
        public bool isAnimal { get { return roleIndex == 6 || roleIndex == 15; } }

        //-----------------------------//
        public int roleIndex { get { return (int)statioin; } }
        /// <summary>
        /// Assigning true pushes an OutSpeciallBoss record each time, even when the flag is already
        /// true; assigning false only stores the value.
        /// </summary>
        public bool isSpecialBoss
        {
            get { return bIsSpecialBoss; }
            set
            {
                if (value == true)
                {
                    OutSpeciallBoss outSpecialBoss = new OutSpeciallBoss();
                    outSpecialBoss.roleIndex = roleIndex;
                    outSpecialBoss.time = Singleton<Battle>.me.timer;
                    Singleton<ResultQueue>.me.PushOutBase(outSpecialBoss);
                }
                bIsSpecialBoss = value;
            }
        }
        //-----------------------------//

        public Role(RoleData data, Stations statioins) {
            // With null data only the station is stored, so skills, buffs, modifiers and
            // expGroupSet stay null and _isInBattle keeps its initial true.
            this.statioin = statioins;

            if (data == null) {
                return;
            }
            skills = new Dictionary<int, Skill>();
            this.excToDeath = new ExecRoleToDeath(0, this);
            this.buffs = new List<Buff>();
            this.modifiers = new List<RoleModifier>();

            //初始化角色掩码，ModelVisible：默认角色骨骼模型视野可见；ShowBuffEffect：默认角色显示BUFF特效；其他的角色属性掩码需要各自模块设定值
            this.mask = 0;
            // The mask is built through SetMask so that each initial bit posts its own Gain event.
            this.SetMask(RoleMask.ShowBuffEffect);
            this.SetMask(RoleMask.ModelVisible);

            //全部角色默认开启 SetKillReward 和 SetDamageReward
            AddModifier(new RoleModifier_KillReward(this));
            AddModifier(new RoleModifier_DamageReward(this));

            if (isAnimal == true) {
                AddModifier(new RoleModifier_GodGainEfb(this));
            }

            this.data = (RoleData)Utils.DeepCopy(data);
			this.originaldata = (RoleData)Utils.DeepCopy(data);
            // This must come before InitSkills: InitPursuitSkill reads expression groups 7, 8 and
            // 13 from expGroupSet.
            this.expGroupSet = new ExpGroupSet(this, data.SkillScript[iChangeScript]);
			// Until EnterBattle is called, CanAttack and CanBeTarget both return false.
			this._isInBattle = false;
			this.InitSkills();

		}

        public void EnterBattle() {
            // The flag is set before the event is posted, so any receiver that reads isInBattle
            // sees true.
            this._isInBattle = true;
            new BattleEvent_RoleEnterBattle(this).post();

            OutRoleEnterBattle outRoleEnterBattle = new OutRoleEnterBattle(Singleton<Battle>.me.timer, this.roleIndex);
            Singleton<ResultQueue>.me.PushOutBase(outRoleEnterBattle);

        }

        public void LeaveBattle() {
            this._isInBattle = false;
            new BattleEvent_RoleLeaveBattle(this).post();

            OutRoleLeaveBattle outRoleLeaveBattle = new OutRoleLeaveBattle(Singleton<Battle>.me.timer, this.roleIndex);
            Singleton<ResultQueue>.me.PushOutBase(outRoleLeaveBattle);
        }

        public void SetMask(RoleMask mask) {
            // The Gain event is posted even if the bit was already set, and ClearMask posts Lose
            // even if it was clear.
            this.mask |= (int)mask;
            new BattleEvent_RoleMaskChanged(this, mask, GainLose.Gain).post();
        }

        public void ClearMask(RoleMask mask) {
            this.mask &= ~(int)mask;
            new BattleEvent_RoleMaskChanged(this, mask, GainLose.Lose).post();
        }

        public bool TestMask(RoleMask mask) {
            // Returns true if any bit of the given mask is set, not only when all of them are.
            return 0 != (this.mask & (int)mask);
        }

        /// <summary>
        /// Slots 0 to 4 are filled first. InitDeathSkill runs last because it inspects skill3 and
        /// skill4.
        /// </summary>
        public void InitSkills() {
            this.AddSkill(this.data.Skill0, 0);
            this.AddSkill(this.data.Skill1, 1);
            this.AddSkill(this.data.Skill2, 2);
            this.AddSkill(this.data.Skill3, 3, true);
            this.AddSkill(this.data.Skill4, 4, true);

            this.InitGodPassiveSkill();
            this.InitPursuitSkill();
            this.InitDeathSkill();
        }

        void InitGodPassiveSkill() {
            InitGodPassiveSkill(this.data.GodSkill0, 5);
            InitGodPassiveSkill(this.data.GodSkill1, 6);
        }

        /// <summary>
        /// A zero id, a missing table entry or an occupied slot leaves the slot unchanged.
        /// </summary>
        public void InitGodPassiveSkill(int skillid, int index) {
            if (skillid == 0) {
                return;
            }

            SkillData godskilldata = Table.GetGodPassiveSkillData(skillid);
            if (godskilldata == null) {
                return;
            }

            if (this.skills.ContainsKey(index)) {
                return;
            }

            SkillData skilldata = Table.GetGodPassiveSkillData(skillid);
            if (skilldata == null) {
                return;
            }

            Skill skill = new Skill(skilldata, this, index);
            this.AddSkill(skill);
        }

        /// <summary>
        /// Returns null for id 0, for an occupied slot or when the table has no entry. So the first
        /// skill for a slot wins here, while AddSkill(Skill) overwrites. With passive set, the data
        /// comes from the passive skill table.
        /// </summary>
        public Skill AddSkill(int skillid, int index, bool passive = false) {
            if (skillid == 0) {
                return null;
            }

            if (this.skills.ContainsKey(index)) {
                return null;
            }

            SkillData skilldata = passive == true ? Table.GetPassiveSkillData(skillid) : Table.GetSkillData(skillid);
            if (skilldata == null) {
                return null;
            }

            Skill skill = new Skill(skilldata, this, index);
            this.AddSkill(skill);
            return skill;
        }

        public void AddSkill(Skill skill) {
            this.skills[skill.index] = skill;
        }

        public void RemoveSkill(int index) {
            this.skills.Remove(index);
        }

        /// <summary>
        /// Removes the entry at index, then stores the new skill under its own skill.index, which
        /// may differ. The output record carries index.
        /// </summary>
        public void ChangeSkill(int index, Skill skill) {
            this.skills.Remove(index);
            this.skills[skill.index] = skill;

            Singleton<ResultQueue>.me.PushOutBase(new OutChangeSkill(Singleton<Battle>.me.timer, this.roleIndex, index, skill.data));
        }

        /// <summary>
        /// The requested index is stored and reported even when out of range; in that case the
        /// groups are built from script 0. Example: with 3 scripts, a request for 5 builds from
        /// script 0 while iChangeScript stays 5. Only skills 0 to 2 refresh their script.
        /// </summary>
        public void SwitchScirpt(int iCurChangleScript) {
            iChangeScript = iCurChangleScript;
            Singleton<ResultQueue>.me.PushOutBase(new OutRoleSwitchScript(Singleton<Battle>.me.timer, this.roleIndex, iCurChangleScript));

            string strCurscript = string.Empty;
            if (iChangeScript < this.data.SkillScript.Length)
            {
                strCurscript = this.data.SkillScript[iChangeScript];
            }
            else
            {
                strCurscript = this.data.SkillScript[0];
            }
            this.expGroupSet = new ExpGroupSet(this, strCurscript);

            if (this.skill0 != null)
            {
                this.skill0.RefreshScript();
            }
            if (this.skill1 != null)
            {
                this.skill1.RefreshScript();
            }
            if (this.skill2 != null)
            {
                this.skill2.RefreshScript();
            }
        }

        public Skill GetSkill(int index) {
            if (skills.ContainsKey(index)) {
                return skills[index];
            }

            return null;
        }

        /// <summary>
        /// Follows the skill's BuffId to that buff's ReleaseSkillId and returns the pair (release
        /// skill id, buff id) only when the released skill has type Death; otherwise null.
        /// </summary>
        public Pair<int, int> GetDeathSkillId(Skill skill) {
            if (skill != null && skill.data.BuffId != 0) {
				BuffData buffData = Table.GetBuffData(skill.data.BuffId);
                if (buffData.ReleaseSkillId != 0) {
                    SkillData skillData = Table.GetSkillData(buffData.ReleaseSkillId);
                    if (skillData != null && skillData.Type == SkillType.Death) {
                        return new Pair<int, int>(buffData.ReleaseSkillId, skill.data.BuffId);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// skill4 is consulted only when skill3 yields no death skill.
        /// </summary>
        public Pair<int, int> GetDeathSkillId() {
            Pair<int, int> id = this.GetDeathSkillId(this.skill3);
            if (id == null) {
                id = this.GetDeathSkillId(this.skill4);
            }
            return id;
        }

        public void InitDeathSkill() {
            Pair<int, int> deathSkillId = this.GetDeathSkillId();
            if (deathSkillId != null) {
                SkillData skillData = Table.GetSkillData(deathSkillId.first);
                BuffData buffData = Table.GetBuffData(deathSkillId.second);
                // The death skill always goes to slot 10 through AddSkill(Skill), which replaces
                // any existing entry.
                DeathSkill deathSkill = new DeathSkill(skillData, buffData, this, 10);
                this.AddSkill(deathSkill);
            }
        }

        public void InitPursuitSkill()
        {
            this.InitPursuitSkill(this.data.Pursuit0);
            this.InitPursuitSkill(this.data.Pursuit1);
        }

        /// <summary>
        /// Skipped for id 0, for a missing table entry, or while data.Level is below the pursuit's
        /// OpenLevel.
        /// </summary>
        public void InitPursuitSkill(int skillid)
        {
            if (skillid == 0)
            {
                return;
            }
            BattleInterface.PursuitSkillData PursuitData = Table.GetPursuitSkillData(skillid);
            if (PursuitData == null) {
                return;
            }
            if (this.data.Level < PursuitData.OpenLevel)
            {
                return;
            }

            // True when expression group 7 exists.
            bool bIsEfb = this.expGroupSet.Get(7) == null ? false : true;

            if (PursuitData.SkillType == 1 && bIsEfb == true)
            {
                this.pusuit1 = PursuitData;
            }
            else if (PursuitData.SkillType == 2 && bIsEfb == true){
                this.pusuit2 = PursuitData;
            }
            else {
                // This local shadows the field of the same name. Type 3 maps to slot 7. Every
                // other type maps to slot 8, including types 1 and 2 when group 7 is absent.
                int currentSkillIndex = PursuitData.SkillType == 3 ? 7 : 8;
                //复制一个Skill0
                SkillData skillData = Table.GetSkillData(this.data.Skill0);
                skillData.BufferTargetCamp = TargetCamp.FollowSkill;
                PursuitSkill s = new PursuitSkill(skillData, PursuitData, this, currentSkillIndex);

                // The thousands part of the buff id is kept and the level, capped at 80 by
                // Mathf.ClampMax, is added. Example: Buff 12345 at level 95 gives 12000 + 80 =
                // 12080; Buff 0 gives 0.
                s.buffId = PursuitData.Buff > 0 ? (PursuitData.Buff / 1000 * 1000) + Mathf.ClampMax(this.data.Level, 80) : 0;

                // Slot 7 needs expression group 8 and slot 8 needs group 13; without the matching
                // group the built skill is discarded.
                bool bIsAmbush = this.expGroupSet.Get(8) == null ? false : true;
                if (currentSkillIndex == 7 && bIsAmbush == true)
                {
                    this.AddSkill(s);
                }
                if (currentSkillIndex == 8 && this.expGroupSet.Get(13) != null)
                {
                    this.AddSkill(s);
                }
            }
        }

        public void ResetStep() {
            // These flags last one step; m_bIsAidProtection is cleared here, so the extra immunity
            // in GetDamageImmune applies only until the next reset.
            this.hasSkilled = false;
            this.flyStatus = FlyStatus.Normal;
			this.m_bIsAidProtection = false;
        }

        public void ResetBanch() {
            this.currentSkillIndex = 0;
        }

        public Skill SelectNextSkill() {
            // Reads the entry at the cursor, then wraps the cursor to 0 after the last entry.
            // Example with SkillSeq {1, 2}: the first call reads 1 and returns skill0 if usable.
            // The second reads 2 and returns skill1 if CanUseSmallSkill, else falls back to
            // skill0. Returns null when nothing is usable.
            int index = this.data.SkillSeq[this.currentSkillIndex++];
            if (this.currentSkillIndex >= this.data.SkillSeq.Length) {
                this.currentSkillIndex = 0;
            }

            if (index == 2 && this.CanUseSmallSkill()) {
                return this.skill1;
            }else {
                if (this.CanUseNormalSkill()) {
                    return this.skill0;
                }
            }
            return null;
        }

        public bool CanAttack()
        {
            // Needs Hp above 0, the role in battle, and none of the eight listed buff types
            // present.
            return ((this.data.Hp > 0) && this.isInBattle
                && (this.HasBuffOfType(BuffStatusType.Frozen) == false)
                && (this.HasBuffOfType(BuffStatusType.Stagger) == false)
                && (this.HasBuffOfType(BuffStatusType.ShiHua) == false)
                && (this.HasBuffOfType(BuffStatusType.Lifting) == false)
                && (this.HasBuffOfType(BuffStatusType.Shufu) == false)
                && (this.HasBuffOfType(BuffStatusType.BianYang) == false)
				&& (this.HasBuffOfType(BuffStatusType.DingShen) == false) 
				&& (this.HasBuffOfType(BuffStatusType.JinGu) == false) 
				);
        }

        /// <summary>
        /// Beyond the death and buff checks, the role must have expression group 11; without it the
        /// role never flies.
        /// </summary>
        public bool CanBeHitFly() {
            if (this.isDeath) {
                return false;
            }
            
            if (this.isDeath1) {
                return false;
            }

            if (this.isAnimal) {
                return false;
            }

            if (this.HasBuffOfType(BuffStatusType.Frozen)) {
                return false;
            }

            if (this.HasBuffOfType(BuffStatusType.ShiHua)) {
                return false;
            }

            if (this.HasBuffOfType (BuffStatusType.Shufu)) {
                return false;
            }

			if (this.HasBuffOfType (BuffStatusType.DingShen)) {
				return false;
			}

            var groups = this.expGroupSet.groups;
            if (groups.ContainsKey(11) == false) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The Mp rule allows a cast while DeitaMp plus current Mp stays at or above zero. Example:
        /// Mp 30 with DeitaMp -50 gives -20 and refuses; DeitaMp -30 gives 0 and allows.
        /// </summary>
        public bool CanUseNormalSkill() {
            if (this.isDeath) {
                return false;
            }

            if (this.skill0 == null) {
                return false;
            }

            if (this.CanAttack() == false) {
                return false;
            }

            //能量小于0，不允许释放
            if ((this.skill0.data.DeitaMp + this.data.Mp) < 0) {
                return false;
            }

            return true;
        }

        public bool CanUseSmallSkill() {
            if (this.isDeath) {
                return false;
            }

            if (this.skill1 == null) {
                return false;
            }

            if (this.CanAttack() == false) {
                return false;
            }

            // Silent blocks the small and big skills but not the normal skill.
            if (this.HasBuffOfType(BuffStatusType.Silent)) {
                return false;
            }

            if ((this.skill1.data.DeitaMp + this.data.Mp) < 0) {
                return false;
            }

            return true;
        }

        public bool CanUseBigSkill() {
            if (this.isDeath) {
                return false;
            }

            if (this.skill2 == null) {
                return false;
            }

            if (this.CanAttack() == false) {
                return false;
            }

			if (this.HasBuffOfType (BuffStatusType.Silent)) {
				return false;
			}

            //能量小于0，不允许释放
            if ((this.skill2.data.DeitaMp + this.data.Mp) < 0) {
                return false;
            }

            return true;
        }

        public bool CanTriggerDeathSkill()
        {
            // A death skill exists only in slot 10, and BianYang blocks it even then.
            if (this.deathSkill == null) {
                return false;
            }

            if (this.HasBuffOfType(BuffStatusType.BianYang)) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike CanBePhysicDamage and CanBeMagicDamage, this also refuses once the role is dead.
        /// </summary>
        public bool CanBeDamage() {
            if (this.isDeath) {
                return false;
            }

            if (this.HasBuffOfType(BuffStatusType.Invincible)) {
                return false;
            }

            return true;
        }

        public bool CanDodge() {
            // Once a non-final hit has marked the role as dying, it can no longer dodge.
            if (this.isDeath1) {
                return false;
            }

            return true;
        }

        public bool CanDodge(Skill skill) {
            return true;
        }

        public bool CanBePhysicDamage() {
            if (this.HasBuffOfType(BuffStatusType.Invincible)) {
                return false;
            }

            if (this.HasBuffOfType(BuffStatusType.PhyImmune)) {
                return false;
            }

            return true;
        }

        public bool CanBeMagicDamage() {
            if (this.HasBuffOfType(BuffStatusType.Invincible)) {
                return false;
            }

            if (this.HasBuffOfType(BuffStatusType.MagImmune)) {
                return false;
            }
			return true;
        }

        public bool CanBeCure() {
            if (this.HasBuffOfType(BuffStatusType.JinLiao)) {
                return false;
            }

            return true;
        }

        public bool CanRecoveryMp() {
            return !this.HasBuffOfType(BuffStatusType.Sealed);
        }

        /// <summary>
        /// All three must hold: alive, not removed and in battle.
        /// </summary>
        public bool CanBeTarget() {
            if (this.isDeath) {
                return false;
            }

            if (this.isRemoved) {
                return false;
            }

            if (this.isInBattle == false) {
                return false;
            }

            return true;
        }

        public bool CanChangePropertity() {
            if (this.isDeath) {
                return false;
            }

            return true;
        }

        //-----------------------------------------------
        //Buff相关
        //-----------------------------------------------

        public void OnStepChangeDealBuff() {
            // Count is read on every pass, so buffs appended during onStep are stepped in the same
            // call. Null slots left by RemoveBuff are skipped.
            for (int i = 0; i < buffs.Count; i++) {
                if (buffs[i] != null)
                {
                    buffs[i].onStep();
                }

            }
        }

        public void AddModifier(RoleModifier modifier) {
            // Each modifier is registered as an event receiver; RemoveModifier must be used so it
            // is unregistered as well.
            this.modifiers.Add(modifier);
            Singleton<BattleEventSystem>.me.RegistReceiver(modifier);
        }

        public void RemoveModifier(RoleModifier modifier) {
            this.modifiers.Remove(modifier);
            Singleton<BattleEventSystem>.me.UnRegistReceiver(modifier);
        }

        public void UpdateBuffs() {
            // This is the only place null slots are dropped. It walks backwards so RemoveAt never
            // shifts an entry not yet visited.
            for (int i = this.buffs.Count - 1; i >= 0; i--) {
                if (this.buffs[i] == null) {
                    this.buffs.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Order matters: suffer is set before the buff joins the list and is registered. The
        /// attach event and any state change event are posted, then the output record. OnAttached
        /// runs last.
        /// </summary>
        public void AddBuff(Buff buff) {
            if (buff == null) {
                return;
            }

            //清心妙果规则
            if ((buff.data.Id >= 905001 && buff.data.Id <= 905080) || (buff.data.Id >= 9050011 && buff.data.Id <= 9050801))
            {
                // The count is taken before this buff is added. With five copies present the sixth
                // is accepted (5 is not above 5), and a seventh is refused.
                if (FindBuffCountById(buff.data.Id) > 5)
                {
                    return;
                }
            }
            //清心妙果规则

            bool lastStatus = HasBuffOfType(buff.type);

            // lastStatus was taken before adding, so the state change event fires only when this
            // is the first buff of its status type.
            buff.suffer = this;
            this.buffs.Add(buff);
            Singleton<BattleEventSystem>.me.RegistReceiver(buff);
            new BattleEvent_RoleBuffAttached(BattleEventType.RoleBuffAttached, this, buff).post();

            bool currentStatus = HasBuffOfType(buff.type);
            if(buff.type != BuffStatusType.None && lastStatus != currentStatus) {
                new BattleEvent_RoleStateChanged(this, buff.caster, currentStatus ? RoleStatusChangeType.Add : RoleStatusChangeType.Remove, buff.type).post();
            }

            OutBuffChanged outBuffChanged = new OutBuffChanged();
            outBuffChanged.roleIndex = this.roleIndex;
            outBuffChanged.time = Singleton<Battle>.me.timer;
            outBuffChanged.gainlose = GainLose.Gain;
            outBuffChanged.buffid = buff.data.Id;
            outBuffChanged.uid = buff.uid;
            Singleton<ResultQueue>.me.PushOutBase(outBuffChanged);

            buff.OnAttached(this);
        }

        /// <summary>
        /// The slot is set to null instead of being removed, so indices held by loops over buffs
        /// stay valid; UpdateBuffs compacts later. A buff not found in the list is ignored without
        /// events.
        /// </summary>
        public void RemoveBuff(Buff buff, bool isCanTriggerBuff = true) {
            if (buff == null) {
                return;
            }

            bool lastStatus = this.HasBuffOfType(buff.type);

            int index = FindBuffIndex(buff);
            if (index == -1) {
                return;
            }

            // The removal event is posted and the buff unregistered while it still sits in its
            // slot.
            new BattleEvent_RoleBuffRemoved(this, buff, isCanTriggerBuff).post();
            Singleton<BattleEventSystem>.me.UnRegistReceiver(buff);

            this.buffs[index] = null;
            // After nulling, HasBuffOfType sees only the remaining buffs, so a Remove state event
            // fires only when the last buff of this type leaves.
            bool currentStatus = this.HasBuffOfType(buff.type);
            if (buff.type != BuffStatusType.None && lastStatus != currentStatus) {
                new BattleEvent_RoleStateChanged(this, buff.caster, currentStatus ? RoleStatusChangeType.Add : RoleStatusChangeType.Remove, buff.type).post();
            }

            if (buff.type != BuffStatusType.None)
            {
                // Only buffs with a status type other than None get their recorded property
                // changes reverted.
                this.RevertSpecialBuffValue(buff);//特定Buff下回退被修改的数据
            }

            OutBuffChanged outBuffChanged = new OutBuffChanged();
            outBuffChanged.roleIndex = this.roleIndex;
            outBuffChanged.time = Singleton<Battle>.me.timer;
            outBuffChanged.gainlose = GainLose.Lose;
            outBuffChanged.buffid = buff.data.Id;
            outBuffChanged.uid = buff.uid;
            Singleton<ResultQueue>.me.PushOutBase(outBuffChanged);

            buff.OnDetached(this);
        }

        /// <summary>
        /// 特定Buff移除时将数榿回退
        /// </summary>
        /// <param name="buff"></param>
        void RevertSpecialBuffValue(Buff buff)
        {
            // Slots 1 to 16 of buffPercentValueChange are cast to RoleProperty, and each nonzero
            // entry is applied again negated. For example, an entry of 200 becomes
            // ApplyEffect(property, -200). The array needs at least 17 entries.
            for (int i = 1; i <= 16; i++)
            {
                if (buff.buffPercentValueChange[i] != 0)
                {
                    buff.ApplyEffect((RoleProperty)i, buff.buffPercentValueChange[i] * -1);
                }
            }
        }

        public void TryAddBuffById(int buffid, int param = 1) {
            BuffData buffdata = Table.GetBuffData(buffid);
            if (buffdata == null) {
                return;
            }

            // EffectValue1 is scaled by param on the object returned by Table.GetBuffData before
            // the buff is built; with the default param of 1 it is unchanged.
            buffdata.EffectValue1 = buffdata.EffectValue1 * param;

            Buff buff = BuffFactory.New(buffdata, this, null, null);
            // The buff goes through TryAttach rather than straight into AddBuff.
            buff.TryAttach(this);
        }

        public Buff[] FindBuffsByType(BuffStatusType type) {
            List<Buff> buffs = new List<Buff>();
            for (int i = 0; i < this.buffs.Count; i++) {
                if (this.buffs[i] != null && this.buffs[i].type == type) {
                    buffs.Add(this.buffs[i]);
                }
            }

            // Returns an empty array, never null, when no buff matches.
            return buffs.ToArray();
        }

        public Buff FindBuffByType(BuffStatusType type) {
            for (int i = 0; i < this.buffs.Count; i++) {
                if (this.buffs[i] != null && this.buffs[i].type == type) {
                    return this.buffs[i];
                }
            }

            return null;
        }

        public Buff FindBuffById(int buffId) {
            for (int i = 0; i < this.buffs.Count; i++) {
                if (this.buffs[i] != null && this.buffs[i].data.Id == buffId) {
                    return this.buffs[i];
                }
            }

            return null;
        }

		public int FindBuffCountById(int buffId)
		{
			int count = 0;
			for (int i = 0; i < this.buffs.Count; i++)
			{
				if (this.buffs[i] != null && this.buffs[i].data.Id == buffId)
				{
					++count;
				}
			}
			return count;
		}

        public int FindBuffCountByType(BuffStatusType type)
        {
            int count = 0;
            for (int i = 0; i < this.buffs.Count; i++)
            {
                if (this.buffs[i] != null && this.buffs[i].type == type)
                {
                    ++count;
                }
            }
            return count;
        }

        /// <summary>
        /// Matches by reference; returns -1 when the buff is absent or its slot was already nulled.
        /// </summary>
        public int FindBuffIndex(Buff buff) {
            for (int i = 0; i < this.buffs.Count; i++) {
                if (this.buffs[i] == buff) {
                    return i;
                }
            }

            return -1;
        }

        public bool HasBuffOfType(BuffStatusType buffType) {
            for (int i = 0; i < this.buffs.Count; i++) {
                if (this.buffs[i] != null && this.buffs[i].type == buffType) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 根据释放者和释放者Buff的信息删除Buff
        /// </summary>
        public void RemoveBuffByCaster(Role casterRole, Buff casterBuff) {
            // Both the caster role and the casterBuff must match by reference.
            for (int i = this.buffs.Count - 1; i >= 0 ; i--) {
                Buff buff = this.buffs[i];
                if (buff != null && buff.casterBuff == casterBuff && buff.caster == casterRole) {
                    this.RemoveBuff(buff);
                }
            }
        }

        public void RemoveBuffByStatusType(BuffStatusType type)
        {
            for (int i = this.buffs.Count - 1; i >= 0; i--)
            {
                Buff buff = this.buffs[i];
                if (buff != null && buff.type == type) {
                    RemoveBuff(buff);
                }
            }
        }

        public void ClearBuff() {
            // A forward loop is fine here because RemoveBuff nulls the slot in place and never
            // shrinks the list. false is passed as isCanTriggerBuff.
            for (int i = 0; i < this.buffs.Count; i++) {
                if (this.buffs[i] != null) {
                    this.RemoveBuff(this.buffs[i], false);
                }
            }
        }

        public void ClearBuffByType(BuffType buffType, bool bIsGodAnimalReason = false) {
            for (int i = 0; i < this.buffs.Count; i++) {
                Buff buff = this.buffs[i];
                if (buff != null && buff.buffType == buffType) {

                    //保护罩由物化或神兽之力产生的，不能因为变身而消失
                    if (bIsGodAnimalReason)
                    {
                        // When the cause is god-animal related, BianShenQiShi buffs and the buff
                        // with data id 107 are kept.
                        if (buff.type == BuffStatusType.BianShenQiShi || buff.data.Id == 107)
                        {
                            continue;
                        }
                    }

                    this.RemoveBuff(buff, false);
                }
            }
        }

        //-----------------------------------------
        //角色属性相关
        //----------------------------------------- 
        /// <summary>
        /// 通用来源
        /// 改变属性
        /// </summary>
        public bool TryChangePropertity(RoleProperty roleProperty, long deita, ReasonForRolePropertityChange reson = null) {
            // A refused change returns false with no data change, no output record and no event.
            // Guards only block increases, so Mp losses and Hp damage still pass under Sealed or
            // JinLiao.
            if (this.CanChangePropertity() == false) {
                return false;
            }

            //被“沉默”的角色不能增加mp
            if (roleProperty == RoleProperty.Mp &&  this.HasBuffOfType(BuffStatusType.Sealed) && deita > 0)
            {
                return false;
            }

            //原始数据拥有 “无限MP” 的植物类角色 不能再增加MP
            if (roleProperty == RoleProperty.Mp && (this.CantChangeMpIds.Contains(this.data.Id)  && deita > 0))
            {
                return false;
            }

            //战神本将敌人的所有植物都认为拥有“无限MP”特效----本特效仅仅在战神本生效
            if (roleProperty == RoleProperty.Mp && (int)Singleton<Battle>.me.battleType == 0
                && this.data.Type == 3 && deita > 0)
            {
                return false;
            }

            //---如果角色身上有“禁疗”BUFF不能再回血
            if (roleProperty == RoleProperty.Hp && deita > 0 && this.HasBuffOfType(BuffStatusType.JinLiao))
            {
                return false;
            }

            // Returns true even if clamping later absorbs part or all of the delta.
            this.ChangePropertity(roleProperty, deita, reson);
            return true;
        }

        /// <summary>
        /// 设定属性值
        /// 所有的属性改变必须经过此函数
        /// </summary>
        public void ChangePropertity(RoleProperty roleProperty, long deita, ReasonForRolePropertityChange reason = null) {
            // origin and current record values before and after, including clamping. Hp is clamped
            // to 0..MaxHp, Mp to 0..MaxMp and Efb to 0..6000; the other properties are not
            // clamped. Example: Hp 100, MaxHp 500, delta -250 gives origin 100, current 0 and
            // delta -250. A MaxHp change never re-clamps Hp.
            OutRolePropertityChanged opc = new OutRolePropertityChanged();
            opc.roleIndex = this.roleIndex;
            opc.time = Singleton<Battle>.me.timer;
            opc.roleProperty = roleProperty;
            opc.deita = deita;
            opc.reson = reason;

            switch (roleProperty) {
                case RoleProperty.Hp:
                    opc.origin = this.data.Hp;
                    this.data.Hp += deita;
                    this.data.Hp = Mathf.Clamp(this.data.Hp, 0, this.data.MaxHp);
                    opc.current = this.data.Hp;
                    break;
                case RoleProperty.Mp:
                    opc.origin = this.data.Mp;
                    this.data.Mp += deita;
                    this.data.Mp = Mathf.Clamp(this.data.Mp, 0, this.data.MaxMp);                    
                    opc.current = this.data.Mp;
                    break;
                case RoleProperty.MaxHp:
                    opc.origin = this.data.MaxHp;
                    this.data.MaxHp += deita;
                    opc.current = this.data.MaxHp;
                    break;
                case RoleProperty.MaxMp:
                    opc.origin = this.data.MaxMp;
                    this.data.MaxMp += deita;
                    opc.current = this.data.MaxMp;
                    break;
                case RoleProperty.Ap:
                    opc.origin = this.data.Ap;
                    this.data.Ap += deita;
                    opc.current = this.data.Ap;
                    break;
                case RoleProperty.Dmp:
                    opc.origin = this.data.Dmp;
                    this.data.Dmp += deita;
                    opc.current = this.data.Dmp;
                    break;
                case RoleProperty.Dpp:
                    opc.origin = this.data.Dpp;
                    this.data.Dpp += deita;
                    opc.current = this.data.Dpp;
                    break;
				case RoleProperty.Sp:
					opc.origin = this.data.Sp;
					this.data.Sp += deita;
					opc.current = this.data.Sp;
					break;
				case RoleProperty.Cp:
					opc.origin = this.data.Cp;
					this.data.Cp += deita;
					opc.current = this.data.Cp;
					break;
				case RoleProperty.Dcp:
					opc.origin = this.data.Dcp;
					this.data.Dcp += deita;
					opc.current = this.data.Dcp;
					break;
				case RoleProperty.Tp:
					opc.origin = this.data.Tp;
					this.data.Tp += deita;
					opc.current = this.data.Tp;
					break;
				case RoleProperty.Dtp:
					opc.origin = this.data.Dtp;
					this.data.Dtp += deita;
					opc.current = this.data.Dtp;
					break;
				case RoleProperty.Efb:
					opc.origin = this.data.Efb;
					this.data.Efb += deita;
					this.data.Efb = Mathf.Clamp(this.data.Efb, 0, 6000);
					opc.current = this.data.Efb;
					break;
            }

            Singleton<ResultQueue>.me.PushOutBase(opc);

            // A zero delta maps to the same value as a loss. Without a reason, changetype and
            // casterRootIndex fall back to 0.
            GainLose gainlose = (GainLose)(deita > 0 ? 1 : 2);
            ChangePropertyByWayType changetype = (ChangePropertyByWayType)(reason == null ? 0 : (int)reason.byway);
            int casterRootIndex = reason == null ? 0 : reason.casterrootIndex;
            new BattleEvent_RolePropertyChanged(this, roleProperty, gainlose, deita, changetype, casterRootIndex).post();

            // Only Hp changes reach the death check; lowering MaxHp never triggers it.
            if (roleProperty == RoleProperty.Hp)
            {
                this.CheckDeath(reason);
            }
        }

        void ExecDeathOrDeathSkill()
        {
             // On a successful roll against SkillComeProb, the death skill is queued before the
             // death, both at the current timer; otherwise only the death is queued.
             if (this.CanTriggerDeathSkill() && Singleton<RandomHelper>.me.IsRandomHit((int)this.deathSkill.buffData.SkillComeProb)) {
                    Singleton<ExecQueue>.me.Push(new ExecFireSkill(Singleton<Battle>.me.timer, this.deathSkill, null, true));
                    Singleton<ExecQueue>.me.Push(new ExecRoleToDeath(Singleton<Battle>.me.timer, this));
             }else {
                 Singleton<ExecQueue>.me.Push(new ExecRoleToDeath(Singleton<Battle>.me.timer, this));
             }        
        }

        //-----------------------------
        //检查角色是否即将死亡
        //-----------------------------
        void CheckDeath(ReasonForRolePropertityChange reason) {
            // Cases: no reason schedules death unless the role is already marked dying. A buff
            // always schedules it. A skill's non-final hit only marks isDeath1, and its final hit
            // schedules. Any other reason, such as ChangeStrength from Death, does nothing.
            if (this.data.Hp > 0) {
                 return;
            }

            if (this.isDeath)  {
                return;
            }

            if (reason == null) //不为null表示属性变化原因为技能，所有这个地方仅仅处理为null的情况
            {
                if (this.isDeath1) {
                    //必定死
                }
                else {
                    this.excToDeath.ChangeTime(Singleton<Battle>.me.timer);
                }
            }
            else
            {
                if (reason.byway == ChangePropertyByWayType.ChangeByBuff)
                {
                    this.excToDeath.ChangeTime(Singleton<Battle>.me.timer);
                    return;
                }

                if (reason.byway == ChangePropertyByWayType.ChangeBySkill)
                {
                    if (reason.isLastHit == false)
                    {
                        this.isDeath1 = true;
                    }

                    if (reason.isLastHit == true)
                    {
                        this.excToDeath.ChangeTime(Singleton<Battle>.me.timer);
                    }
                }
            }
        }

        //-----------------------------------------
        //角色属性相关
        //----------------------------------------- 

        public void BeCure(BeCureData beCureData) {
            // The cure is added unchanged as an Hp delta with no reason, so a JinLiao buff refuses
            // positive values in TryChangePropertity.
            new BattleEvent_RoleBeCure(this, beCureData).post();
            TryChangePropertity(RoleProperty.Hp, beCureData.cure);
        }

        public void BeDamage(BeDamageData beDamageData) {
            // killer is overwritten by each damage or hit, so Death reports the last attacker.
            this.killer = beDamageData.attacker;

            new BattleEvent_RoleBeDamage(this, beDamageData).post();
            ReasonForRolePropertityChange r = new ReasonForRolePropertityChange();
            r.byway = ChangePropertyByWayType.ChangeBySkill;
            r.isFirstHit = beDamageData.isFirstHit;
            r.isLastHit = beDamageData.isLastHit;

            this.flyStatus = beDamageData.flyStatus;
            // The damage is added as the Hp delta, so a value that lowers Hp must be negative. The
            // hit flags in the reason decide how CheckDeath schedules the death.
            TryChangePropertity(RoleProperty.Hp, beDamageData.damage, r);
        }

        public void BeHit(BeHitData beHitData) {
            this.killer = beHitData.attacker;

            //除去自己技能对自己的伤害
            if (beHitData.attacker.camp != this.camp)
            {
                new BattleEvent_RoleBeHit(this, beHitData.attacker, beHitData.skill, beHitData.isFirstHit).post();
            }
        }

        public void Dodge(Skill skill) {
            new BattleEvent_RoleDodge(this, skill.role).post();
        }
        
        //------------------------
        //死亡
        //------------------------
        public void Death() {
            // isAlive makes repeat calls do nothing. Trace: buffs are cleared without triggers,
            // and Hp is driven to 0 with a ChangeStrength reason. CheckDeath then ignores that
            // reason since isDeath is still false, and only then is isDeath set and the death
            // reported.
            if (this.isAlive) {
                this.ClearBuff();
                ChangePropertity(RoleProperty.Hp, -this.data.Hp, new ReasonForRolePropertityChange(ChangePropertyByWayType.ChangeStrength));
                this.isDeath = true;
                new BattleEvent_RoleDeath(this, this.killer).post();

                OutRoleDeath outRoleDeath = new OutRoleDeath();
                outRoleDeath.roleIndex = this.roleIndex;
                outRoleDeath.time = Singleton<Battle>.me.timer;
                Singleton<ResultQueue>.me.PushOutBase(outRoleDeath);
            }
        }

        public bool IsRoundBig
        {
            get { return this.m_bIsRoundBig; }
            set { this.m_bIsRoundBig = value; }
        }

        /// <summary>
        /// 计算减X伤害免疫
        /// </summary>
        /// <returns></returns>
        public long GetDamageImmune()
        {
            // Adds up both effect slots of every buff. Example: one buff with DamageImmune 50 in
            // slot 1 and another with 30 in slot 2 gives 80. AidProtection buffs add their
            // DamageImmuneOnlyAid values only while m_bIsAidProtection is set.
            long iDamageImmune = 0;
            for (int i = 0; i < this.buffs.Count; i++)
            {
                Buff buff = this.buffs[i];
                if (buff != null)
                {
                    if (buff.data.EffectType1 == BufferEffectType.DamageImmune)
                    {
                        iDamageImmune += buff.data.EffectValue1;
                    }
                    if (buff.data.EffectType2 == BufferEffectType.DamageImmune)
                    {
                        iDamageImmune += buff.data.EffectValue2;
                    }

                    //---血包保护的战士身上产生，特殊免疫
                    if (this.m_bIsAidProtection == true)
                    {
                        if (buff.type == BuffStatusType.AidProtection)
                        {
                            if (buff.data.EffectType1 == BufferEffectType.DamageImmuneOnlyAid)
                            {
                                iDamageImmune += buff.data.EffectValue1;
                            }
                            if (buff.data.EffectType2 == BufferEffectType.DamageImmuneOnlyAid)
                            {
                                iDamageImmune += buff.data.EffectValue2;
                            }
                        }
                    }
                }
            }
            return iDamageImmune;
        }

        public bool HashDamageAllImmune()
        {
            // Each slot rolls its own chance in list order and the first success returns, so buffs
            // later in the list are not rolled after an early hit.
            for (int i = 0; i < this.buffs.Count; i++)
            {
                Buff buff = this.buffs[i];
                if (buff != null)
                {
                    if (buff.data.EffectType1 == BufferEffectType.DamageAllImmune)
                    {
                        if (Singleton<RandomHelper>.me.IsRandomHit((int)buff.data.EffectValue1))
                        {
                            return true;
                        }
                    }

                    if (buff.data.EffectType2 == BufferEffectType.DamageAllImmune)
                    {
                        if (Singleton<RandomHelper>.me.IsRandomHit((int)buff.data.EffectValue2))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public void SetAidProtection(bool bIsAidProtection)
        {
            // The flag lasts until ResetStep clears it, and it gates the extra immunity counted in
            // GetDamageImmune.
            m_bIsAidProtection = bIsAidProtection;
        }
    }
}
