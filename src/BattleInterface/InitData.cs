/*
 * Declares the data passed between the battle host and its callers. On the input side are records
 * for roles, skills, buffs, occupations and monster groups, the InitData bundle of paths, flags
 * and delegates, and InputData describing one battle. On the output side, each OutStepData carries
 * a list of OutBase entries. Every OutBase subclass passes its own OutType to the base
 * constructor, so consumers can switch on outType and cast. BattleResult with BattleStats
 * summarises a finished battle, and FlowData and its subclasses describe flow switches. Apart from
 * constructors, these types hold data only.
 */
using System.Collections.Generic;

namespace BattleInterface
{
    /// <summary>
    /// 伤害原因
    /// </summary>
    public class ReasonForRolePropertityChange
    {
        /// <summary>
        /// 造成伤害的方式
        /// </summary>
        public ChangePropertyByWayType byway;

        /// <summary>
        /// buff收到影响的原因
        /// </summary>         
        public BuffStatusType type;

        /// <summary>
        /// 造成伤害的角色
        /// </summary>
        public int casterrootIndex;

        /// <summary>
        /// 本次作用是否为最后一次打击，如果是才触发后面各种逻辑，减直接生命值，装甲值，击杀。
        /// </summary>
        public bool isLastHit = true;

        /// <summary>
        /// Defaults to true like isLastHit, so a reason built with any constructor except the
        /// three-argument one counts as both the first and the last hit.
        /// </summary>
        public bool isFirstHit = true;

        /// <summary>
        /// Leaves byway and type at their enum defaults and casterrootIndex at 0, with both hit
        /// flags true.
        /// </summary>
        public ReasonForRolePropertityChange()
        {
        }

        /// <summary>
        /// Sets type to None explicitly; casterrootIndex stays 0 and both hit flags stay true.
        /// </summary>
        public ReasonForRolePropertityChange(ChangePropertyByWayType byway )
        {
            this.byway = byway;
            this.type = BuffStatusType.None;
        }

        /// <summary>
        /// Records the status type and the caster's index, while both hit flags keep their true
        /// defaults.
        /// </summary>
        public ReasonForRolePropertityChange(ChangePropertyByWayType byway, BuffStatusType type,int casterrootIndex )
        {
            this.byway = byway;
            this.type = type;
            this.casterrootIndex = casterrootIndex;
        }

        /// <summary>
        /// The only constructor that can set either hit flag to false; type keeps its enum default
        /// and casterrootIndex stays 0.
        /// </summary>
        public ReasonForRolePropertityChange(ChangePropertyByWayType byway,bool isFirstHit,bool isLastHit)
        {
            this.byway = byway;
            this.isFirstHit = isFirstHit;
            this.isLastHit = isLastHit;
        }
    }

    /// <summary>
    /// 角色数据
    /// </summary>
    public class RoleData
    {
        /// <summary>
        /// Every member of this class is an auto-property, so a property-by-property copy such as
        /// Utils.DeepCopy carries over all of a role's values. The array properties Model,
        /// SkillScript, SkillSeq and CardQualityProf would hold the same array in original and
        /// copy, not duplicates.
        /// </summary>
        public RoleData()
        {
        }

        /// <summary>
        /// 人物id
        /// </summary>
        public int Id
        {
            get;
            set;
        } 

        /// <summary>
        /// 人物名字
        /// </summary>
        public string Name
        {
            get;
            set;
        } 

        /// <summary>
        /// 人物类型
        /// </summary>
        public int Type
        {
            get;
            set;
        } 

        /// <summary>
        /// 图片
        /// </summary>
        public string Icon
        {
            get;
            set;
        } 

        /// <summary>
        /// 模型
        /// </summary>
        public string[] Model
        {
            get;
            set;
        } 

        /// <summary>
        ///     模型缩放
        /// </summary>
        public float ModelScale
        {
            get;
            set;
        } 

        /// <summary>
        ///     角色性别
        /// </summary>
        public Sex CardSex
        {
            // Read by Trigger_NvDiShiHua: a Male bearer always fires it, while any other value
            // depends on a random roll.
            get;
            set;
        } 

        /// <summary>
        /// 生命成长系数
        /// </summary>
        public float HealthGrowth
        {
            get;
            set;
        } 

        /// <summary>
        /// 攻击成长系数
        /// </summary>
        public float ApGrowth
        {
            get;
            set;
        } 

        /// <summary>
        /// 物理防御成长系数
        /// </summary>
        public float DppGrowth
        {
            get;
            set;
        } 

        /// <summary>
        /// 魔法防御成长系数
        /// </summary>
        public float DmpGrowth
        {
            get;
            set;
        } 

        /// <summary>
        /// 法术御伤加深成长系数
        /// </summary>
        public float TpGrowth
        {
            get;
            set;
        } 

        /// <summary>
        /// 法术御伤减免成长系数
        /// </summary>
        public float DtpGrowth
        {
            get;
            set;
        } 

        /// <summary>
        /// 技能脚本
        /// </summary>
        public string[] SkillScript
        {
            get;
            set;
        }

        #region 战斗数值

