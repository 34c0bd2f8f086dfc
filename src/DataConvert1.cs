/*
 * Converts client table rows and server card records into the BattleInterface types used by the
 * battle code. Each overload that takes a row returns null for null input; otherwise it fills a
 * new object field by field, casting integer columns to battle enums and widening numbers to long.
 * Each Get method except GetOccData looks its row up by id through Table<T>.me.GetById and passes
 * the result to the matching overload, so a null lookup comes back as null.
 */
using System;
using UnityEngine;
using BattleInterface;
using Client.Data;
using BattleClient;

public class DataConvert1 {

    public DataConvert1() { }

    /// <summary>
    /// Maps an active skill row. EffectValue is scaled by 10000 and rounded by Convert.ToInt64,
    /// which rounds to nearest with ties to even and throws OverflowException outside the long
    /// range; for example, 0.25 becomes 2500 and 1.5 becomes 15000. EffectProperty is always Hp.
    /// </summary>
    public static BattleInterface.SkillData ToBattle(SkillTableData data) {
        if (data == null) {
            return null;
        }

        return new BattleInterface.SkillData {
            Id = data.Id,
            Type = (SkillType)data.Type,
            SkillName = data.SkillName,
            DeitaMp = data.DeitaMp,
            AbsorbMP = (long)data.AbsorbMP,
            Img = data.Img,
            CutInMic = data.CutInMic,
            SkillDamageType = (DamageType)data.SkillDamageType,
            SkillTarget = (TargetSelect)data.SkillTarget,
            SkillTargetCamp = (TargetCamp)data.SkillCamp,
            EffectProperty = BattleInterface.RoleProperty.Hp,
            EffectValue = Convert.ToInt64(data.EffectValue * 10000f),
            AddDamage = (long)data.AddDamage,
            BuffId = data.BuffId,
            BuffCount = data.BuffCount,
            BufferTarget = (TargetSelect)data.BufferTarget,
            BufferTargetCamp = (TargetCamp)data.BufferCamp,
            BuffComeProb = (long)data.BuffComeProb,
            CompType1 = (BuffCompType)data.CompType1,
            ComStatus1 = (BuffStatusType)data.ComStatus1,
            ComBuffId1 = data.ComBuffId1,
            ComId1 = data.ComId1,
            CompType2 = (BuffCompType)data.CompType2,
            ComStatus2 = (BuffStatusType)data.ComStatus2,
            ComBuffId2 = data.ComBuffId2,
            ComId2 = data.ComId2,
        };
    }

    /// <summary>
    /// Maps a passive skill row into the same SkillData shape used for active skills. MP cost and
    /// effect value are 0, damage type and targets are None, and BuffCount is fixed at 1. The
    /// effect is carried by two passive property/value pairs, cast to RoleProperty and long.
    /// </summary>
    public static BattleInterface.SkillData ToBattle(PassiveSkillTableData data) {
        if (data == null)
        {
            return null;
        }

        return new BattleInterface.SkillData {
            Id = data.Id,
            Type = (SkillType)data.Type,
            SkillName = data.SkillName,
            DeitaMp = 0,
            SkillDamageType = DamageType.None,
            SkillTarget = TargetSelect.None, 
            SkillTargetCamp = TargetCamp.None, 
            EffectProperty = BattleInterface.RoleProperty.Hp,
            EffectValue = 0,
            BuffId = data.BuffId,
            BuffCount = 1,
            BufferTarget = (TargetSelect)data.BufferTarget,
            BufferTargetCamp = (TargetCamp)data.BufferCamp,
            PassivePropertyType1 = (BattleInterface.RoleProperty)data.Property1,
            PassivePropertyType2 = (BattleInterface.RoleProperty)data.Property2, 
            PassivePropertyValue1 = (long)data.Value1,
            PassivePropertyValue2 = (long)data.Value2
        };
    }

