/*
 * Single-getter interfaces for Role, attacker and Skill, plus a host RoleMask matching the
 * client's bits.
 */
namespace BattleHost
{
    internal interface IGetRole { Role GetRole(); }

    internal interface IGetAttacker { Role GetAttacker(); }

    internal interface IGetSkill { Skill GetSkill(); }

    internal enum RoleMask
    {
        ShowBuffEffect = 1,
        BigSkillInQueue = 2,
        ModelVisible = 4,
    }
}
