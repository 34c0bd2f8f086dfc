/*
 * Kinds of floating battle effect, numbered explicitly from None = 0 through AidProtection = 48
 * with no gap. Explicit numbers keep each value fixed if lines are reordered.
 */
namespace BattleClient
{
	public enum FloatEffectType
	{
        None = 0,
        PhysicImmune = 1,

        MigicImmune = 2,

        SkillImmune = 3,

        Invincible = 4,

        Dodge = 5,

        Critical = 6,

        KillEnemyReward = 7,

        AssistProtect = 8,

        AssistAttack = 9,

        AssistAttackAndCritical = 10,

        Damage = 11,

        Cure = 12,

        JingHua = 13,

        QuSan = 14,

        JiSi = 15,

        DaDuan = 16,

        FanJi = 17,

        MianKong = 18,

        AddDamage = 19,

        SubDamage = 20,

        CriticalAddDamage = 21,

        CriticalSubDamage = 22,

        ApPromopt = 23,

        ApReduce = 24,

        DppPromopt = 25,

        DppReduce = 26,

        DmpPromopt = 27,

        DmpReduce = 28,

        CpPropmopt = 29,

        CpReduce = 30,

        DcpPromopt = 31,

        DcpReduce = 32,

        TpPromopt = 33,

        TpReduce = 34,

        DtpPromopt = 35,

        DtpReduce = 36,

        PlusSignDamage = 37,

        SubSignDamage = 38,

        CriticalPlusSignDamage = 39,

        CriticalSubSignDamage = 40,

        SubEngry = 41,

        AddEnergy = 42,

        /// <summary>
        /// ZhongDu, LiuXue and RanShao (43 to 45) differ from OtherBuffTextType, where the same
        /// names are 2, 3 and 1, so neither enum can be cast into the other by number.
        /// </summary>
        ZhongDu = 43,

        LiuXue = 44,

        RanShao = 45,

        PassiveSkill = 46,

        Jeering = 47,

        AidProtection = 48

    }
}