    /// <summary>
    /// Same mapping as the passive overload, applied to artifact skill rows. The one difference is
    /// that BuffCount is not assigned, so it keeps whatever value a new SkillData starts with.
    /// </summary>
    public static BattleInterface.SkillData ToBattle(ArtifactSkillTableData data)
    {
        if (data == null)
        {
            return null;
        }

        return new BattleInterface.SkillData
        {
            Id = data.Id,
            Type = (SkillType)data.Type,
            SkillName = data.SkillName,
            DeitaMp = 0,
            SkillDamageType = DamageType.None,
            SkillTarget = TargetSelect.None,
            SkillTargetCamp = TargetCamp.None,
            EffectProperty = BattleInterface.RoleProperty.Hp,
            EffectValue = 0,
            BuffId = data.BuffId,
            BufferTarget = (TargetSelect)data.BufferTarget,
            BufferTargetCamp = (TargetCamp)data.BufferCamp,
            PassivePropertyType1 = (BattleInterface.RoleProperty)data.Property1,
            PassivePropertyType2 = (BattleInterface.RoleProperty)data.Property2,
            PassivePropertyValue1 = (long)data.Value1,
            PassivePropertyValue2 = (long)data.Value2
        };
    }

    /// <summary>
    /// Copies a pursuit skill row into the battle type. Param is copied element by element into a
    /// new array, so later edits to either array do not reach the other. Param must not be null,
    /// because its Length is read without a check; an empty array gives an empty copy.
    /// </summary>
    public static BattleInterface.PursuitSkillData ToBattle(PursuitSkillData data)
    {
        if(data == null)
        {
            return null;
        }

        BattleInterface.PursuitSkillData pdata = new BattleInterface.PursuitSkillData();
        pdata.Id = data.Id;
        pdata.SkillName = data.SkillName;
        pdata.SkillType = data.SkillType;
        pdata.Buff = data.Buff;
        pdata.OpenLevel = data.OpenLevel;
 
        pdata.Param = new int[data.Param.Length];
        for (int i = 0; i < data.Param.Length; i++)
        {
            pdata.Param[i] = data.Param[i];
        }

        return pdata;

    }

    /// <summary>
    /// Builds battle buff data from a buff row, casting the integer columns to the buff enums and
    /// the probability and effect values to long.
    /// </summary>
    public static BattleInterface.BuffData ToBattle(BuffTableData data) {
        if (data == null) {
            return null;
        }

        BattleInterface.BuffData bdata = new BattleInterface.BuffData();

        bdata.Id = data.Id;
        bdata.Type = (BuffStatusType)data.Type;
        // A zero Type is mapped to None by name, so it means None even if that enum member has a
        // different numeric value.
        if (data.Type == 0)
            bdata.Type = BuffStatusType.None;
        bdata.BuffType = (BuffType)data.BuffType;
        bdata.Name = data.Name;
        bdata.FxEffectName = data.FxEffectName;
        bdata.FxEffectAnchor = data.FxEffectAnchor;
        bdata.Trigger = (TriggerType)data.Trigger;
        bdata.TargetCamp = (TargetCamp)data.TargetCamp;
        bdata.Target = (TargetSelect)data.Target;
        bdata.Gainlose = (GainLose)data.GainLose;
        bdata.BuffComeProb = (long)data.BuffComeProb;
        bdata.SkillComeProb = (long)data.SkillComeProb;
        bdata.EffectProperty1 = (BattleInterface.RoleProperty)data.EffectProperty1;
        bdata.EffectType1 = (BufferEffectType)data.EffectType1;
        bdata.EffectValue1 = (long)data.EffectValue1;
        bdata.EffectProperty2 = (BattleInterface.RoleProperty)data.EffectProperty2;
        bdata.EffectType2 = (BufferEffectType)data.EffectType2;
        bdata.EffectValue2 = (long)data.EffectValue2;
        bdata.ReleaseBuffId = data.ReleaseBuffId;
        bdata.ReleaseSkillId = data.ReleaseSkillId;

        bdata.TargetCamp = (TargetCamp)data.TargetCamp;
        bdata.Target = (TargetSelect)data.Target;

        bdata.Step = data.Round;

        bdata.Icon = data.Icon;
        bdata.IconGallery = data.IconGallery;
        bdata.RoundDelay = data.RoundDelay;

        return bdata;
    }