        /// <summary>
        /// 物理攻击
        /// </summary>
        public long Ap
        {
            get;
            set;
        } 

        /// <summary>
        /// 物理防御
        /// </summary>
        public long Dpp
        {
            get;
            set;
        } 

        /// <summary>
        /// 魔法防御
        /// </summary>
        public long Dmp
        {
            get;
            set;
        } 

        /// <summary>
        /// 速度
        /// </summary>
        public long Sp
        {
            get;
            set;
        } 

        /// <summary>
        /// 法术御伤加深
        /// </summary>
        public long Tp
        {
            get;
            set;
        } 

        /// <summary>
        /// 法术御伤减免
        /// </summary>
        public long Dtp
        {
            get;
            set;
        } 

        /// <summary>
        /// 坚持度
        /// </summary>
        public long Cp
        {
            get;
            set;
        } 

        /// <summary>
        /// 无视坚持
        /// </summary>
        public long Dcp
        {
            get;
            set;
        } 

        /// <summary>
        /// 当前生命
        /// </summary>
        public long Hp
        {
            // Trigger_SelfHpUnder40Per compares this against 40% of MaxHp after each HP loss. It
            // is a long here, unlike the int Hp of CardResultData.
            get;
            set;
        } 

        /// <summary>
        /// 当前mp
        /// </summary>
        public long Mp
        {
            get;
            set;
        } 

        /// <summary>
        /// 最大生命
        /// </summary>
        public long MaxHp
        {
            // The base of that 40% limit. A MaxHp of 0 makes the limit 0, so that trigger cannot
            // fire for the role.
            get;
            set;
        } 

        public long MaxMp
        {
            get;
            set;
        } 

        /// <summary>
        /// 需要能量比例
        /// </summary>
        public long Efb
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// 0号技能
        /// </summary>
        public int Skill0
        {
            get;
            set;
        } 

        /// <summary>
        /// 1号技能
        /// </summary>
        public int Skill1
        {
            get;
            set;
        } 

        /// <summary>
        /// 2号技能
        /// </summary>
        public int Skill2
        {
            get;
            set;
        } 

        /// <summary>
        /// 3号技能
        /// </summary>
        public int Skill3
        {
            get;
            set;
        } 

        public int Skill4
        {
            get;
            set;
        }

        /// <summary>
        /// 2级奥义技能
        /// </summary>
        public int GodSkill0
        {
            get;
            set;
        } 

        /// <summary>
        /// 5级奥义技能
        /// </summary>
        public int GodSkill1
        {
            get;
            set;
        } 

        public int Pursuit0
        {
            get;
            set;
        }

        public int Pursuit1
        {
            get;
            set;
        }

        /// <summary>
        /// 是否是怪
        /// </summary>
        public bool IsBoss
        {
            get;
            set;
        } 

        /// <summary>
        /// 技能序列
        /// </summary>
        public int[] SkillSeq
        {
            get;
            set;
        }

        public int Rhp
        {
            get;
            set;
        }

        public int Rep
        {
            get;
            set;
        }

        public int Start
        {
            get;
            set;
        }

        public int Quality
        {
            get;
            set;
        }

        /// <summary>
        /// 佣兵卡职业
        /// </summary>
        public int CardProf
        {
            get;
            set;
        }

        /// <summary>
        /// 佣兵卡等级
        /// </summary>
        public int Level
        {
            get;
            set;
        }

        /// <summary>
        /// 职业升级带来的属性加成
        /// </summary>
        public int[] CardQualityProf
        {
            get;
            set;
        }

        /// <summary>
        /// 是否突破临界值
        /// </summary>
        public bool Break
        {
            get;
            set;
        }
    }
    
    /// <summary>
    /// 技能数据
    /// </summary>
    public class SkillData
    {
        /// <summary>
        /// SkillData.Type is the value that Trigger_SelfNormalSkill, Trigger_SelfNormalSkillEnd,
        /// Trigger_SelfSmallSkill and Trigger_SelfBigSkill compare with SkillType.Normal, Small and
        /// Big.
        /// </summary>
        public SkillData()
        {
        }

        /// <summary>
        /// 技能ID
        /// </summary>
        public int Id
        {
            get;set;
        }

        /// <summary>
        /// 技能类型
        /// </summary>
        public SkillType Type
        {
            get;set;
        }

        /// <summary>
        /// 技能名称
        /// </summary>
        public string SkillName
        {
            get;set;
        }

        /// <summary>
        /// 技能MP消耗
        /// </summary>
        public int DeitaMp
        {
            get;set;
        }

        /// <summary>
        /// 技能图片
        /// </summary>
        public string Img
        {
            get;set;
        }

        /// <summary>
        /// 技能语音
        /// </summary>
        public string CutInMic
        {
            get;
            set;
        }

        /// <summary>
        /// 消耗MP转HP
        /// </summary>
        public long AbsorbMP
        {
            get;set;
        }

        /// <summary>
        /// 技能伤害类型
        /// </summary>
        public DamageType SkillDamageType
        {
            get;set;
        }

