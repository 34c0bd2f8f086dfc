/*
 * Value sets used by the battle client: playback speed, camera, mode, results, bullets, formation
 * slots, effects, buffs, roles and skill steps. Each is a plain C# enum, so a member's number is
 * its position unless set, and a zero default exists even where no member is zero. Several share
 * names with BattleHost enums but are separate types. Where their numbers diverge, a cast by
 * number between the two changes meaning.
 */
namespace BattleClient
{
    /// <summary>
    /// 战斗加速
    /// </summary>
    public enum BattleAccelerate
    {
        BattleAccelerate_Normal,
        BattleAccelerate_Double,
        BattleAccelerate_Triple
    }

    /// <summary>
    /// 战斗相机类型
    /// </summary>
    public enum BattleCameraType
    {
        /// <summary>
        /// Numbering starts at 1, so default(BattleCameraType) is 0, which names neither camera.
        /// </summary>
        CameraMain = 1,
        CameraSecond = 2
    }

    /// <summary>
    /// 战斗模式
    /// </summary>
    public enum BattleModeType
    {
        NormalBattle,
        GodAnimalBattle
    }

    /// <summary>
    /// 播放暂停状态
    /// </summary>
    public enum BattlePlayPause
    {
        Pause,
        Play
    }

    /// <summary>
    /// 战斗结果
    /// </summary>
    public enum BattleResultType
    {
        BattleSucceed,
        BattleFailed,
        BattleBreak,
        /// <summary>
        /// BattleSkip (3) has no counterpart in BattleHost.BattleResultType, which stops at
        /// BattleBreak (2).
        /// </summary>
        BattleSkip
    }

    /// <summary>
    /// 子弹追踪类型
    /// </summary>
    public enum BulletTrackType
    {
        BulletLine,
        BulletParabola
    }

    /// <summary>
    /// 子弹类型
    /// </summary>
    public enum BulletType
    {
        Bullet,
        Bomb
    }

    /// <summary>
    /// 角色站位，分列
    /// </summary>
    public enum Column
    {
        LeftColumn,
        MiddleColumn,
        RightColumn
    }

    /// <summary>
    /// 掉落箱类型
    /// </summary>
    public enum DropBoxType
    {
        DropBoxType_None,
        DropBoxType_GoldAndExp,
        DropBoxType_Box
    }

    /// <summary>
    /// 特效放置方式
    /// </summary>
    public enum EffectPlacementType
    {
        Anchor,
        TargetAnchor,
        AnchorNoFollow,
        TargetAnchorNoFollow,
        TargetsCenter,
        TargetsCenterAndMirror,
        SceneCenter,
        CameraCenter
    }

    /// <summary>
    /// 链接类型
    /// </summary>
    public enum LinkType
    {
        RayLine,
        MulLine,
        ReverseRayLine
    }

    /// <summary>
    /// 其他Buff文字类型
    /// </summary>
    public enum OtherBuffTextType
    {
        /// <summary>
        /// None is 0. The other three share names with FloatEffectType but not numbers: ZhongDu is
        /// 2 here and 43 there.
        /// </summary>
        None,
        RanShao,
        ZhongDu,
        LiuXue
    }

    /// <summary>
    /// 角色掉落类型
    /// </summary>
    public enum RoleDropType
    {
        Item,
        Coin,
        Exp
    }

    /// <summary>
    /// Values are powers of two, so masks combine by bitwise OR: ShowBuffEffect | ModelVisible is
    /// 5. The type has no [Flags] attribute, so ToString of 5 yields "5" rather than member names.
    /// BattleHost.RoleMask uses the same three numbers.
    /// </summary>
    public enum RoleMask
    {
        ShowBuffEffect = 1,
        BigSkillInQueue = 2,
        ModelVisible = 4,
    }

    /// <summary>
    /// 战斗状态切换类型
    /// </summary>
    public enum RoleStatusChangeType
    {
        /// <summary>
        /// Add is set to 1 and Remove follows as 2, so the default 0 is neither.
        /// </summary>
        Add = 1,
        Remove
    }

    /// <summary>
    /// 角色类型
    /// </summary>
    public enum RoleType
    {
        None,
        Card,
        Monster,
        CardAnimal,
        MonsterAniaml
    }

    /// <summary>
    /// 角色站位，分行
    /// </summary>
    public enum Row
    {
        FrontRow,
        BackRow
    }

    /// <summary>
    /// 场景类型标识
    /// </summary>
    public enum SceneTag
    {
        Camera,
        Effect,
        Scene,
        CameraAnchor
    }

    /// <summary>
    /// 结算类型
    /// </summary>
    public enum SettlementType
    {
        AssistAttackJudgement,
        ImmuneJudgement,
        DodgeJudgement,
        CriticalJudgement,
        DamageSettlement
    }

    /// <summary>
    /// 技能特效触发类型
    /// </summary>
    public enum SkillExpType
    {
        /// <summary>
        /// Members up to RotateModel (26) match BattleHost.SkillExpType by number. BehitEffect is
        /// spelled BeHitEffect there.
        /// </summary>
        PlayAnimation,
        PlaySound,
        PlayEffect,
        PlayLift,
        PlayCutin,
        SwitchCamera,
        SwitchVisible,
        FloatEffect,
        CameraShake,
        MoveRole,
        Jump,
        ResetRole,
        TimeScale,
        ChangeColor,
        FireBullet,
        Bounce,
        ReleaseBuff,
        RemoveBuff,
        ReleaseSkill,
        BehitEffect,
        AnimEffect,
        FlyStart,
        RepeatFly,
        ReleaseFly,
        AddAttackDown,
        PlayCameraTexture,
        RotateModel,
        /// <summary>
        /// LinkCtrl, BulletEffect and DestEffect (27 to 29) exist only in this enum.
        /// </summary>
        LinkCtrl,
        BulletEffect,
        DestEffect
    }

    /// <summary>
    /// 技能过程
    /// </summary>
    internal enum SkillProcessType
    {
        SelectorTarget,
        ParsingSkillExpression,
        ReleaseBullets,
        ReleaseBuffs
    }

    /// <summary>
    /// 相机切换目标
    /// </summary>
    public enum SwitchTo
    {
        SkillCamera,
        SceneCamera
    }

    /// <summary>
    /// UI浮动效果类型
    /// </summary>
    public enum UiFloatEffectType
    {
        Text,
        Graphic,
        Mixed,
        TextA
    }

    /// <summary>
    /// 显示切换方式
    /// </summary>
    public enum VisibleChangeType
    {
        Show,
        Hide,
        FadeIn,
        FadeOut
    }

    /// <summary>
    /// 显示切换对象
    /// </summary>
    public enum VisibleObjects
    {
        /// <summary>
        /// Apart from None, each value is one bit, so a set of objects fits in one int: SceneModel
        /// | SceneFog | BattleUi is 4 + 16 + 32 = 52. Test membership with (value &amp; flag) != 0.
        /// Without [Flags], ToString prints the number for combined values.
        /// </summary>
        None = 0,
        AttacksModel = 1,
        ExceptAttackAndTarget = 2,
        SceneModel = 4,
        SceneEffects = 8,
        SceneFog = 16,
        BattleUi = 32,
        SceneModel1 = 64,
        AllExceptAttacker = 128,
        AttacksBuffEffect = 256
    }
}