    /// <summary>
    /// Builds a role from a card's static table row in a fresh, full-health state. Hp and MaxHp
    /// both take CardHp, MaxMp is fixed at 1000, and Rep, Rhp and Efb are 0. Icon and model names
    /// are resolved through UiCardData.me from the card id and the row's figure and model names.
    /// </summary>
    public static BattleInterface.RoleData ToBattle(CardTableData data) {
        if (data == null) {
            return null;
        }

        BattleInterface.RoleData rdata = new BattleInterface.RoleData();
        rdata.Id = data.Id;
        rdata.Name = data.CardName;
        rdata.CardSex = (Sex)data.CardSex;
        rdata.Type = data.Type;
        rdata.Icon = UiCardData.me.GetCardIconName(data.Id, data.Card2DFigure);

        string[] mdna = UiCardData.me.GetCardModelName(data.Id, data.ModelName);
        // Model stays unset when no model names come back; otherwise it gets its own copy of the
        // array.
        if (mdna != null) {
            rdata.Model = new string[mdna.Length];
            for (int i = 0; i < mdna.Length; i++) {
                rdata.Model[i] = mdna[i];
            }
        }

        rdata.ModelScale = data.ModelScale;
        // A null SkillScript leaves the field unset; otherwise the strings are copied into a new
        // array.
        if (data.SkillScript != null) {
            rdata.SkillScript = new string[data.SkillScript.Length];
            for (int i = 0; i < data.SkillScript.Length; i++) {
                rdata.SkillScript[i] = data.SkillScript[i];
            }
        }

		rdata.Ap = data.Ap;                        //攻击
        rdata.Dpp = data.Dpp;                       //物理防御
        rdata.Dmp = data.Dmp;                       //法术防御

        rdata.Sp = data.Sp;
        rdata.Tp = data.Tp;
        rdata.Dtp = data.Dtp;
        rdata.Cp = data.Cp;
        rdata.Dcp = data.Dcp;

        rdata.CardProf = data.CardProf;

        rdata.HealthGrowth = data.HealthGrowth;
        rdata.DppGrowth = data.DppGrowth;
        rdata.DmpGrowth = data.DmpGrowth;
        rdata.TpGrowth = data.TpGrowth;
        rdata.DtpGrowth = data.DtpGrowth;
        rdata.ApGrowth = data.ApGrowth;

        rdata.Rep = 0;
        rdata.Rhp = 0;

        rdata.Hp = data.CardHp;
        rdata.Mp = data.MP;
        rdata.MaxHp = data.CardHp;
        rdata.MaxMp = 1000;

        rdata.Efb = 0;


        // Slots 0 to 2 take the normal, small and big skills, and slots 3 and 4 take the two
        // passive skills. GodSkill0 starts at 0 here and is filled by the BattleServerCard
        // overload.
        rdata.Skill0 = data.NormalSkill;
        rdata.Skill1 = data.SmallSkill;
        rdata.Skill2 = data.BigSkill;
        rdata.Skill3 = data.PassSkill1;
        rdata.Skill4 = data.PassSkill2;
        rdata.GodSkill0 = 0;
        rdata.SkillSeq = data.SkillSeq;

        if (data.CardQualityProf != null)
        {
            rdata.CardQualityProf = new int[data.CardQualityProf.Length];
            for (int i = 0; i < data.CardQualityProf.Length; i++)
            {
                rdata.CardQualityProf[i] = data.CardQualityProf[i];
            }
        }
        // Replaces the shared reference assigned above with a separate copy. When the row's
        // SkillSeq is null, that earlier assignment has already left the field null.
        if (data.SkillSeq != null) {
            rdata.SkillSeq = new int[data.SkillSeq.Length];
            for (int i = 0; i < data.SkillSeq.Length; i++) {
                rdata.SkillSeq[i] = data.SkillSeq[i];
            }
        }
        return rdata;

    }

    /// <summary>
    /// Returns a new OccData with its default values; no table is read.
    /// </summary>
    public static BattleInterface.OccData ToBattle() {

        return new BattleInterface.OccData();
    }

    /// <summary>
    /// Copies a monster group row into the battle type one field at a time, with no casts, scaling
    /// or added defaults.
    /// </summary>
    public static BattleInterface.MonsterGroupData ToBattle(BattleClient.MonsterGroupData data) {
        if (data == null) {
            return null;
        }

        return new BattleInterface.MonsterGroupData {
            Boss1 = data.Boss1,
            Boss2 = data.Boss2,
            Id = data.Id,
            Level = data.Level,
            M1 = data.M1,
            M2 = data.M2,
            M3 = data.M3,
            M4 = data.M4,
            M5 = data.M5,
            M6 = data.M6,
            Quality = data.Quality,
            Star = data.Star,
            Threshold = data.Threshold
        };
    }