        /// <summary>
        /// 技能作用目标
        /// </summary>
        public TargetSelect SkillTarget
        {
            get;set;
        }

        /// <summary>
        /// 技能作用目标阵营
        /// </summary>
        public TargetCamp SkillTargetCamp
        {
            get;set;
        }

        /// <summary>
        ///  技能作用角色属性
        /// </summary>
        public RoleProperty EffectProperty
        {
            get;set;
        }

        /// <summary>
        /// 技能作用角色属性的值
        /// </summary>
        public long EffectValue
        {
            get;set;
        }

        /// <summary>
        /// 最终附加伤害
        /// </summary>
        public long AddDamage
        {
            get;set;
        }

        /// <summary>
        /// 附加buffId
        /// </summary>
        public int BuffId
        {
            get;set;
        }

        /// <summary>
        /// 附加buff回合数
        /// </summary>
        public int BuffCount
        {
            get;set;
        }

        /// <summary>
        /// 附加buff的作用目标
        /// </summary>
        public TargetSelect BufferTarget
        {
            get;set;
        }

        /// <summary>
        /// 附加buff的作用目标阵营
        /// </summary>
        public TargetCamp BufferTargetCamp
        {
            get;set;
        }

        /// <summary>
        /// 触发概率
        /// </summary>
        public long BuffComeProb
        {
            get;set;
        }

        // 组合一
        public BuffCompType CompType1
        {
            // Combination one groups CompType1, ComStatus1, ComBuffId1 and ComId1; combination two
            // repeats the same four fields with the suffix 2.
            get;set;
        }

        public BuffStatusType ComStatus1
        {
            get;set;
        }

        public int ComBuffId1
        {
            get;set;
        }

        public int ComId1
        {
            get;set;
        }

        // 组合二
        public BuffCompType CompType2
        {
            get;set;
        }

        public BuffStatusType ComStatus2
        {
            get;set;
        }
        public int ComBuffId2
        {
            get;set;
        }

        public int ComId2
        {
            get;set;
        }

        /// <summary>
        /// 加持属性一
        /// </summary>
        public RoleProperty PassivePropertyType1
        {
            get;set;
        }

        /// <summary>
        /// 加持属性二
        /// </summary>
        public RoleProperty PassivePropertyType2
        {
            get;set;
        }

        /// <summary>
        /// 加持值，如果是beishu 则为万分比；如果为bihual 则为实际值
        /// </summary>
        public long PassivePropertyValue1
        {
            get;set;
        }

        /// <summary>
        /// The second passive value, paired by its number with PassivePropertyType2, just as
        /// PassivePropertyValue1 pairs with PassivePropertyType1.
        /// </summary>
        public long PassivePropertyValue2
        {
            get;set;
        }
    }

    /// <summary>
    /// Here SkillType is a plain int property, not the SkillType enum that SkillData.Type uses, so
    /// comparing the two needs a cast.
    /// </summary>
    public class PursuitSkillData
    {
        public PursuitSkillData()
        {
        }

        public int Id
        {
            get;
            set;
        }

        public string SkillName
        {
            get;
            set;
        }

        public int SkillType
        {
            get;
            set;
        }

        /// <summary>
        /// This class fixes no length for Param and leaves it null by default, so readers must
        /// check both before indexing.
        /// </summary>
        public int[] Param
        {
            get;
            set;
        }

        public int Buff
        {
            get;
            set;
        }

        public int OpenLevel
        {
            get;
            set;
        }
    }
    
    /// <summary>
    /// buff数据
    /// </summary>
    public class BuffData
    {
        /// <summary>
        /// 初始化buff数据
        /// </summary>
        public BuffData()
        {
        }

        /// <summary>
        /// buff id
        /// </summary>
        public int Id
        {
            get;set;
        }

        /// <summary>
        /// buff类型，类型为debuff 或者 buff 
        /// </summary>
        public BuffType BuffType
        {
            get;set;
        }

        /// <summary>
        /// buff的类型，如眩晕  debuff 增速 等
        /// </summary>
        public BuffStatusType Type
        {
            get;set;
        }

        /// <summary>
        /// buff 名字
        /// </summary>
        public string Name
        {
            get;set;
        }

        /// <summary>
        /// buff特效名称
        /// </summary>
        public string FxEffectName
        {
            get;set;
        }

        /// <summary>
        /// 123 分别表示特效结点
        /// </summary>
        public string FxEffectAnchor
        {
            get;set;
        }

        /// <summary>
        ///  buff 触发条件类型
        /// </summary>
        public TriggerType Trigger
        {
            // Holds the same TriggerType values that Trigger.New and CreateTrigger map to Trigger
            // subclasses; None, or a value without a case there, produces no trigger object.
            get;set;
        }

        /// <summary>
        ///   中1是开关,为1则开启,为0则关闭
        /// 中2为阈值.中3为亲密度值
        /// </summary>
        public string TriggerParams
        {
            get;set;
        }

        /// <summary>
        /// 作用角色属性
        /// </summary>
        public RoleProperty EffectProperty1
        {
            get;set;
        }

        /// <summary>
        /// 作用类型(万分比加成 加法)
        /// </summary>
        public BufferEffectType EffectType1
        {
            get;set;
        }

