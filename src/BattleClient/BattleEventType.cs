/*
 * Events raised on the client side of a battle, grouped as role events, then battle flow and
 * control events, then level-up, animation speed and ticker.
 */
namespace BattleClient
{
    /// <summary>
    /// 战斗事件类型
    /// </summary>
    public enum BattleEventType
    {
        RoleBeCure,
        RoleBeDamage,
        RoleBeHit,
        RoleReadyToDeath,
        RoleDeath,
        /// <summary>
        /// RoleEnter, RoleEnable and RoleDisable here push later members up, so RoleDodge is 8,
        /// while in BattleHost.BattleEventType it is 5.
        /// </summary>
        RoleEnter,
        RoleEnable,
        RoleDisable,
        RoleDodge,
        RoleStateChanged,
        RoleModelLoaded,
        RoleBuffAttached,
        RoleBuffRemoved,
        RolePropertyChanged,
        RoleReadyReleaseSkill,
        RoleModelChanged,
        RoleBirthToWorld,
        RoleMaskChanged,
        
        BattleInit,
        BattleStart,
        BattleOver,
        BattleSucceed,
        BattleFailed,
        BanchStart,
        BanchOver,
        RoundStart,
        RoundOver,
        StepStart,
        StepOver,
        AnimalToBattle,
        AnimalOffBattle,
        BigSkillQueueChanged,
        BattleModeChanged,
        PlayPauseChanged,
        TimeScaleChanged,

        AccelerateChanged,
        AddRole,
        RemoveRole,
        ShowDanger,
        FireSkill,

        RoleLevelUp,
        RoleAnimationSpeedChange,
        Ticker,
    }
}