    /// <summary>
    /// Starts from the table-based role for data.Id, which supplies name, sex, icon, models, skill
    /// scripts, growth values, CardProf, CardQualityProf and the skill sequence. It then overwrites
    /// stats, health, MP, skills, star, level and quality with the server record's values. If
    /// GetById returns null for the id, rdata is null and the assignments below throw
    /// NullReferenceException.
    /// </summary>
    public static BattleInterface.RoleData ToBattle(BattleClient.BattleServerCard data) {
        if (data == null) {
            return null;
        }

        BattleInterface.RoleData rdata = ToBattle(Table<CardTableData>.me.GetById(data.Id));
        rdata.Id = data.Id;
        rdata.Type = data.Type;

        rdata.Ap = data.Ap;                        //攻击
        rdata.Dpp = data.Dpp;                       //物理防御
        rdata.Dmp = data.Dmp;                       //法术防御

        rdata.Sp = data.Sp;
        rdata.Tp = data.Tp;
        rdata.Dtp = data.Dtp;
        rdata.Cp = data.Cp;
        rdata.Dcp = data.Dcp;

        rdata.Rep = data.Rep;
        rdata.Rhp = data.Rhp;

        rdata.Hp = data.Hp;
        rdata.Mp = data.Mp;
        rdata.MaxHp = data.MaxHp;
        // MaxMp stays fixed at 1000 and Efb at 0 here too, whatever the server record holds.
        rdata.MaxMp = 1000;

        rdata.Efb = 0;

        // Skills needs at least three entries, and PassSkills, ArtifactSkills and PursuitSkills at
        // least two each, or indexing throws. Any entries beyond these are ignored.
        rdata.Skill0 = data.Skills[0];
        rdata.Skill1 = data.Skills[1];
        rdata.Skill2 = data.Skills[2];
        rdata.Skill3 = data.PassSkills[0];
        rdata.Skill4 = data.PassSkills[1];
        rdata.GodSkill0 = data.ArtifactSkills[0];
        rdata.GodSkill1 = data.ArtifactSkills[1];

        rdata.Pursuit0 = data.PursuitSkills[0];
        rdata.Pursuit1 = data.PursuitSkills[1];

        rdata.Start = data.Star;
        rdata.Level = data.Level;
        rdata.Quality = data.Quality;

        return rdata;
    }

    /// <summary>
    /// Returns the role built from the card table alone, with that overload's fixed defaults rather
    /// than server stats.
    /// </summary>
    public static BattleInterface.RoleData GetRoleData(int roleid) {
        return ToBattle(Table<CardTableData>.me.GetById(roleid));
    }


    public static BattleInterface.SkillData GetSkillData(int skillid) {
        return ToBattle(Table<SkillTableData>.me.GetById(skillid));
    }

    public static BattleInterface.SkillData GetPassiveSkillData(int skillid) {
        return ToBattle(Table<PassiveSkillTableData>.me.GetById(skillid));
    }

    public static BattleInterface.SkillData GetGodPassiveSkillData(int skillid)
    {
        return ToBattle(Table<ArtifactSkillTableData>.me.GetById(skillid));
    }
    public static BattleInterface.PursuitSkillData GetPursuritSkillData(int skillid)
    {
        return ToBattle(Table<PursuitSkillData>.me.GetById(skillid));
    }

    public static BattleInterface.BuffData GetBuffData(int buffid) {
        return ToBattle(Table<BuffTableData>.me.GetById(buffid));
    }

    /// <summary>
    /// roleid is not read; every call returns a new default OccData.
    /// </summary>
    public static BattleInterface.OccData GetOccData(int roleid) {
        return ToBattle();
    }

    /// <summary>
    /// The BattleClient qualifier picks the table row type, since BattleInterface has a type of the
    /// same name.
    /// </summary>
    public static BattleInterface.MonsterGroupData GetMonsterGroupData(int monstergroupid) {
        return ToBattle(Table<BattleClient.MonsterGroupData>.me.GetById(monstergroupid));
    }
}
