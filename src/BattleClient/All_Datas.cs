/*
 * Turns battle events into floating-number effects on roles and defines plain data holders for
 * bullets, skill steps, battle setup, results and monster waves. BattleClientController.onEvent
 * reads each event's type, casts it to the matching subclass and picks a FloatEffectType and a
 * value for UiFloatEffect.Begin. BattleData and BattleMosnterRoundData keep fixed seven-slot
 * RoleData arrays that their Reset methods empty in place without reallocating them.
 */
using System.Collections.Generic;
using BattleInterface;

namespace BattleClient
{
    using RoleProperty = BattleInterface.RoleProperty;

    public class BattleClientController
    {
        public BattleClientController ()
        {

        }

        //处理战斗中的事件
        public void onEvent (BattleEvent evt)
        {
            // Only RolePropertyChanged and RoleBeDamage events are handled, and any other event
            // type passes through with no effect.
            if (evt.eventType == BattleEventType.RolePropertyChanged) {
                // The as cast relies on eventType matching the event's runtime class, and if they
                // differ, e is null and the next line throws.
                BattleEvent_RolePropertyChanged e = evt as BattleEvent_RolePropertyChanged;
                if (e.property == RoleProperty.Hp) {	//目前只关注HP属性

                    if (e.waytype == ChangePropertyByWayType.ChangeBySkill) {
                        //是技能伤害（buff的技能伤害和正常战斗的技能伤害）

                    } else {
                        //不是技能伤害

                        if (e.gainlose == GainLose.Gain) {		//加血，东皇钟光环
                            // A role with the JinLiao buff gets a Cure effect with value 0 and the
                            // flag true instead of the healed amount.
                            if (e.role.HasBuffOfType(BuffStatusType.JinLiao))
                            {
                                UiFloatEffect.Begin (e.role, FloatEffectType.Cure, 0, true, null);
                            }
                            else
                            {
                                UiFloatEffect.Begin (e.role, FloatEffectType.Cure, (int)e.deita, false, null);
                            }
                        } else if (e.gainlose == GainLose.Lose) {	//失血
                            // An invincible role shows an Invincible effect with value 0 in place
                            // of the loss, so no damage number appears.
                            bool isInvincible = e.role.HasBuffOfType (BuffStatusType.Invincible);
                            if (!isInvincible) {
                                // The buff that caused the loss picks the effect type, and any
                                // other buff falls back to Damage; for example, LiuXue with deita
                                // 12.7 shows LiuXue 12, since the int cast truncates toward zero.
                                if(e.typeBuffStatus == BuffStatusType.ZhongDu)
                                {
                                    UiFloatEffect.Begin (e.role, FloatEffectType.ZhongDu, (int)e.deita, false, null);
                                }
                                else if(e.typeBuffStatus == BuffStatusType.LiuXue)
                                {
                                    UiFloatEffect.Begin (e.role, FloatEffectType.LiuXue, (int)e.deita, false, null);
                                }
                                else if(e.typeBuffStatus == BuffStatusType.RanShao)
                                {
                                    UiFloatEffect.Begin (e.role, FloatEffectType.RanShao, (int)e.deita, false, null);
                                }
                                else
                                {
                                    UiFloatEffect.Begin (e.role, FloatEffectType.Damage, (int)e.deita, false, null);
                                }
                            } else {
                                UiFloatEffect.Begin (e.role, FloatEffectType.Invincible, 0, false, null);
                            }

                        }				
                    }
                }

            } else if (evt.eventType == BattleEventType.RoleBeDamage) {

                BattleEvent_RoleBeDamage e = evt as BattleEvent_RoleBeDamage;
                // A critical hit shows the Critical effect instead of Damage, and both truncate
                // damage to int.
                if (e.data.isCritical == true) {
                    //暴击
                    UiFloatEffect.Begin(e.role, FloatEffectType.Critical, (int)e.data.damage, false, null);
                } else {
                    UiFloatEffect.Begin (e.role, FloatEffectType.Damage, (int)e.data.damage, false, null);
                }
            }

        }
    }