        /// <summary>
        /// 作用数值
        /// </summary>
        public long EffectValue1
        {
            get;set;
        }

        /// <summary>
        /// 作用2角色属性
        /// </summary>
        public RoleProperty EffectProperty2
        {
            get;set;
        }

        /// <summary>
        /// 作用2类型(万分比加成 加法)
        /// </summary>
        public BufferEffectType EffectType2
        {
            get;set;
        }

        /// <summary>
        /// 作用2数值
        /// </summary>
        public long EffectValue2
        {
            get;set;
        }

        /// <summary>
        /// 作用阵营
        /// </summary>
        public TargetCamp TargetCamp
        {
            get;set;
        }

        /// <summary>
        /// 作用对象
        /// </summary>
        public TargetSelect Target
        {
            get;set;
        }

        /// <summary>
        /// 出现概率
        /// </summary>
        public long BuffComeProb
        {
            get;set;
        }

        /// <summary>
        /// 触发的buffid
        /// </summary>
        public int ReleaseBuffId
        {
            get;
            set;
        }

        /// <summary>
        /// 触发的技能概率
        /// </summary>
        public long SkillComeProb
        {
            get;
            set;
        }

        /// <summary>
        /// 触发的技能id
        /// </summary>
        public int ReleaseSkillId
        {
            get;
            set;
        }

        /// <summary>
        /// 持续几回合
        /// </summary>
        public int Step
        {
            get;
            set;
        }

        /// <summary>
        /// icon
        /// </summary>
        public string Icon
        {
            get;
            set;
        }

        /// <summary>
        /// icon相册
        /// </summary>
        public string IconGallery
        {
            get;
            set;
        }

        /// <summary>
        /// 延长一回合
        /// </summary>
        public int RoundDelay
        {
            get;set;
        }

        /// <summary>
        /// BuffType为Gainlose时使用
        /// Gainlose为lose时，BUFF属性为debuff
        /// Gainlose为gain时，BUFF属性为为buff
        /// </summary>
        public GainLose Gainlose
        {
            get;set;
        }
    }    

    /// <summary>
    /// The only class in this file marked System.Serializable; its members are auto-properties like
    /// the other table rows.
    /// </summary>
    [System.Serializable]
    public class OccData
    {
        public OccData()
        {
        }

