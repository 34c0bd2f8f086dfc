/*
 * Holds one battle participant on the client: two deep copies of its stats, its skill slots, buff
 * list, state bitmask and Unity model. ProcessOutBaseData takes each OutBase record from the logic
 * side and passes it to a handler. The handler changes data, buffs, model or skill state, then
 * pushes events to the role's updaters (animation, colour, visibility, state effects, shader,
 * expression), to the battle singleton and to the UI panels. The updaters only exist after
 * LoadModel, so SetEnable, AddBuff, RemoveBuff and BeDamage need LoadModel to have run first. Buff
 * removal leaves null slots that UpdateBuffs later compacts, and death runs either at once or
 * through a timer that Ticker polls.
 */
using BattleInterface;
using DataMgr;
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace BattleClient
{
    using RoleProperty = BattleInterface.RoleProperty;
    public class ClientRole
    {
        /// <summary>
        /// Deep copy of the stats taken at construction; data is the separate copy that property
        /// updates overwrite, so the two drift apart as the battle runs.
        /// </summary>
        public RoleData originaldata;
        public RoleData data; //角色属性
        public RoleType type;
        public ClientCamp camp; //所属阵营
        public ClientCamp foeCamp; //敌对阵营
        public List<ClientBuff> buffs; //角色身上所有的buff/debuff
        public float bedamageValue;
        public int bedamageExpCoinValue;
        public ExpGroupSet expGroupSet; //脚本组
        public Stations statioin;
        public GameObject model; //游戏中角色的物体
        public GameObject realmodel; //游戏中角色的物体
        public GameObject modelTemporary;
        public SkillProcessData skillProcessData; //当前角色正在执行的技能/攻击数据
        /// <summary>
        /// Bit set of RoleMask flags; SetMask and ClearMask change it and notify listeners, while
        /// the enter and leave battle handlers write it directly and send no events.
        /// </summary>
        public int mask; //角色状态位
        public bool hasDeath; //角色死亡
        /// <summary>
        /// Real model instances keyed by GameObject name, all children of model; only the one held
        /// in realmodel is normally active.
        /// </summary>
        public Dictionary<string, GameObject> m_mapRealModels = new Dictionary<string, GameObject>();
        public Skill lastskill;
        public Skill nextskill;
        public bool isNextSkillFirstAnimalAttack;
        public SkillType currentSkillType;
        public bool isRemoved;
        public bool isSpecialBoss;
        public bool isHadInBattle; //是否曾经在战斗中出现过过
        public bool isHaveDeathSkill;
        public List<int> dropItems = new List<int>(); //掉落的物品
        /// <summary>
        /// Written by BeDamage with the bullet's caster or the direct attacker, so it holds whoever
        /// dealt the latest damage.
        /// </summary>
        public ClientRole killer;
        public bool shouldMirror = false;//是否应该朝右
        private RoleExpressionLogic expressionRoleLogic;
        public UpdateRoleAnimation updateRoleAnim; //更新角色动作（播放动画）
        private UpdateRoleState updateRoleStateEffect; //更新角色状态的效果（眩晕、冰冻）
        private UpdateRoleColor updateRoleColor; //更新角色颜色
        private UpdateRoleVisible updateRoleVisible; //更新角色的显示
        private UpdateRolePropertity updateRoleProertity; //更新角色属性的变化
        public UpdateRoleShader updateRoleShader; //更新角色属性的变化
        public RoleBuffExecute buffExecute; //Buff执行器
        /// <summary>
        /// Skill slots keyed by index; InitAllSkill fills them and GetSkillFromIndex returns null
        /// for any index with no entry.
        /// </summary>
        private Dictionary<int, Skill> m_mapSkills = new Dictionary<int, Skill>(); //角色身上的所有技能
        /// <summary>
        /// Armed by ReadyToDeath; Ticker calls Death when its Try reports true.
        /// </summary>
        private TimePoint timeToDeath = new TimePoint(); //等待死亡定时器
        /// <summary>
        /// Polled by Ticker, which clears the ModelVisible bit when it fires.
        /// </summary>
        private TimePoint timeToDeathHide = new TimePoint(); //等待死亡隐藏定时器
        /// <summary>
        /// Starts true, but the constructor overwrites it with its parameter whenever data is
        /// non-null; SetEnable changes it afterwards.
        /// </summary>
        private bool _isInBattle = true; //角色是否在战斗中显示
        public bool isNextSkillNeedChangeMp = true;
        /// <summary>
        /// Station position saved by SetAidMoveTarget and written back by ResetAidMovePos.
        /// </summary>
        private Vector3 m_vecInitStationPos = Vector3.zero;
        private bool m_bIsAidMove;//友方互助是否有移动(主要用于出战区互助大招)
        /// <summary>
        /// With null data only type and station are set: buffs, buffExecute, both data copies, the
        /// script group and the skill slots stay unset and _isInBattle keeps its initial true, so
        /// later methods that read them need non-null data. Note that bIsInBattle defaults to false
        /// here while the field itself starts true.
        /// </summary>
        public ClientRole(RoleData data, Stations statioins, RoleType type, bool bIsInBattle = false)
        {
            if (data != null)
            {
                Debuger.Log("Role:ID(" + data.Id + "),SkillScript(" + data.SkillScript[0] + "),statioins(" + statioins + "),Level(" + data.Level + "),bIsInBattle(" + bIsInBattle + "),MaxHp(" + data.MaxHp + ")");
            }

            this.type = type;
            this.statioin = statioins;
            if (data != null)
            {
                this.buffs = new List<ClientBuff>();
				
                buffExecute = new RoleBuffExecute();
                buffExecute.targetRole = this;

                this.mask = 0;
                // Both bits start set; the listeners are only built in LoadModel, so these calls
                // change the bitmask and reach no listener.
                SetMask(RoleMask.ShowBuffEffect);
                SetMask(RoleMask.ModelVisible);

                // data and originaldata are two separate results of Utils.DeepCopy; only data is
                // written by the property handlers.
                this.data = (RoleData)Utils.DeepCopy(data);
                originaldata = (RoleData)Utils.DeepCopy(data);
                // The script group starts from the first skill script;
                // ProcessDataOutRoleSwitchScript replaces it when the script changes.
                this.expGroupSet = new ExpGroupSet(this, data.SkillScript[0]);
                // Runs after the copy because the slots read their skill ids from this.data.
                this.InitAllSkill();
                this._isInBattle = bIsInBattle;
            }

            this.dropItems.Clear();
            this.m_bIsAidMove = false;
        }
        public bool isAlive
        {
            // Only reflects hasDeath, which Death sets; a role with Hp 0 whose death timer is
            // still pending counts as alive.
            get { return this.hasDeath == false; }
        }
        public bool isInBattle
        {
            get { return this._isInBattle; }
        }
        /// <summary>
        /// Station enum value as an int; mirroring, the aid offset and IsSpecialBoss compare it
        /// with 9.
        /// </summary>
        public int roleIndex
        {
            get { return (int)this.statioin; }
        }
        /// <summary>
        /// Flips _isInBattle and sends RoleEnable or RoleDisable to the visibility and state-effect
        /// updaters; those are created in LoadModel and used without null checks, so this must run
        /// after LoadModel.
        /// </summary>
        public void SetEnable(bool enable)
        {
            if (enable)
            {
                this._isInBattle = true;
                BattleEvent evt = new BattleEvent(BattleEventType.RoleEnable);
                this.updateRoleVisible.onEvent(evt);
                this.updateRoleStateEffect.onEvent(evt);
            }
            else
            {
                this._isInBattle = false;
                BattleEvent evt = new BattleEvent(BattleEventType.RoleDisable);
                this.updateRoleVisible.onEvent(evt);
                this.updateRoleStateEffect.onEvent(evt);
            }
        }
        public void EnterBattle()
        {
        }
        public void LeaveBattle()
        {

        }
        /// <summary>
        /// Bitwise OR, so setting a bit that is already set still sends a Gain event. Each listener
        /// is null-checked because the constructor sets mask bits before LoadModel builds them.
        /// </summary>
        public void SetMask(RoleMask inputMask)
        {
            this.mask |= (int)inputMask;
            BattleEvent_RoleMaskChanged evt = new BattleEvent_RoleMaskChanged(this, inputMask, BattleInterface.GainLose.Gain);
            if (this.expressionRoleLogic != null)
            {
                this.expressionRoleLogic.onEvent(evt);
            }
            if (this.updateRoleStateEffect != null)
            {
                this.updateRoleStateEffect.onEvent(evt);
            }
            if (this.updateRoleVisible != null)
            {
                this.updateRoleVisible.onEvent(evt);
            }
        }

        /// <summary>
        /// Clears the bits with AND NOT and sends a Lose event; clearing a bit that was not set
        /// still notifies every listener present.
        /// </summary>
        public void ClearMask(RoleMask mask)
        {
            this.mask &= ~(int)mask;
            var evt = new BattleEvent_RoleMaskChanged(this, mask, BattleInterface.GainLose.Lose);
            if (this.expressionRoleLogic != null)
            {
                this.expressionRoleLogic.onEvent(evt);
            }
            if (this.updateRoleStateEffect != null)
            {
                this.updateRoleStateEffect.onEvent(evt);
            }
            if (this.updateRoleVisible != null)
            {
                this.updateRoleVisible.onEvent(evt);
            }
        }

        /// <summary>
        /// True when any bit of inputMask is set, not all of them. Example: mask 0b0101 tested with
        /// 0b0110 leaves 0b0100, which is non-zero, so true.
        /// </summary>
        public bool TestMask(RoleMask inputMask)
        {
            return !(0 == (this.mask & (int)inputMask));
        }

        /// <summary>
        /// Slot layout: 0 to 4 take Skill0 to Skill4, 5 and 6 the two god skills, slots 7, 8 and 10
        /// to 13 reuse Skill0's id, and 14 gets a skill built with no data. A zero id or a failed
        /// table lookup leaves the slot empty because CreateSkill returns null.
        /// </summary>
        private void InitAllSkill()
        {
            this.m_mapSkills.Clear();

            this.AddSkill(this.data.Skill0, 0);
            this.AddSkill(this.data.Skill1, 1);
            this.AddSkill(this.data.Skill2, 2);
            this.AddSkill(this.data.Skill3, 3);
            this.AddSkill(this.data.Skill4, 4);
            this.AddSkill(this.data.GodSkill0, 5);
            this.AddSkill(this.data.GodSkill1, 6);
            this.AddSkill(this.data.Skill0, 11);
            this.AddSkill(this.data.Skill0, 12);
            this.AddSkill(this.data.Skill0, 7);
            this.AddSkill(this.data.Skill0, 8);
            this.AddSkill(this.data.Skill0, 13);
            this.AddSkill(this.data.Skill0, 10);
            this.AddSkill(-1, 14);
        }
        public bool IsExistSkillExp()
        {
            // Only slot 2 is checked; a missing slot counts as no script.
            var skill = GetSkillFromIndex(2);
            if (skill != null && skill.bIsExistExp == true)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Id -1 builds a data-less skill, any other id goes through the table lookup. An index
        /// already present keeps its first skill; InitAllSkill clears the map before refilling it.
        /// </summary>
        private void AddSkill(int skillId, int index)
        {
            Skill skill = (skillId == -1 ? this.CreateSkill(index) : this.CreateSkill(skillId, index));
            if (skill != null)
            {
                if (this.m_mapSkills.ContainsKey(index) == false)
                    this.m_mapSkills[index] = skill;
            }
        }

        private Skill CreateSkill(int index)
        {
            return new Skill(null, this, index);
        }
        /// <summary>
        /// The slot index picks the source table: 0 to 2 read SkillTableData, 3 and 4
        /// PassiveSkillTableData, 5 and 6 ArtifactSkillTableData, every other index SkillTableData
        /// again. For example id 5001 placed at slot 4 is looked up as a passive skill. Returns
        /// null for id 0 or when the conversion gives no data, the latter with a warning.
        /// </summary>
        private Skill CreateSkill(int skillId, int index)
        {
            Skill skill = null;

            if (skillId != 0)
            {
                SkillData skillData = null;
                if (index == 0 || index == 1 || index == 2)
                {
                    skillData = DataConvert1.ToBattle(Singleton<Table<SkillTableData>>.me.GetById(skillId));
                }
                else if (index == 3 || index == 4)
                {
                    skillData = DataConvert1.ToBattle(Singleton<Table<PassiveSkillTableData>>.me.GetById(skillId));
                }
                else if (index == 5 || index == 6)
                {
                    skillData = DataConvert1.ToBattle(Singleton<Table<ArtifactSkillTableData>>.me.GetById(skillId));
                }
                else
                {
                    skillData = DataConvert1.ToBattle(Singleton<Table<SkillTableData>>.me.GetById(skillId));
                }
                if (skillData != null)
                {
                    skill = new Skill(skillData, this, index);
                }
                else
                {
                    Debuger.LogWarning("CreateSkill:skill data is null! skillId(" + skillId + "),SkillType(" + (SkillType)index + "),cardId(" + this.data.Id + ")");
                }
            }
            return skill;
        }

        /// <summary>
        /// Builds an empty root named Model, instantiates every name in data.Model under it
        /// inactive, then activates the first as realmodel. When a name repeats only its first
        /// instance enters the map. The root is parented to the station transform, scaled uniformly
        /// by ModelScale, and only then are the updaters created; every method that sends them
        /// events depends on this having run.
        /// </summary>
        public void LoadModel()
        {
            if (this.data != null)
            {
                this.model = new GameObject("Model");
                for (int i = 0; i < data.Model.Length; i++)
                {
                    string modelname = data.Model[i];
                    GameObject gameObject = CreateRealModel(modelname);
                    gameObject.SetActive(false);
                    if (m_mapRealModels.ContainsKey(modelname) == false)
                    {
                        m_mapRealModels[modelname] = gameObject;
                    }
                }
                // The first model name decides the starting look, so data.Model must hold at least
                // one entry.
                this.realmodel = m_mapRealModels[this.data.Model[0]];
                this.realmodel.SetActive(true);
                Transform parent = BattleClientScene.GetInstance().GetRoleTransform(this.statioin);
                this.model.transform.parent = parent;
                this.model.transform.localScale = new Vector3(data.ModelScale, data.ModelScale, data.ModelScale);
                this.model.transform.localPosition = Vector3.zero;
                this.model.transform.localRotation = Quaternion.identity;

                this.updateRoleAnim = new UpdateRoleAnimation(this);
                this.updateRoleStateEffect = new UpdateRoleState(this);
                this.updateRoleVisible = new UpdateRoleVisible(this);
                this.updateRoleColor = new UpdateRoleColor(this);
                this.updateRoleProertity = new UpdateRolePropertity(this);
                this.expressionRoleLogic = new RoleExpressionLogic(this);
                this.updateRoleShader = new UpdateRoleShader(this);

                // Config is looked up by the first model name; with none the lift uses height 2.0
                // and fall time 0.3, and MakeMirror receives null, which mirrors by default.
                ModelConfig MCD = Singleton<Table<ModelConfig>>.me.GetByKey<string>("ModelName", data.Model[0]);
                if (MCD != null)
                {
                    expressionRoleLogic.InitPlayLift(MCD.Height, MCD.FallTime);
                }
                else
                {
                    expressionRoleLogic.InitPlayLift(2.0f, 0.3f);
                }

                //判断是否翻转(召唤兽：手动翻转)
                MakeMirror(MCD);
                //右手武器时手对齐到Dummy01 Bone上
                Transform findChild = realmodel.transform.Find("Dummy01");
                if (findChild != null)
                {
                    findChild.ResetLocal();
                }

                // w_top is also the anchor that GetHpBarPostion projects; only its rotation is
                // reset, and a model without it is left alone.
                Transform findChild1 = realmodel.transform.Find("w_top");
                if (findChild1 != null)
                {
                    findChild1.ResetRotation();
                }

                //离场角色状态处理
                if (_isInBattle == false || type != RoleType.Card)
                {
                    // Listeners exist by now, so hiding a role that is off the field or not a Card
                    // sends a Lose event to them.
                    ClearMask(RoleMask.ModelVisible);
                }
            }
        }

        /// <summary>
        /// Only stations 9 and above are touched; lower ones keep the scale LoadModel set. Example:
        /// ModelScale 1.5 with IfMirror 1 or no config gives scale (-1.5, 1.5, 1.5) and
        /// shouldMirror true; any other IfMirror gives (1.5, 1.5, 1.5) and false.
        /// </summary>
        public void MakeMirror(ModelConfig mc)
        {
            //index9 代表出战区
            if (roleIndex >= 9)
            {
                if ((mc == null) || (mc != null && mc.IfMirror == 1))    //默认翻转
                {
                    this.model.transform.localScale = new Vector3(-data.ModelScale, data.ModelScale, data.ModelScale);
                    this.shouldMirror = true;
                }
                else
                {
                    this.model.transform.localScale = new Vector3(data.ModelScale, data.ModelScale, data.ModelScale);
                    this.shouldMirror = false;
                }
            }
        }

        /// <summary>
        /// Destroying the root also destroys every real model parented under it.
        /// </summary>
        public void UnloadModel()
        {
            GameObject.Destroy(this.model);
        }
        /// <summary>
        /// Parents the instance under model and resets its local transform, so model must already
        /// exist. Renaming it to strModelName matters because ChangeModel files it under that name
        /// and ProcessDataOutRoleSwitchScript compares realmodel.name with model names.
        /// AlwaysAnimate keeps the animation running when the renderer is off screen.
        /// </summary>
        private GameObject CreateRealModel(string strModelName)
        {
            GameObject resource = Singleton<ActorResMgr>.me.GetActorRes(strModelName);
            if (resource == null)
            {
                Debuger.LogWarning("CreateRealModel:Model(" + strModelName + ")");
            }
            GameObject realmodel = GameObject.Instantiate(resource);
            Animation animation = realmodel.GetComponent<Animation>();
            animation.cullingType = AnimationCullingType.AlwaysAnimate;
            realmodel.transform.parent = this.model.transform;
            realmodel.transform.ResetLocal();
            realmodel.name = strModelName;

            return realmodel;
        }
        /// <summary>
        /// A cached model is simply swapped in. Otherwise the current one is filed under its own
        /// name, a new instance is created, filed under its name and shown.
        /// </summary>
        public void ChangeModel(string modelname, bool isDestroy = true)
        {
            if (m_mapRealModels.ContainsKey(modelname))
            {
                realmodel.SetActive(false);
                this.realmodel = m_mapRealModels[modelname];
                this.realmodel.SetActive(true);
            }
            else
            {
                realmodel.SetActive(false);
                m_mapRealModels[realmodel.name] = realmodel;
                this.realmodel = CreateRealModel(modelname);
                m_mapRealModels[realmodel.name] = realmodel;
                realmodel.SetActive(true);
            }

            // Mirroring is recomputed because IfMirror is read from each model's own config.
            ModelConfig MCD = Singleton<Table<ModelConfig>>.me.GetByKey<string>("ModelName", modelname);
            //判断是否翻转
            MakeMirror(MCD);

            //变身时，将主角材质恢复到最初状态
            var targetMesh = realmodel.GetComponentInChildren<SkinnedMeshRenderer>();
            if (targetMesh != null)
            {
                targetMesh.material.SetColor("_AddColor", Color.black);
            }

            var evt = new BattleEvent(BattleEventType.RoleModelChanged);
            this.updateRoleAnim.onEvent(evt);
            this.updateRoleColor.onEvent(evt);

            // A dead role stops all animations and replays death on the new model.
            if (this.hasDeath == true)
            {
                this.updateRoleAnim.StopAll();
                this.updateRoleAnim.AnimPlay("death");
            }
        }

        /// <summary>
        /// Nulling the field makes a second call do nothing.
        /// </summary>
        public void DestroyTemporaryModel()
        {
            if (this.modelTemporary != null)
            {
                GameObject.Destroy(this.modelTemporary);
                this.modelTemporary = null;
            }
        }
        /// <summary>
        /// Colour is updated before animation and both only when a model exists; the two death
        /// timers are polled whenever data exists.
        /// </summary>
        public void Ticker()
        {
            if (this.data != null)
            {
                if (this.model != null)
                {
                    if (this.updateRoleColor != null)
                    {
                        this.updateRoleColor.OnUpdate();
                    }
                    if (this.updateRoleAnim != null)
                    {
                        this.updateRoleAnim.OnUpdate();
                    }
                }
                if (this.timeToDeath.Try())
                {
                    this.Death();
                }
                if (this.timeToDeathHide.Try())
                {
                    this.ClearMask(RoleMask.ModelVisible);
                }
            }
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not shift entries still to be visited; this compacts
        /// the null slots RemoveBuff leaves. Example: [A, null, B, null] becomes [A, B].
        /// </summary>
        public void UpdateBuffs()
        {
            for (int i = buffs.Count - 1; i >= 0; i--)
            {
                if (this.buffs[i] == null)
                {
                    this.buffs.RemoveAt(i);
                }
                else
                {

                }
            }
        }
        /// <summary>
        /// Adds a stricter mana test on top of CanUseSmallSkill: the absolute cost must fit in
        /// current Mp. Example: DeitaMp 30 with Mp 20 passes CanUseSmallSkill (20 + 30 is not
        /// negative) but fails here since 30 &gt; 20; DeitaMp -15 with Mp 20 passes both.
        /// </summary>
        public bool CanAnimalUseSmallSkill()
        {
            Skill skill = this.GetSkillFromIndex((int)SkillType.Small);
            if (skill == null)
            {
                return false;
            }
            return this.CanUseSmallSkill() && this.CanAttack() && ((float)Mathf.Abs(skill.data.DeitaMp) <= data.Mp);
        }
        /// <summary>
        /// Frozen, ShiHua and DingShen suppress the hit animation; no other status does.
        /// </summary>
        public bool CanPlayHitAnimation
        {
            get
            {
                if (this.HasBuffOfType(BuffStatusType.Frozen))
                {
                    return false;
                }
                if (this.HasBuffOfType(BuffStatusType.ShiHua))
                {
                    return false;
                }
                if (this.HasBuffOfType(BuffStatusType.DingShen))
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Needs Hp above zero, the role shown in battle and none of eight control statuses. Silent
        /// is not tested here; the skill checks add it.
        /// </summary>
        public bool CanAttack()
        {
            return (data.Hp > 0
                && this.isInBattle == true
                && !this.HasBuffOfType(BuffStatusType.Frozen)
                 && !this.HasBuffOfType(BuffStatusType.Stagger)
                  && !this.HasBuffOfType(BuffStatusType.ShiHua)
                   && !this.HasBuffOfType(BuffStatusType.Lifting)
                    && !this.HasBuffOfType(BuffStatusType.Shufu)
                     && !this.HasBuffOfType(BuffStatusType.BianYang)
                      && !this.HasBuffOfType(BuffStatusType.JinGu)
                       && !this.HasBuffOfType(BuffStatusType.DingShen));
        }
        /// <summary>
        /// DeitaMp is added to current Mp, so a cost is a negative value. Example: DeitaMp -30 with
        /// Mp 40 leaves 10 and passes; with Mp 20 it would leave -10 and fail. Only roles other
        /// than CardAnimal log the warning.
        /// </summary>
        public bool CanUseSmallSkill()
        {
            Skill skill = this.GetSkillFromIndex((int)SkillType.Small);
            if (skill == null)
            {
                return false;
            }
            if (this.CanAttack() == false)
            {
                return false;
            }
            if (this.HasBuffOfType(BuffStatusType.Silent))
            {
                return false;
            }
            if (skill.data.DeitaMp + data.Mp < 0)
            {
                if (type != RoleType.CardAnimal)
                {
                    UnityEngine.Debug.LogWarning("Small skill need mp.");
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same tests as CanUseSmallSkill applied to the Big slot, without the warning.
        /// </summary>
        public bool CanUseBigSkill()
        {
            Skill skill = this.GetSkillFromIndex((int)SkillType.Big);
            if (skill == null)
            {
                return false;
            }
            if (this.CanAttack() == false)
            {
                return false;
            }
            if (this.HasBuffOfType(BuffStatusType.Silent))
            {
                return false;
            }
            if (skill.data.DeitaMp + data.Mp < 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// hasBuffType is read before the add so the shader only hears about a status the role
        /// lacked. After the add the buff's own type is always present, so the event sent is always
        /// Add; a second Frozen on a frozen role sends nothing. KOF battles refresh the KOF panel,
        /// other modes the HP bar buffs and the main battle panel.
        /// </summary>
        public void AddBuff(ClientBuff buff)
        {
            bool hasBuffType = this.HasBuffOfType(buff.type);
            buff.suffer = this;
            this.buffs.Add(buff);

            var buffAddEvent = new BattleEvent_RoleBuffAttached(BattleEventType.RoleBuffAttached, this, buff);
            this.updateRoleProertity.onEvent(buffAddEvent);
            this.updateRoleStateEffect.onEvent(buffAddEvent);
            this.buffExecute.onEvent(buffAddEvent);
            if (Singleton<BattleClient>.me.battleType == BattleType.BattleType_KOF) 
            {
                PanelManage.me.GetPanel<UIBattleKOFClient>(PanelID.BattleKOFPanelClient).SetBuff(this);
            }
            else
            {
                UIHpBar.SetRoleBuffs(this);
                UIBelvaVexClient panel = PanelManage.me.GetPanel<UIBelvaVexClient>(PanelID.BattlePanelClient);
                panel.onEvent(buffAddEvent);
            }

            bool isHaveBuffBytType = this.HasBuffOfType(buff.type);
            if (buff.type != BuffStatusType.None && hasBuffType != isHaveBuffBytType)
            {
                var buffStateEvt = new BattleEvent_RoleStateChanged(this, buff.caster, isHaveBuffBytType ? RoleStatusChangeType.Add : RoleStatusChangeType.Remove, buff.type);
                this.updateRoleShader.onEvent(buffStateEvt);
            }

            // Jeering buffs are also reported to the battle singleton; RemoveBuff sends the
            // matching removal.
            if (buff.type == BuffStatusType.Jeering)
            {
                Singleton<BattleClient>.me.JeeringBuffAdd(buff);
            }
        }
        /// <summary>
        /// Reference comparison; -1 when absent, which includes buffs whose slot was already
        /// nulled.
        /// </summary>
        public int FindBuffIndex(ClientBuff buff)
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                if (this.buffs[i] == buff)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// The slot is set to null rather than removed, keeping indices stable for ClearBuff's
        /// forward loop; UpdateBuffs compacts later. hadBuffType is read before and hasBuffType
        /// after the slot is cleared, so the shader gets Remove only when the last buff of that
        /// type goes. A buff not in the list returns before BuffDestroy and any event.
        /// </summary>
        public void RemoveBuff(ClientBuff buff)
        {
            if (buff == null)
            {
                Debuger.LogError("Error RemoveBuff:roleIndex(" + roleIndex + ")");
                return;
            }

            bool hadBuffType = this.HasBuffOfType(buff.type);
            int buffIndex = this.FindBuffIndex(buff);
            if (buffIndex == -1)
            {
                return;
            }

            buff.BuffDestroy();
            this.buffs[buffIndex] = null;

            bool hasBuffType = this.HasBuffOfType(buff.type);
            if (buff.type != BuffStatusType.None && hadBuffType != hasBuffType)
            {
                var buffStateEvt = new BattleEvent_RoleStateChanged(this, buff.caster, hasBuffType ? RoleStatusChangeType.Add : RoleStatusChangeType.Remove, buff.type);
                this.updateRoleShader.onEvent(buffStateEvt);
            }

            var evt = new BattleEvent_RoleBuffRemoved(this, buff);
            this.buffExecute.onEvent(evt);
            this.updateRoleStateEffect.onEvent(evt);
            this.updateRoleAnim.onEvent(evt);
            if (Singleton<BattleClient>.me.battleType == BattleType.BattleType_KOF)
            {
                PanelManage.me.GetPanel<UIBattleKOFClient>(PanelID.BattleKOFPanelClient).SetBuff(this);
            }
            else
            {
                UIHpBar.SetRoleBuffs(this);
                UIBelvaVexClient panel = PanelManage.me.GetPanel<UIBelvaVexClient>(PanelID.BattlePanelClient);
                panel.onEvent(evt);
            }

            if (buff.type == BuffStatusType.Jeering)
            {
                Singleton<BattleClient>.me.JeeringBuffRemove(buff);
            }
        }
        /// <summary>
        /// ReLive buffs survive; every other buff goes through RemoveBuff, then the state updater
        /// drops its buff effects.
        /// </summary>
        public void ClearBuff()
        {
            for (int i = 0; i < this.buffs.Count; i++)
            {
                ClientBuff buff = this.buffs[i];
                if (buff != null && buff.type != BuffStatusType.ReLive)
                {
                    this.RemoveBuff(buff);
                }
            }
            this.updateRoleStateEffect.ClearBuffEffect();
        }
        /// <summary>
        /// Removes every buff including ReLive, walking backwards; unlike ClearBuff it does not
        /// call ClearBuffEffect.
        /// </summary>
        public void ClearAllBuff()
        {
            for (int i = this.buffs.Count - 1; i >= 0; i--)
            {
                ClientBuff ClientBuff = this.buffs[i];
                if (ClientBuff != null)
                {
                    RemoveBuff(ClientBuff);
                }
            }
        }
        /// <summary>
        /// Null slots left by RemoveBuff are skipped, so a removed buff stops counting before
        /// UpdateBuffs runs.
        /// </summary>
        public bool HasBuffOfType(BuffStatusType buffType)
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                if (buffs[i] != null && buffs[i].type == buffType)
                {
                    return true;
                }
            }
            return false;
        }
        public void BeCure(BeCureData beCureData)
        {
        }
        /// <summary>
        /// Runs the defender's own BeHit script first, then the attacking skill's script: the
        /// bullet's caster skill when a bullet is present, otherwise beDamageData.skill, and killer
        /// follows the same source. A non-Normal fly status plays a fly skill on this role instead
        /// of the animation event: RepeatFly uses FlyMiddle, HitDown uses BeHitDown, anything else
        /// FlyStart. Colour, the battle singleton and the drop manager always get the event; the
        /// panel only in a fake battle.
        /// </summary>
        public void BeDamage(BeDamageData beDamageData)
        {
            if (beDamageData.selfbehitskill.expParserGroup != null)
            {
                beDamageData.selfbehitskill.expParserGroup.DoBehit(this);
            }
            if (beDamageData.bullet != null)
            {
                beDamageData.bullet.casterSkill.expParserGroup.DoBehit(this);
                killer = beDamageData.bullet.caster;
            }
            else
            {
                beDamageData.skill.expParserGroup.DoBehit(this);
                killer = beDamageData.attacker;
            }
            BattleEvent_RoleBeDamage evt = new BattleEvent_RoleBeDamage(this, beDamageData);
            if (beDamageData.flyStatus != FlyStatus.Normal)
            {
                SkillType skillType = SkillType.FlyStart;
                if (beDamageData.flyStatus == FlyStatus.RepeatFly)
                {
                    skillType = SkillType.FlyMiddle;
                }
                else if (beDamageData.flyStatus == FlyStatus.HitDown)
                {
                    skillType = SkillType.BeHitDown;
                }

                // Fly skills run with no targets, so their SkillProcessData has no skillTargets or
                // curSkillTarget.
                this.ProcessDoSkill((int)skillType, null);
            }
            else
            {
                this.updateRoleAnim.onEvent(evt);
            }
            this.updateRoleColor.onEvent(evt);
            Singleton<BattleClient>.me.ProcessEvent(evt);

            if (Singleton<BattleClient>.me.IsFakeBattle())
            {
                UIBelvaVexClient panel1 = PanelManage.me.GetPanel<UIBelvaVexClient>(PanelID.BattlePanelClient);
                panel1.onEvent(evt);
            }
            if (BattleDropManager.GetInstance() != null)
            {
                BattleDropManager.GetInstance().onEvent(evt);
            }
        }

        /// <summary>
        /// True while the current skill sits in slot 7 or higher; InitAllSkill fills 7, 8 and 10 to
        /// 13 with Skill0's id and 14 with a data-less skill.
        /// </summary>
        public bool IsAttackFlySkill()
        {
            if (this.skillProcessData != null
                && this.skillProcessData.skill.index >= 7)
            {
                return true;
            }
            return false;
        }

        public void BeHit(BeHitData beHitData)
        {
            if (beHitData.bullet != null)
            {
            }
        }
        public void Dodge(ClientBullet bullet)
        {
        }
        public void Dodge(Skill skill)
        {
        }
        /// <summary>
        /// Delays up to 0.0001 seconds, zero and negative included, die at once; longer ones arm
        /// timeToDeath, which Ticker polls. Example: 0.5 arms the timer and Death runs from Ticker
        /// once Try reports true.
        /// </summary>
        public void ReadyToDeath(float deathDelay = 0f)
        {
            if (deathDelay <= 0.0001f)
            {
                Death();
            }
            else
            {
                this.timeToDeath.Reset(deathDelay);
            }
        }
        /// <summary>
        /// The isAlive guard makes a second call do nothing, so the immediate path and a pending
        /// timer cannot kill twice.
        /// </summary>
        private void Death()
        {
            if (this.isAlive)
            {
                Debuger.Log("Death:roleIndex(" + roleIndex + "),Role(" + data.Name + ")");
                this.hasDeath = true;

                #region 龙龟死亡 有死亡特效处理
                // These ids end here with hasDeath already true: isAlive turns false but no
                // RoleDeath event reaches the animation, expression, visibility, panel or drop
                // listeners. Instead fog is switched off, the camera and dragon are moved and the
                // battle stateTimer grows by 10.
                if ((data.Id >= 39801 && data.Id <= 39806) || (data.Id >= 39901 && data.Id <= 39906) || data.Id == 9199)
                {
                    RenderSettings.fog = false;
                    BattleClientScene.GetInstance().MoveCamera();
                    BattleClientScene.GetInstance().MoveDragon(this);
                    Singleton<BattleClient>.me.stateTimer += 10f;
                    return;
                }
                #endregion

                var evt = new BattleEvent_Role(BattleEventType.RoleDeath, this);
                this.updateRoleAnim.onEvent(evt);
                this.expressionRoleLogic.onEvent(evt);
                this.updateRoleVisible.onEvent(evt);
                if (Singleton<BattleClient>.me.battleType != BattleType.BattleType_KOF)
                {
                    UIBelvaVexClient panel = PanelManage.me.GetPanel<UIBelvaVexClient>(PanelID.BattlePanelClient);
                    panel.onEvent(evt);
                }
                if (BattleDropManager.GetInstance() != null)
                {
                    BattleDropManager.GetInstance().onEvent(evt);
                }
            }
        }
        //异常情况战斗死亡
        public void ExpdBattleToDeath()
        {
            // Zeroing Hp also makes CanAttack false; the delay of 0 takes the immediate path in
            // ReadyToDeath.
            data.Hp = 0;
            data.Mp = 0;
            ReadyToDeath(0f);
        }
        /// <summary>
        /// Each case casts with as, which yields null when the runtime type does not match outType.
        /// Animal enter and leave and add and remove role records are accepted and ignored; unknown
        /// types only log a warning.
        /// </summary>
        public void ProcessOutBaseData(OutBase baseOut)
        {
            switch (baseOut.outType)
            {
                case OutType.OutFireSkill:
                    {
                        this.ProcessDataOutFireSkill(baseOut as OutFireSkill);
                        break;
                    }
                case OutType.OutReleaseSkill:
                    {
                        this.ProcessDataOutReleaseSkill(baseOut as OutReleaseSkill);
                        break;
                    }
                case OutType.OutRolePropertityChanged:
                    {
                        this.ProcessDataOutPropertityChanged(baseOut as OutRolePropertityChanged);
                        break;
                    }
                case OutType.OutBuffChanged:
                    {
                        this.ProcessDataOutBuffChanged(baseOut as OutBuffChanged);
                        break;
                    }
                case OutType.OutRoleDeath:
                    {
                        this.ProcessDataOutRoleDeath(baseOut as OutRoleDeath);
                        break;
                    }
                case OutType.OutCombo:
                    {
                        this.ProcessDataOutCombo(baseOut as OutCombo);
                        break;
                    }
                case OutType.OutRoleEnterBattle:
                    {
                        this.ProcessDataOutEnterBattle(baseOut as OutRoleEnterBattle);
                        break;
                    }
                case OutType.OutRoleLeaveBattle:
                    {
                        this.ProcessDataOutLeaveBattle(baseOut as OutRoleLeaveBattle);
                        break;
                    }
                case OutType.OutAnimalEnter:
                    {
                        break;
                    }
                case OutType.OutAnimalLeave:
                    {
                        break;
                    }
                case OutType.OutAddRole:
                    {
                        break;
                    }
                case OutType.OutRemoveRole:
                    {
                        break;
                    }
                case OutType.OutBuffTrigger:
                    {
                        this.ProcessDataOutBuffTrigger(baseOut as OutBuffTrigger);
                        break;
                    }
                case OutType.OutSpeciallBoss:
                    {
                        this.ProcessDataOutSpeciallBoss(baseOut as OutSpeciallBoss);
                        break;
                    }
                case OutType.OutSacrifice:
                    {
                        this.ProcessDataOutSacrifice(baseOut as OutSacrifice);
                        break;
                    }
                case OutType.OutChangeSkill:
                    {
                        this.ProcessDataOutChangeSkill(baseOut as OutChangeSkill);
                        break;
                    }
                case OutType.OutRoleSwitchScript:
                    {
                        this.ProcessDataOutRoleSwitchScript(baseOut as OutRoleSwitchScript);
                        break;
                    }
                default:
                    {
                        UnityEngine.Debug.LogWarning("Warning ProcessOutBaseData:outType(" + baseOut.outType + ")");
                        break;
                    }
            }
        }

        /// <summary>
        /// iChangeScript indexes both data.Model and data.SkillScript, falling back to entry 0 when
        /// it is past the end. Example: with two models and one script, value 1 selects Model[1]
        /// and SkillScript[0].
        /// </summary>
        private void ProcessDataOutRoleSwitchScript(OutRoleSwitchScript outRoleSwitchScript)
        {
            Debuger.LogWarning("ProcessDataOutRoleSwitchScript:roleIndex(" + this.roleIndex + "),scriptName(" + outRoleSwitchScript.iChangeScript + ")");

            string strModelName = data.Model[0];
            if (outRoleSwitchScript.iChangeScript < data.Model.Length)
            {
                strModelName = data.Model[outRoleSwitchScript.iChangeScript];
            }
            string strScriptName = data.SkillScript[0];
            if (outRoleSwitchScript.iChangeScript < data.SkillScript.Length)
            {
                strScriptName = data.SkillScript[outRoleSwitchScript.iChangeScript];
            }

            Debuger.LogWarning("ProcessDataOutRoleSwitchScript:roleIndex(" + this.roleIndex + "),strModelName(" + strModelName + "),strScriptName(" + strScriptName + ")");

            // Comparing by name works because CreateRealModel names each instance after its model.
            if (this.realmodel.name != strModelName)
            {
                this.ChangeModel(strModelName);
                //变身后若是离场状态，还原离场状态（主要针对暗黑天使）
                if (!this.isInBattle)
                {
                    // ChangeModel always shows the new model, so an off-field role hides it again
                    // here.
                    this.realmodel.SetActive(false);
                }
            }

            // A new script group is built and only the normal, Small and Big slots switch scripts;
            // every other slot keeps its old one.
            if (this.expGroupSet.m_strScriptName != strScriptName)
            {
                this.expGroupSet = new ExpGroupSet(this, strScriptName);
                Skill skillNormal = this.GetSkillFromIndex(0);
                Skill skillSmall = this.GetSkillFromIndex((int)SkillType.Small);
                Skill skillBig = this.GetSkillFromIndex((int)SkillType.Big);
                if (skillNormal != null)
                {
                    skillNormal.SwitchSillScript(strScriptName);
                }
                if (skillSmall != null)
                {
                    skillSmall.SwitchSillScript(strScriptName);
                }
                if (skillBig != null)
                {
                    skillBig.SwitchSillScript(strScriptName);
                }
            }
        }

        /// <summary>
        /// Replaces the data on the existing Skill object, so every holder of that object sees the
        /// new data.
        /// </summary>
        private void ProcessDataOutChangeSkill(OutChangeSkill outChangeSkill)
        {
            Debuger.LogWarning("ProcessDataOutChangeSkill:roleIndex(" + this.roleIndex + "),skillIndex(" + outChangeSkill.skillIndex + "),skillData.Id(" + outChangeSkill.skillData.Id + ")");

            Skill skill = this.GetSkillFromIndex(outChangeSkill.skillIndex);
            skill.data = outChangeSkill.skillData;
        }
        /// <summary>
        /// After the boss bar is shown, the panel receives an Hp property event with zero delta and
        /// no reason.
        /// </summary>
        private void ProcessDataOutSpeciallBoss(OutSpeciallBoss outSpeciallBoss)
        {
            Debuger.LogWarning("ProcessDataOutSpeciallBoss:roleIndex(" + this.roleIndex + ")");
            this.isSpecialBoss = true;

            BattleEvent_RolePropertyChanged evt = new BattleEvent_RolePropertyChanged(
                this, BattleInterface.RoleProperty.Hp, BattleInterface.GainLose.None, 0, BattleInterface.ChangePropertyByWayType.None, BattleInterface.BuffStatusType.None);
            var panel = PanelManage.me.GetPanel<UIBelvaVexClient>(PanelID.BattlePanelClient);
            panel.ShowBossHpBar(true);
            panel.onEvent(evt);
        }
        /// <summary>
        /// The beam starts at realmodel's grandparent, the station transform LoadModel parents
        /// model to. After a 2 second delay it moves over 2 seconds to the special boss from
        /// camps[1] at z 2; with no special boss the target stays at the origin. The effect's
        /// DestroyByTimeCtrl gets duation 3.
        /// </summary>
        private void ProcessDataOutSacrifice(OutSacrifice outSacrifice)
        {
            Debuger.LogWarning("ProcessDataOutSacrifice:roleIndex(" + this.roleIndex + ")");
            ClientRole roleMonster = Singleton<BattleClient>.me.camps[1].GetSpecialBoss();
            Vector3 vecTarget = Vector3.zero;
            if (null != roleMonster)
            {
                vecTarget = roleMonster.realmodel.transform.position;
                vecTarget.z = 2f;
            }

            GameObject goSacrificeBeam = Singleton<ObjectsPoolMgr>.me.CreateEffectObject("Effects/", "Degula_Xiaobianfu_Trail", true);
            goSacrificeBeam.transform.ResetLocal();
            goSacrificeBeam.transform.position = realmodel.transform.parent.parent.position;
            goSacrificeBeam.SetActive(true);

            iTween.MoveTo(goSacrificeBeam, iTween.Hash("position", vecTarget, "delay", 2.0f, "time", 2.0f));

            DestroyByTimeCtrl dyByTime = Utils.getComponentSingleton<DestroyByTimeCtrl>(goSacrificeBeam);
            dyByTime.Init(true, "Effects/", 0f);
            dyByTime.duation = 3f;
        }

        /// <summary>
        /// Only PassiveSkill buffs show text, and only while Hp is above zero unless the trigger is
        /// Dead. The first eight digits of the buff id form the passive skill id: buff 1234567801
        /// gives 12345678. Ids shorter than eight digits show nothing.
        /// </summary>
        private void ProcessDataOutBuffTrigger(OutBuffTrigger outBuffTrigger)
        {
            BuffData buffData = DataConvert1.ToBattle(Singleton<Table<BuffTableData>>.me.GetById(outBuffTrigger.buffid));
            if (buffData == null)
            {
                return;
            }
            if (buffData.BuffType == BuffType.PassiveSkill && (buffData.Trigger == TriggerType.Dead || this.data.Hp > 0))
            {
                string strId = buffData.Id.ToString();
                if (strId.Length >= 8)
                {
                    strId = strId.Substring(0, 8);
                    int passtiveId = int.Parse(strId);

                    PassiveSkillTableData passtive = Singleton<Table<PassiveSkillTableData>>.me.GetById(passtiveId);
                    if (passtive != null)
                    {
                        UiFloatEffect.Begin(this, FloatEffectType.PassiveSkill, 0, false, passtive.SkillName);
                    }
                }
            }
        }
        /// <summary>
        /// The aid branch needs slot 0, an aid index of 0 or more and exactly one target. The
        /// target, not the aid, is moved next to the aid's station and gets the AidProtection text.
        /// The skill runs in every case afterwards.
        /// </summary>
        private void ProcessDataOutFireSkill(OutFireSkill dataOutFireSkill)
        {
            Debuger.LogWarning("ProcessDataOutFireSkill:roleIndex(" + this.roleIndex + "),skillIndex(" + dataOutFireSkill.skillIndex + "),iAidTarget(" + dataOutFireSkill.iAidTarget + ")");

            if (dataOutFireSkill.skillIndex == 0 && dataOutFireSkill.iAidTarget >= 0 && dataOutFireSkill.targets.Count == 1)
            {
                ClientRole roleAid = Singleton<BattleClient>.me.GetRoleFromIndex(dataOutFireSkill.iAidTarget);
                ClientRole roleTarget = Singleton<BattleClient>.me.GetRoleFromIndex(dataOutFireSkill.targets[0]);

                if (roleAid != null && roleTarget != null)
                {
                    //移动保护客户端英雄
                    roleTarget.SetAidMoveTarget(roleAid);
                    UiFloatEffect.Begin(roleTarget, FloatEffectType.AidProtection);
                }
            }

            this.ProcessDoSkill(dataOutFireSkill.skillIndex, dataOutFireSkill.targets);
        }

        /// <summary>
        /// Damage applies only when no dodge or immunity flag is set and damage is non-zero. The
        /// BeHit skill comes from the defender index while BeDamage runs on the damager index, so
        /// the two can name different roles.
        /// </summary>
        private void ProcessDataOutReleaseSkill(OutReleaseSkill dataOutReleaseSkill)
        {
            bool bIsDamage = dataOutReleaseSkill.isDodge == false
                && dataOutReleaseSkill.isInvincibleImmune == false
                && dataOutReleaseSkill.isPhysicImmune == false
                && dataOutReleaseSkill.isMagicImmune == false
                && dataOutReleaseSkill.isSkillImmune == false;

            if (bIsDamage == true && dataOutReleaseSkill.damage != 0)
            {
                BeDamageData beHitData = new BeDamageData();

                ClientRole attacker = Singleton<BattleClient>.me.GetRoleFromIndex(dataOutReleaseSkill.attackerIndex);
                ClientRole definder = Singleton<BattleClient>.me.GetRoleFromIndex(dataOutReleaseSkill.definderIndex);
                ClientRole damager = Singleton<BattleClient>.me.GetRoleFromIndex(dataOutReleaseSkill.damagerIndex);

                beHitData.attacker = attacker;
                beHitData.skill = attacker.GetSkillFromIndex(dataOutReleaseSkill.skillIndex);
                beHitData.selfbehitskill = definder.GetSkillFromIndex((int)SkillType.BeHit);
                beHitData.isFirstRelease = dataOutReleaseSkill.isFirstHit;
                beHitData.isLastRelease = dataOutReleaseSkill.isLastHit;
                beHitData.damage = dataOutReleaseSkill.damage;
                beHitData.isCritical = dataOutReleaseSkill.isCritical;
                beHitData.isAddDamage = dataOutReleaseSkill.isAddDamage;
                beHitData.isSubDamage = dataOutReleaseSkill.isSubDamage;
                beHitData.flyStatus = dataOutReleaseSkill.flyStatus;
                Debuger.Log("ProcessDataOutReleaseSkill.bIsDamage:isAddDamage(" + beHitData.isAddDamage + "),isCritical(" + beHitData.isCritical + "),flyStatus(" + beHitData.flyStatus + ")");

                damager.BeDamage(beHitData);
            }

            // The float text uses damagerIndex on its own, so it also shows for dodges and
            // immunities where no damage was dealt.
            ClientRole role = Singleton<BattleClient>.me.GetRoleFromIndex(dataOutReleaseSkill.damagerIndex);
            if (role != null)
            {
                // Fixed priority: invincible, physic, magic, skill immunity, dodge, JiSi, then
                // partial damage immunity. Example: dodge with magic immunity shows MigicImmune
                // only. JiSi and lDamageImmune do not block damage, so their text can appear
                // alongside a hit.
                FloatEffectType FloatType = FloatEffectType.None;
                if (dataOutReleaseSkill.isInvincibleImmune)
                {
                    FloatType = FloatEffectType.Invincible;
                }
                else if (dataOutReleaseSkill.isPhysicImmune)
                {
                    FloatType = FloatEffectType.PhysicImmune;
                }
                else if (dataOutReleaseSkill.isMagicImmune)
                {
                    FloatType = FloatEffectType.MigicImmune;
                }
                else if (dataOutReleaseSkill.isSkillImmune)
                {
                    FloatType = FloatEffectType.SkillImmune;
                }
                else if (dataOutReleaseSkill.isDodge)
                {
                    FloatType = FloatEffectType.Dodge;
                }
                else if (dataOutReleaseSkill.isJiSi)
                {
                    FloatType = FloatEffectType.JiSi;
                }
                else if (dataOutReleaseSkill.lDamageImmune > 0)
                {
                    FloatType = FloatEffectType.SubDamage;
                }

                if (FloatType != FloatEffectType.None)
                {
                    UiFloatEffect.Begin(role, FloatType);
                    if (role.model != null)
                    {
                        DebugUiFloatEffect.Begin(role.model, FloatType);
                    }
                }
            }
        }
        /// <summary>
        /// Gain or Lose follows the sign of deita, not of the new value: current 80 with deita -20
        /// gives Lose, and deita 0 gives None. The reason, when present, supplies the way and buff
        /// type carried by the event.
        /// </summary>
        private void ProcessDataOutPropertityChanged(OutRolePropertityChanged dataOutPropertityChanged)
        {
            switch (dataOutPropertityChanged.roleProperty)
            {
                case RoleProperty.Hp:
                    // The role stores the absolute value sent, not the delta.
                    this.data.Hp = dataOutPropertityChanged.current;
                    break;
                case RoleProperty.Mp:
                    this.data.Mp = dataOutPropertityChanged.current;
                    break;
                case RoleProperty.MaxHp:
                    this.data.MaxHp = dataOutPropertityChanged.current;
                    break;
                case RoleProperty.MaxMp:
                    this.data.MaxMp = dataOutPropertityChanged.current;
                    break;
                case RoleProperty.Ap:
                    this.data.Ap = dataOutPropertityChanged.current;
                    break;
                case RoleProperty.Dmp:
                    this.data.Dmp = dataOutPropertityChanged.current;
                    break;
                case RoleProperty.Dpp:
                    this.data.Dpp = dataOutPropertityChanged.current;
                    break;
                case RoleProperty.Sp:
                    this.data.Sp = dataOutPropertityChanged.current;
                    break;
                case RoleProperty.Cp:
                    this.data.Cp = dataOutPropertityChanged.current;
                    break;
                case RoleProperty.Dcp:
                    this.data.Dcp = dataOutPropertityChanged.current;
                    break;
                case RoleProperty.Tp:
                    this.data.Tp = dataOutPropertityChanged.current;
                    break;
                case RoleProperty.Dtp:
                    this.data.Dtp = dataOutPropertityChanged.current;
                    break;
                case RoleProperty.Efb:
                    this.data.Efb = dataOutPropertityChanged.current;
                    break;
                default:
                    UnityEngine.Debug.LogWarning("Warning ProcessDataOutPropertityChanged:roleProperty(" + dataOutPropertityChanged.roleProperty + ")");
                    break;
            }

            GainLose changeGainLose = GainLose.None;
            if (dataOutPropertityChanged.deita > 0)
            {
                changeGainLose = GainLose.Gain;
            }
            else if (dataOutPropertityChanged.deita < 0)
            {
                changeGainLose = GainLose.Lose;
            }

            ChangePropertyByWayType ByWay = ChangePropertyByWayType.None;
            BuffStatusType ByBuffType = BuffStatusType.None;
            if (dataOutPropertityChanged.reson != null)
            {
                ByWay = dataOutPropertityChanged.reson.byway;
                ByBuffType = dataOutPropertityChanged.reson.type;
            }

            var evt = new BattleEvent_RolePropertyChanged(this, dataOutPropertityChanged.roleProperty, changeGainLose, (float)dataOutPropertityChanged.deita, ByWay, ByBuffType);
            //力量减少时不播放受击动作和特效
            if (dataOutPropertityChanged.reson == null || (dataOutPropertityChanged.reson != null && dataOutPropertityChanged.reson.byway != ChangePropertyByWayType.ChangeStrength))
            {
                // ProcessEvent and the state updater are the only consumers skipped for
                // ChangeStrength; the panel, HP bars and expression logic below still receive the
                // event.
                Singleton<BattleClient>.me.ProcessEvent(evt);
                this.updateRoleStateEffect.onEvent(evt);
            }

            if (Singleton<BattleClient>.me.battleType != BattleType.BattleType_KOF)
            {
                UIBelvaVexClient panel = PanelManage.me.GetPanel<UIBelvaVexClient>(PanelID.BattlePanelClient);
                panel.onEvent(evt);
            }

            // Shows the property name and delta on the model, for example Hp:-20.
            DebugUiFloatEffect.Begin(model, dataOutPropertityChanged.roleProperty.ToString() + ":" + dataOutPropertityChanged.deita);
            if (Singleton<BattleClient>.me.battleType == BattleType.BattleType_KOF)
            {
                // KOF refreshes its bars only for Hp and Mp; other modes refresh the HP bar for
                // any property.
                if (dataOutPropertityChanged.roleProperty == RoleProperty.Hp || dataOutPropertityChanged.roleProperty == RoleProperty.Mp)
                {
                   PanelManage.me.GetPanel<UIBattleKOFClient>(PanelID.BattleKOFPanelClient).SetHpAndMp(this);
                }
            }
            else
            {
                UIHpBar.SetRole(this);
            }

            this.expressionRoleLogic.onEvent(evt);
        }
        /// <summary>
        /// Gain builds a buff from the table with the uid from the record. Lose looks it up by uid,
        /// and a missing uid reaches RemoveBuff as null, which logs an error and returns.
        /// UpdateBuffs then compacts any nulled slot, so compaction happens here rather than inside
        /// RemoveBuff.
        /// </summary>
        private void ProcessDataOutBuffChanged(OutBuffChanged dataOutBuffChanged)
        {
            if (dataOutBuffChanged.gainlose == GainLose.Gain)
            {
                BuffData buffTemplateData = DataConvert1.ToBattle(Singleton<Table<BuffTableData>>.me.GetById(dataOutBuffChanged.buffid));
                if (buffTemplateData != null)
                {
                    var buff = new ClientBuff(buffTemplateData, this, dataOutBuffChanged.uid, null);
                    AddBuff(buff);
                }
            }
            else if (dataOutBuffChanged.gainlose == GainLose.Lose)
            {
                ClientBuff buff = this.GetBuffFromUID(dataOutBuffChanged.uid);
                this.RemoveBuff(buff);
            }
            else
            {
                UnityEngine.Debug.LogWarning("Warning ProcessDataOutBuffChanged:gainlose(" + dataOutBuffChanged.gainlose + "),buffid(" + dataOutBuffChanged.buffid + "),roleIndex(" + roleIndex + ")");
            }
            this.UpdateBuffs();
        }
        /// <summary>
        /// A role running its Death slot waits the skill's total duration and sets
        /// isHaveDeathSkill; otherwise it waits the delay the animation updater reports.
        /// ReadyToDeath then picks immediate death or the timer.
        /// </summary>
        private void ProcessDataOutRoleDeath(OutRoleDeath dataOutRoleDeath)
        {
            float delayTime = 0f;
            if (this.skillProcessData != null && this.skillProcessData.skill != null && this.skillProcessData.skill.index == (int)SkillType.Death)
            {
                delayTime = this.skillProcessData.skill.GetTotalDuration();
                this.isHaveDeathSkill = true;
            }
            else
            {
                delayTime = this.updateRoleAnim.GetDelayTimeFromPlayAnim();
            }
            this.ReadyToDeath(delayTime);
        }
        /// <summary>
        /// Mail messages are sent only when no BattleClientDebug instance exists and only for
        /// non-zero combo ids; the flag is true when either send reports true. It is computed in
        /// KOF battles too, where the combo panel and sound are skipped.
        /// </summary>
        private void ProcessDataOutCombo(OutCombo dataOutCombo)
        {
            bool bIsSendGetPetSalePrizeMailMsgClient = false;
            if (BattleClientDebug.GetInstance() == null)
            {
                bool bIsSendGetPetSalePrizeMailMsgClient1 = (dataOutCombo.comboId1 == 0 ? false : DataManager.getComboData().SendGetMailMsg(dataOutCombo.comboId1));
                bool bIsSendGetPetSalePrizeMailMsgClient2 = (dataOutCombo.comboId2 == 0 ? false : DataManager.getComboData().SendGetMailMsg(dataOutCombo.comboId2));
                bIsSendGetPetSalePrizeMailMsgClient = bIsSendGetPetSalePrizeMailMsgClient1 || bIsSendGetPetSalePrizeMailMsgClient2;
            }


            if (Singleton<BattleClient>.me.battleType != BattleType.BattleType_KOF)
            {
                PanelManage.me.GetPanel<UIBelvaVexClient>(PanelID.BattlePanelClient).ShowCombo(this, dataOutCombo.comboId1, dataOutCombo.comboId2, bIsSendGetPetSalePrizeMailMsgClient);
                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0030", AudioManager.ChannelName.Sound, false, false);
            }
        }
        /// <summary>
        /// SetEnable sends RoleEnable, then the visibility and buff-effect bits go straight into
        /// mask with no mask-change event. The spawn effect plays only when step is above zero,
        /// with argument 3 in KOF and 1 in Trial; other modes play none but still refresh the HP
        /// bar.
        /// </summary>
        public void ProcessDataOutEnterBattle(OutRoleEnterBattle dataOutEnterBattle)
        {
            Debuger.LogWarning("ProcessDataOutEnterBattle:roleIndex(" + dataOutEnterBattle.roleIndex + ")");
            this.SetEnable(true);
            this.mask |= (int)RoleMask.ModelVisible;
            this.mask |= (int)RoleMask.ShowBuffEffect;
            if (Singleton<BattleClient>.me.battleType == BattleType.BattleType_KOF)
            {
                if (Singleton<BattleClient>.me.step > 0)
                {
                    Singleton<BattleClient>.me.GetEffectManager().PlayEffect("s_guai_chusheng",
                                                        model.transform.position,
                                                        Quaternion.identity, 3f, "Effects/s_buff/");
                }
            }
            else
            {
                if (Singleton<BattleClient>.me.battleType == BattleType.BattleType_Trial)
                {
                    if ( Singleton<BattleClient>.me.step > 0)
                    {
                        Singleton<BattleClient>.me.GetEffectManager().PlayEffect("s_guai_chusheng",
                                                                       model.transform.position,
                                                                       Quaternion.identity, 1f, "Effects/s_buff/");
                    }
                }
                UIHpBar.SetRole(this);
            }
            
        }
        /// <summary>
        /// Fake battles keep the role with id 9144 in place. Otherwise the role is disabled and
        /// every mask bit is cleared directly, so no Lose events are sent.
        /// </summary>
        public void ProcessDataOutLeaveBattle(OutRoleLeaveBattle dataOutLeaveBattle)
        {
            if (Singleton<BattleClient>.me.IsFakeBattle() && data.Id == 9144)
            {
                return;
            }
            this.SetEnable(false);
            this.mask = 0;
        }
        /// <summary>
        /// Null for any index InitAllSkill left empty, such as a slot whose id was 0.
        /// </summary>
        public Skill GetSkillFromIndex(int iSkillIndex)
        {
            if (this.m_mapSkills.ContainsKey(iSkillIndex))
            {
                return this.m_mapSkills[iSkillIndex];
            }
            return null;
        }
        /// <summary>
        /// First non-null buff with that uid; null with a warning when none matches.
        /// </summary>
        private ClientBuff GetBuffFromUID(int iUID)
        {
            ClientBuff buff = null;
            for (int i = 0; i < this.buffs.Count; i++)
            {
                if (this.buffs[i] != null && this.buffs[i].m_iUID == iUID)
                {
                    buff = this.buffs[i];
                    break;
                }
            }
            if (buff == null)
            {
                Debuger.LogWarning("GetBuffFromUID:iUID(" + iUID + ")");
            }
            return buff;
        }
        /// <summary>
        /// A fresh SkillProcessData replaces the previous one, so IsAttackFlySkill and
        /// ProcessDataOutRoleDeath see the latest skill. Targets are resolved by index through the
        /// battle singleton and the first becomes curSkillTarget; with a null or empty list both
        /// stay unset. ResumeStateTimer receives the skill before its script runs.
        /// </summary>
        private void ProcessDoSkill(int iSkillIndex, List<int> listSkillTargets, int iAidTarget = -1)
        {
            this.skillProcessData = new SkillProcessData();
            this.skillProcessData.attacker = this;
            Skill skill = this.GetSkillFromIndex(iSkillIndex);
            this.skillProcessData.skill = skill;

            int iSkillTargetCount = 0;
            if (listSkillTargets != null)
            {
                iSkillTargetCount = listSkillTargets.Count;
            }
            if (iSkillTargetCount > 0)
            {
                this.skillProcessData.skillTargets = new ClientRole[iSkillTargetCount];
                for (int i = 0; i < iSkillTargetCount; i++)
                {
                    this.skillProcessData.skillTargets[i] = Singleton<BattleClient>.me.GetRoleFromIndex(listSkillTargets[i]);
                }
                this.skillProcessData.curSkillTarget = this.skillProcessData.skillTargets[0];
            }

            Singleton<BattleClient>.me.ResumeStateTimer(skill);

            // A skill without a script group only logs an error; the state timer has already been
            // resumed by then.
            if (skill.expParserGroup != null)
            {
                skill.expParserGroup.Do(this.skillProcessData);
            }
            else
            {
                Debuger.LogError("Error ProcessDoSkill:iSkillIndex(" + iSkillIndex + ")");
            }

        }

        /// <summary>
        /// Goes through GetBoneTransform, so a missing bone yields the model root's position.
        /// </summary>
        public Vector3 GetBonePosition(string strTargetBone) {
            return this.GetBoneTransform(strTargetBone).position;
        }

        /// <summary>
        /// Searches the model hierarchy by name; a missing bone logs a warning and returns the
        /// model root instead of null.
        /// </summary>
        public Transform GetBoneTransform(string strTargetBone) {
            Transform anchorTransform = this.model.transform;

            GameObject parent = Utils.FindGameObjectInChildren(strTargetBone, anchorTransform);
            if (parent != null) {
                anchorTransform = parent.transform;
            }
            else {
                Debuger.LogWarning("Warning GetAnchor:name(" + anchorTransform.name + "),strAnchor(" + strTargetBone + ")");
            }
            return anchorTransform;
        }

        /// <summary>
        /// updateRoleAnim only exists after LoadModel.
        /// </summary>
        public void AddPlayAnim(string strAnim, float fDuation, float fDelay)
        {
            this.updateRoleAnim.AddAnim(strAnim, fDuation, fDelay);
        }
        /// <summary>
        /// Two rules: id modulo 1000 above 40 with id divided by 10000 equal to 3, or any role at
        /// index 9 or above in a world boss battle. Example: 30041 gives 41 and 3, so true; 30040
        /// gives 40, so false unless the second rule applies.
        /// </summary>
        public bool IsSpecialBoss()
        {
            int bossType = data.Id;
            if (bossType % 1000 >40 && bossType / 10000 == 3)
            {
                return true;
            }
            //世界Boss中客户端原始数据除主角外，所有对手均为系统generate的对手
            if (Singleton<BattleClient>.me.battleType == BattleType.BattleType_WorldBoss && roleIndex >= 9)
            {
                return true;
            }
            return false;
        }
        //给角色设置互助保护移动目标位置（只针对客户端的英雄有效）
        public void SetAidMoveTarget(ClientRole roleAid)
        {
            // This role's station transform moves to the aid's station plus one unit on x, flipped
            // to minus one for roleIndex 9 and above. Example: aid at (3, 0, 0) puts a role at
            // index 2 at (4, 0, 0) and one at index 10 at (2, 0, 0). A second call before
            // ResetAidMovePos saves the already moved position.
            Transform traAid = BattleClientScene.GetInstance().GetRoleTransform(roleAid.statioin);

            Transform traRoleTarget = BattleClientScene.GetInstance().GetRoleTransform(this.statioin);
            Vector3 vecTargetPos = new Vector3(1f, 0f, 0f); //偏移
            if (roleIndex >= 9)
                vecTargetPos.x = -vecTargetPos.x; 


            m_vecInitStationPos = traRoleTarget.position;       //记录原始坐标
            traRoleTarget.position = traAid.position + vecTargetPos;
            m_bIsAidMove = true;
        }
        //还原位置
        public void ResetAidMovePos()
        {
            // Acts only after SetAidMoveTarget; clearing the flag makes a second call do nothing.
            if (m_bIsAidMove == true)
            {
                Transform traRoleTarget = BattleClientScene.GetInstance().GetRoleTransform(this.statioin);
                traRoleTarget.position = m_vecInitStationPos;
                m_bIsAidMove = false;
            }
        }

        public void RefreshRoleState(ClientBuff buff, bool bIsChange)
        {
            this.updateRoleStateEffect.RefreshBuffEffect(buff, bIsChange);
        }

        /// <summary>
        /// Returns a new list, empty when nothing matches; null slots are skipped.
        /// </summary>
        public List<ClientBuff> FindBuffsByType(BuffStatusType eType)
        {
            List<ClientBuff> _list = new List<ClientBuff>();

            for (int i = 0; i < this.buffs.Count; i++)
            {
                if (this.buffs[i] != null && this.buffs[i].type == eType)
                {
                    _list.Add(this.buffs[i]);
                }
            }

            return _list;

        }
        /// <summary>
        /// Projects w_top from world to screen with the battle camera, then from screen back to
        /// world with the current UI camera, and flattens z to 0. Returns Vector3.zero when
        /// realmodel, w_top or a current UI camera is missing.
        /// </summary>
        public Vector3 GetHpBarPostion()
        {
            Vector3 vResult = Vector3.zero;
            if (this.realmodel != null)
            {
                Transform trans = this.realmodel.transform.FindChild("w_top");
                if (trans != null)
                {
                    Vector3 vOffset = trans.position;
               
                    Vector3 vScreenPoint = BattleClientScene.GetInstance().GetBattleCamera().WorldToScreenPoint(vOffset);

                    if (UICamera.currentCamera != null)
                    {
                        vResult = UICamera.currentCamera.ScreenToWorldPoint(vScreenPoint);
                        vResult.z = 0f;
                    }
                }
            }
            return vResult;
        }

       
    }
}