    public class TriggerData
    {
        public TriggerData()
        {

        }

    }


    //子弹表现
    public class BulletData
    {
        public string casterAnchor;
        public string targetAnchor;
        public BulletTrackType trackType;
        public BulletType bulletType;

        //如果子弹上有属性信息
        public RoleProperty EffectProperty{ get; set; }
        public float EffectValue{ get; set; }
        public string Model{ get; set; }
        public float Duation{ get; set; }
    }


    public class StepData
    {
        public ClientRole stepRole;
        public Skill stepSkill;
    }

    public class SkillProcessData
    {
        public ClientRole attacker;
        public Skill skill;

        public ClientRole curSkillTarget;
        public ClientRole curBuffTarget;
        public ClientRole[] skillTargets;
        public ClientRole[] buffTargets;
        /// <summary>
        /// These defaults mean a new instance is treated as a normal skill attack that does change
        /// MP, unless a caller sets otherwise.
        /// </summary>
        public bool isPassiveSkillAttack = false;
        public bool isNeedToChangeMp = true;
    }

    public class BattleData
    {
        /// <summary>
        /// Seven slots per side are allocated once here, and the constructor's Reset leaves every
        /// slot null.
        /// </summary>
        public RoleData[] roles = new RoleData[7];
		public RoleData[] oppositeRoles = new RoleData[7];
        public List<BattleMosnterRoundData> monsterDatas = new List<BattleMosnterRoundData>();
        public ulong randomSeed;
        public int waveCount;
        public string battleSceneForOnlyOneWave = string.Empty;
        public bool replay;
        public BattleDropPacks dropPacks;
        /// <summary>
        /// callRole, dropPacks and battlecameratype are not touched by Reset, so they keep their
        /// values across resets.
        /// </summary>
        public RoleData callRole = new RoleData();
        public BattleType battleType;
        public BattleCameraType battlecameratype = BattleCameraType.CameraMain;

        public BattleData()
        {
            // Field initializers run before this call, so the arrays and list already exist when
            // Reset walks them.
            Reset();
        }

        public void Reset()
        {
            replay = false;
            randomSeed = 0;
            battleType = BattleType.BattleType_None;
            for (int i = 0; i < roles.Length; i++)
            {
                roles[i] = null;
            }
			for (int i = 0; i < oppositeRoles.Length; i++)
			{
				oppositeRoles[i] = null;
			}
            // monsterDatas starts non-null, but as a public field it can be replaced with null,
            // which this check tolerates.
            if (monsterDatas != null)
            {
                monsterDatas.Clear();
            }
            waveCount = 0;
            battleSceneForOnlyOneWave = string.Empty;
        }
    }

    public class BattleResultData
    {
        public BattleData battleData;
        public BattleResultType battleResultType;
    }

    public class BattleStartData
    {
        public bool replay;
        public int instanceId;
        public BattleType battleType;
        public PVEServerBattleData pveData;
        public PVPServerBattleData pvpData;
        public BattleDropPacks DropPacks;
        public PVPBattleResultData pvpResultData;
    }

    public class BattleMosnterRoundData
    {
        public RoleData[] mosnterCardsData;
        public string sceneName;

        /// <summary>
        /// The field has no initializer, so the check is always true here and each new round gets a
        /// seven-slot array.
        /// </summary>
        public BattleMosnterRoundData()
        {
            if (mosnterCardsData == null)
            {
                mosnterCardsData = new RoleData[7];
            }
        }

        public void Reset()
        {
            // Every slot is cleared, so no monster role carries over across a Reset.
            for (int i = 0; i < mosnterCardsData.Length; i++)
            {
                mosnterCardsData[i] = null;
            }
            // sceneName becomes empty, not null, while the array keeps its length of seven.
            sceneName = string.Empty;
        }
    }
}