        /// <summary>
        /// 职业科技
        /// </summary>
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// 职业
        /// </summary>
        public int Prof
        {
            get;
            set;
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 图标
        /// </summary>
        public int Icon
        {
            get;
            set;
        }

        /// <summary>
        /// 属性
        /// </summary>
        public int Property
        {
            get;
            set;
        }

        /// <summary>
        /// 直接改变值
        /// </summary>
        public int PrecentValue
        {
            get;
            set;
        }

        /// <summary>
        /// 文字
        /// </summary>
        public string Desc
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Two boss slots, six slots named M1 to M6, and level, quality, star and a float Threshold,
    /// all as separate properties with no arrays.
    /// </summary>
    public class MonsterGroupData
    {
        public MonsterGroupData()
        {
        }

        public int Boss1
        {
            get;
            set;
        }

        public int Boss2
        {
            get;
            set;
        }

        public int Id
        {
            get;
            set;
        }

        public int Level
        {
            get;
            set;
        }

        public int M1
        {
            get;
            set;
        }

        public int M2
        {
            get;
            set;
        }

        public int M3
        {
            get;
            set;
        }

        public int M4
        {
            get;
            set;
        }

        public int M5
        {
            get;
            set;
        }

        public int M6
        {
            get;
            set;
        }

        public int Quality
        {
            get;
            set;
        }

        public int Star
        {
            get;
            set;
        }

        public float Threshold
        {
            get;
            set;
        }
    }
    
    /// <summary>
    /// 输出战斗步数据
    /// </summary>
    public class OutStepData
    {
        /// <summary>
        /// 步数
        /// </summary>
        public int step;

        /// <summary>
        /// 回合数
        /// </summary>
        public int round;

        /// <summary>
        /// 回合内波数
        /// </summary>
        public int kofround;

        /// <summary>
        /// 战斗波数
        /// </summary>
        public int banch;

        /// <summary>
        /// 切换波数或回合数的方式
        /// </summary>
        public BattleFlowSwitchType flowSwitchType;

        /// <summary>
        /// 输出队列
        /// </summary>
        public List<OutBase> outqueue;
    }

    /// <summary>
    /// 输出队列基类
    /// </summary>
    public class OutBase
    {
        /// <summary>
        /// Each output entry gets its outType here. roleIndex and time stay 0 until a subclass
        /// constructor or the caller assigns them.
        /// </summary>
        public OutBase(OutType outType)
        {
            this.outType = outType;
            // Every entry starts as OutTime; no constructor in this file assigns another
            // MatchingTime, so any other value has to be set afterwards.
            this.matchingTime = MatchingTime.OutTime;
        }

        //触发时的角色Index
        public int roleIndex;

        /// <summary>
        /// 输出时间
        /// </summary>
        public long time;

        /// <summary>
        /// 输出类型
        /// </summary>
        public OutType outType;

        /// <summary>
        /// 匹配时间类型
        /// </summary>
        public MatchingTime matchingTime;
    }

    /// <summary>
    /// 输出队列释放技能
    /// </summary>
    public class OutFireSkill : OutBase
    {
        /// <summary>
        /// targets stays null until the caller assigns a list, and skillIndex and iAidTarget
        /// default to 0.
        /// </summary>
        public OutFireSkill()
            : base(OutType.OutFireSkill)
        {
        }

        /// <summary>
        /// 攻击技能
        /// </summary>
        public int skillIndex;

        /// <summary>
        /// 被攻击的技能对象列表
        /// </summary>
        public List<int> targets;
        public int iAidTarget;
    }

    /// <summary>
    /// 输出队列释放技能结果
    /// </summary>
    public class OutReleaseSkill : OutBase
    {
        /// <summary>
        /// Every field starts at its default of 0, false or null for the caller to fill. The dodge,
        /// immunity, critical and float flags are independent booleans, and this class does not
        /// stop two of them from being set together.
        /// </summary>
        public OutReleaseSkill()
            : base(OutType.OutReleaseSkill)
        {
        }

        /// <summary>
        /// attackerIndex, definderIndex and damagerIndex are three separate indices; this class
        /// ties none of them to the inherited roleIndex.
        /// </summary>
        public int attackerIndex;

        public int definderIndex;

        public int damagerIndex;
        
        public int skillIndex;

        public bool isHit;

        public bool isCure;

        /// <summary>
        /// 本次作用是否为第一次打击，如果是则播受击动作，如果是为最后一次打击，则播放扣血数字
        /// </summary>
        public bool isFirstHit;

        /// <summary>
        /// 本次作用是否为最后一次打击，如果是才触发后面各种逻辑，减直接生命值，装甲值，击杀。
        /// </summary>
        public bool isLastHit;

        /// <summary>
        /// 是否闪避
        /// </summary>
        public bool isDodge;

        /// <summary>
        /// 被无敌状态免疫
        /// </summary>
        public bool isInvincibleImmune;

        /// <summary>
        /// 被物伤下跌免疫
        /// </summary>
        public bool isPhysicImmune;

        /// <summary>
        /// 被魔伤下跌免疫
        /// </summary>
        public bool isMagicImmune;

        /// <summary>
        /// 被技能伤害下跌免疫
        /// </summary>
        public bool isSkillImmune;

        /// <summary>
        /// 是否暴击
        /// </summary>
        public bool isCritical;

        /// <summary>
        /// 伤害上浮
        /// </summary>
        public bool isAddDamage;//伤害上浮

        /// <summary>
        /// 伤害下浮
        /// </summary>
        public bool isSubDamage;

        /// <summary>
        /// 飞行状态
        /// </summary>
        public FlyStatus flyStatus;

        /// <summary>
        /// 最终伤害
        /// </summary>
        public long damage;

        /// <summary>
        /// 基础伤害
        /// </summary>
        public long baseDamage;

        /// <summary>
        /// 伤害浮动
        /// </summary>
        public long damageAdd;

        /// <summary>
        /// 进疗效果触发
        /// </summary>
        public bool isJinLiao;

        /// <summary>
        /// 治疗量
        /// </summary>
        public long cure;

        /// <summary>
        /// 集思特效
        /// </summary>
        public bool isJiSi;

        /// <summary>
        /// 由于伤害免疫而损失的伤害
        /// </summary>
        public long lDamageImmune;
    }
    
    /// <summary>
    /// 输出队列属性改变
    /// </summary>
    public class OutRolePropertityChanged : OutBase
    {
        /// <summary>
        /// origin, current and deita are filled independently by the producer; this class does not
        /// derive one from the others. reson records why the change happened, including its
        /// first-hit and last-hit flags.
        /// </summary>
        public OutRolePropertityChanged()
            : base(OutType.OutRolePropertityChanged)
        {
        }

        /// <summary>
        /// 角色属性类型
        /// </summary>
        public RoleProperty roleProperty;

        /// <summary>
        /// 角色属性原始值
        /// </summary>
        public long origin;

        /// <summary>
        /// 角色属性变化之后的值
        /// </summary>
        public long current;

        /// <summary>
        /// 角色属性变化差值
        /// </summary>
        public long deita;

        /// <summary>
        /// 变化原因
        /// </summary>
        public ReasonForRolePropertityChange reson;
    }

    /// <summary>
    /// 输出队列宠物进入。
    /// </summary>
    public class OutAnimalEnter : OutBase
    {
        /// <summary>
        /// Time and role index are set at construction. OutAnimalLeave, OutRoleEnterBattle,
        /// OutRoleLeaveBattle and OutRemoveRole follow the same two-argument pattern and differ
        /// only in outType.
        /// </summary>
        public OutAnimalEnter(long time, int roleIndex)
            : base(OutType.OutAnimalEnter)
        {
            this.time = time;
            this.roleIndex = roleIndex;
        }
    }

    /// <summary>
    /// 输出队列宠物退出
    /// </summary>
    public class OutAnimalLeave : OutBase
    {
        public OutAnimalLeave(long time, int roleIndex)
            : base(OutType.OutAnimalLeave)
        {
            this.time = time;
            this.roleIndex = roleIndex;
        }
    }

    /// <summary>
    /// 角色进入战斗
    /// </summary>
    public class OutRoleEnterBattle : OutBase
    {
        public OutRoleEnterBattle(long time, int roleIndex)
        : base(OutType.OutRoleEnterBattle)
        {
            this.time = time;
            this.roleIndex = roleIndex;
        }
    }

    /// <summary>
    /// 角色离开战斗
    /// </summary>
    public class OutRoleLeaveBattle : OutBase
    {
        public OutRoleLeaveBattle(long time, int roleIndex)
            : base(OutType.OutRoleLeaveBattle)
        {
            this.time = time;
            this.roleIndex = roleIndex;
        }
    }

    /// <summary>
    /// 输出队列加入角色
    /// </summary>
    public class OutAddRole : OutBase
    {
        /// <summary>
        /// Keeps the RoleData reference it is given, so later changes to that object show through
        /// this entry.
        /// </summary>
        public OutAddRole(long time, int roleIndex, RoleData roleData)
            : base(OutType.OutAddRole)
        {
            this.time = time;
            this.roleIndex = roleIndex;
            this.roleData = roleData;
        }

        /// <summary>
        /// 角色数据
        /// </summary>
        public RoleData roleData;
    }

    /// <summary>
    /// 输出队列移除角色
    /// </summary>
    public class OutRemoveRole : OutBase
    {
        public OutRemoveRole(long time, int roleIndex)
            : base(OutType.OutRemoveRole)
        {
            this.time = time;
            this.roleIndex = roleIndex;
        }
    }

    /// <summary>
    /// 输出队列增加技能
    /// </summary>
    public class OutAddSkill : OutBase
    {
        /// <summary>
        /// Stores the given SkillData reference together with the role index and time.
        /// </summary>
        public OutAddSkill(long time, int roleIndex, SkillData skillData)
            : base(OutType.OutAddSkill)
        {
            this.time = time;
            this.roleIndex = roleIndex;
            this.skillData = skillData;
        }

        /// <summary>
        /// 技能数据
        /// </summary>
        public SkillData skillData;
    }

    /// <summary>
    /// 输出队列去除技能
    /// </summary>
    public class OutRemoveSkill : OutBase
    {
        /// <summary>
        /// Identifies the removed skill only by skillIndex, with no SkillData attached.
        /// </summary>
        public OutRemoveSkill(long time, int roleIndex, int skillIndex)
            : base(OutType.OutRemoveSkill)
        {
            this.time = time;
            this.roleIndex = roleIndex;
            this.skillIndex = skillIndex;
        }

        /// <summary>
        /// 技能index
        /// </summary>

        public int skillIndex;
    }

    /// <summary>
    /// 输出队列替换技能
    /// </summary>
    public class OutChangeSkill : OutBase
    {
        /// <summary>
        /// Pairs a skillIndex with the SkillData that replaces it, both set at construction along
        /// with time and role index.
        /// </summary>
        public OutChangeSkill(long time, int roleIndex, int skillIndex, SkillData skillData)
            : base(OutType.OutChangeSkill)
        {
            this.time = time;
            this.roleIndex = roleIndex;
            this.skillIndex = skillIndex;
            this.skillData = skillData;
        }

        /// <summary>
        /// 技能id
        /// </summary>
        public int skillIndex;

        /// <summary>
        /// 技能数据
        /// </summary>
        public SkillData skillData;
    }

    //角色脚本切换
    public class OutRoleSwitchScript : OutBase
    {
        /// <summary>
        /// The constructor's iCurChangeScript argument is stored as iChangeScript.
        /// </summary>
        public OutRoleSwitchScript(long time, int roleIndex, int iCurChangeScript)
            : base(OutType.OutRoleSwitchScript)
        {
            this.time = time;
            this.roleIndex = roleIndex;
            this.iChangeScript = iCurChangeScript;
        }

        /// <summary>
        /// 角色脚本切换
        /// </summary>
        public int iChangeScript;
    }

    /// <summary>
    /// 输出队列Buff改变
    /// </summary>
    public class OutBuffChanged : OutBase
    {
        /// <summary>
        /// gainlose tells consumers whether the buff instance named by uid was gained or lost; all
        /// three fields are filled by the caller after construction.
        /// </summary>
        public OutBuffChanged()
            : base(OutType.OutBuffChanged)
        {
        }

        /// <summary>
        /// 增、减标志
        /// </summary>
        public GainLose gainlose;

        /// <summary>
        /// buffid
        /// </summary>
        public int buffid;

        /// <summary>
        /// Buff的Index 避免Buff的ID重复
        /// </summary>
        public int uid;
    }

    /// <summary>
    /// Names a buff by the same buffid and uid pair as OutBuffChanged, but carries no gain or loss
    /// flag.
    /// </summary>
    public class OutBuffTrigger : OutBase
    {
        public OutBuffTrigger() : base(OutType.OutBuffTrigger)
        {

        }
        /// <summary>
        /// buffid
        /// </summary>
        public int buffid;

        /// <summary>
        /// Buff的Index 避免Buff的ID重复
        /// </summary>
        public int uid;
    }

    /// <summary>
    /// 角色死亡
    /// </summary>
    public class OutRoleDeath : OutBase
    {
        /// <summary>
        /// Has no fields of its own; the role is identified only by the inherited roleIndex and
        /// time, which stay 0 unless the caller sets them.
        /// </summary>
        public OutRoleDeath()
            : base(OutType.OutRoleDeath)
        {
        }
    }

    /// <summary>
    /// 输出队列显示Boss危险标记
    /// </summary>
    public class OutShowDanger : OutBase
    {
        public OutShowDanger()
            : base(OutType.OutShowDanger)
        {
        }
    }

    /// <summary>
    /// 输出队列献祭成功
    /// </summary>
    public class OutSacrifice : OutBase
    {
        public OutSacrifice()
            : base(OutType.OutSacrifice)
        {
        }
    }

    /// <summary>
    /// Like OutShowDanger and OutSacrifice, this carries only the inherited fields and differs by
    /// outType alone.
    /// </summary>
    public class OutSpeciallBoss : OutBase
    {
        public OutSpeciallBoss()
            : base(OutType.OutSpeciallBoss)
        {
        }
    }

    /// <summary>
    /// 输出队列连携触发
    /// </summary>
    public class OutCombo : OutBase
    {
        /// <summary>
        /// Records both role indices, the two combo ids and the time at construction.
        /// </summary>
        public OutCombo(long time, int attackerIndex, int definderIndex, int comboId1, int comboId2)
            : base(OutType.OutCombo)
        {
            this.time = time;
            // roleIndex takes the defender, not the attacker, so a consumer that reads only the
            // inherited roleIndex sees the role being hit.
            this.roleIndex = definderIndex;
            this.comboId1 = comboId1;
            this.comboId2 = comboId2;
            this.attackerIndex = attackerIndex;
            this.definderIndex = definderIndex;
        }

        /// <summary>
        /// 连携1的技能
        /// </summary>
        public int comboId1;

        /// <summary>
        /// 连携2的技能
        /// </summary>
        public int comboId2;

        /// <summary>
        /// 连携攻击者
        /// </summary>
        public int attackerIndex;

        /// <summary>
        /// 连携被攻击者
        /// </summary>
        public int definderIndex;
    }

    /// <summary>
    /// Wraps a BattleResult as an output entry; result is null until it is assigned.
    /// </summary>
    public class OutBattleResult : OutBase
    {
        public OutBattleResult() : base(OutType.OutBattleResult)
        {
        }

        public BattleResult result;
    }

    /// <summary>
    /// 输出特殊
    /// </summary>
    public class OutBattleMessage : OutBase
    {
        /// <summary>
        /// Its outType is OutSpecialMessage, a name that differs from the class name, so consumers
        /// switching on outType must match that value.
        /// </summary>
        public OutBattleMessage(SpecialMessageType MessageType) : base(OutType.OutSpecialMessage)
        {
            messageType = MessageType;
        }

        public SpecialMessageType messageType;
    }

    /// <summary>
    /// 输出战斗疲劳
    /// </summary>
    public class OutBattleTired : OutBase
    {
        /// <summary>
        /// Records the BattleTiredLevel given at construction; time and roleIndex are left for the
        /// caller.
        /// </summary>
        public OutBattleTired(BattleTiredLevel tiredlevel) : base(OutType.OutBattleTired)
        {
            this.tiredlevel = tiredlevel;
        }

        public BattleTiredLevel tiredlevel;
    }
    /// <summary>
    /// 角色战斗伤害
    /// </summary>
    public class BattleRoleDamageStats
    {
        /// <summary>
        /// Pairs a role's index with its role id; DamageHp starts at 0 in the constructor, and
        /// nothing in this class adds to it.
        /// </summary>
        public int RoleIndex;
        public int RoleId;
        public long DamageHp;

        public BattleRoleDamageStats(int roleindex, int roleid)
        {
            RoleIndex = roleindex;
            RoleId = roleid;
            DamageHp = 0;
        }
    }

    /// <summary>
    /// 战斗统计数据
    /// </summary>
    public class BattleStats
    {
        /// <summary>
        /// Created empty with each BattleStats, so the list is never null unless it is replaced.
        /// </summary>
        public List<BattleRoleDamageStats> StatsHpList = new List<BattleRoleDamageStats>();
    }

    /// <summary>
    /// 战斗结果
    /// </summary>
    public class BattleResult
    {
        public ErrorCode errorCode;
        /// <summary>
        /// 总回合数，前端使用
        /// </summary>
        public int totalRounds;

        /// <summary>
        /// 总步数
        /// </summary>
        public int totalSteps;

        /// <summary>
        /// 总执行步数
        /// </summary>
        public int totalExecSteps;

        /// <summary>
        /// 胜负
        /// </summary>
        public bool winlose;

        /// <summary>
        /// 星级，用0表示表示失败，3表示成功
        /// </summary>
        public int star;

        /// <summary>
        /// 角色序列
        /// </summary>
        public Dictionary<int, RoleData> roles = new Dictionary<int, RoleData>();

        /// <summary>
        /// Initialised inline like roles, so a new BattleResult has an empty roles dictionary and
        /// an empty stats list.
        /// </summary>
        public BattleStats battlestats = new BattleStats();
    }
 
    /// <summary>
    /// Every delegate field stays null until the caller assigns it. The host can only fetch role,
    /// skill, buff, OccData and monster group records, write logs or serialize through what the
    /// caller supplies.
    /// </summary>
    public class InitData
    {
        public HostType hostType;

        /// <summary>
        /// Plain flags; this class only stores them, together with the paths below.
        /// </summary>
        public bool debug;

        public bool log;

        public string tablePath;

        public string expPath;

        public string logPath;

        public FuncGetRoleData GetRoleData;

        public FuncGetSkillData GetSkillData;

        public FuncGetPassiveSkillData GetPassiveSkillData;

        public FuncGetGodPassiveSkillData GetGodPassiveSkillData;

        public FuncGetPursuitSkillData GetPursuitSkillData;

        public FunGetBuffData GetBuffData;

        public FuncGetOccData GetOccData;

        public FuncGetMonsterGroupData GetMonsterGroupData;

        public FuncGetExpString GetExpString;

        public FunLog Log;

        public FunLogWarning LogWarning;

        public FunLogError LogError;

        public FuncSerialize Serialize;
    }

    public class InputData
    {
        public BattleType battleType;
        public bool isAutoBattle;
        /// <summary>
        /// Starts empty for the caller to fill, keyed by an int.
        /// </summary>
        public Dictionary<int, RoleData> roles = new Dictionary<int, RoleData>();

        /// <summary>
        /// banchs and startbanch both default to 1, so an input that leaves them unset describes
        /// one banch starting at 1.
        /// </summary>
        public int banchs = 1;
        public int startbanch = 1;

        /// <summary>
        /// 随机种子。
        /// </summary>
        public ulong seed;
        
        /// <summary>
        /// 召唤的时间
        /// </summary>
        public int callAnimalStep;

        /// <summary>
        /// 被召唤的BOSS
        /// </summary>
        public RoleData callRole;

        /// <summary>
        /// 通过客户端验证 服务端本地去做计算
        /// </summary>
        public bool bIsPVELocalCheck;

        /// <summary>
        /// 手动列表
        /// </summary>
        public Queue<ManualInputData> manuals = new Queue<ManualInputData>();


    }
    /// <summary>
    /// 输出数据
    /// </summary>
    public class OutData
    {
        /// <summary>
        /// Null by default; unlike BattleResult's collections, it is not initialised inline.
        /// </summary>
        public List<OutStepData> stepDatas;
    }

    public class ManualInputData
    {
        /// <summary>
        /// Neither constructor sets Step, so it stays 0 unless it is assigned directly.
        /// </summary>
        public int Step;
        public int Roleidx;
        public int Skillidx;

        public ManualInputData() { }

        /// <summary>
        /// Stores the role and skill indices for a manual action. InputData.manuals is a Queue, so
        /// such entries come out in the order they were enqueued.
        /// </summary>
        public ManualInputData(int roleidx, int skillidx,   bool needToChangeMp = true)
        {
            Roleidx = roleidx;
            Skillidx = skillidx;
        }

    }

    /// <summary>
    /// 关卡部署卡返回数据
    /// </summary>
    public class CardResultData
    {
        /// <summary>
        /// Hp and Mp are int here, so filling them from RoleData's long Hp and Mp needs an explicit
        /// conversion.
        /// </summary>
        public CardResultData()
        {
        }

        /// <summary>
        /// 人物id
        /// </summary>
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// 当前血量
        /// </summary>
        public int Hp
        {
            get;
            set;
        }

        /// <summary>
        /// 当前mp
        /// </summary>
        public int Mp
        {
            get;
            set;
        } 
    }

    public class BattleStartInfo
    {
        /// <summary>
        /// Starts with canStart true and an empty infos dictionary until a caller records entries
        /// or clears canStart.
        /// </summary>
        public BattleStartInfo()
        {
            infos = new Dictionary<int, bool>();
            canStart = true;
        }

        public bool canStart;

        public Dictionary<int, bool> infos;
    }

    /// <summary>
    /// The base record for a flow change: a BattleFlowType, the step it happened at, and an
    /// outqueue that is null until assigned.
    /// </summary>
    public class FlowData
    {
        public BattleFlowType type;
        public int step;
        public List<OutBase> outqueue;
    }

    /// <summary>
    /// Adds round and kofRound, the same pair as OutStepData's round and kofround fields.
    /// </summary>
    public class SwitchKofRound : FlowData
    {
        public int round;
        public int kofRound;
    }

    /// <summary>
    /// Adds only the round number to the base flow record.
    /// </summary>
    public class SwitchRound : FlowData
    {
        public int round;
    }
}
