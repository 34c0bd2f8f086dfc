namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;

    /// <summary>
    /// Has no BattleSkip member. See the client BattleResultType.
    /// </summary>
    internal enum BattleResultType
    {
        BattleSucceed,
        BattleFailed,
        BattleBreak
    }

    /// <summary>
    /// 角色站位，分行
    /// </summary>
    internal enum Row
    {
        FrontRow,
        BackRow
    }

    /// <summary>
    /// 角色站位，分列
    /// </summary>
    internal enum Column
    {
        LeftColumn,
        MiddleColumn,
        RightColumn
    }

    /// <summary>
    /// 场景类型标识
    /// </summary>
    internal enum SceneTag
    {
        /// <summary>
        /// 相机
        /// </summary>
        Camera,
        /// <summary>
        /// 粒子
        /// </summary>
        Effect,
        /// <summary>
        /// 3D场景
        /// </summary>
        Scene,
        /// <summary>
        /// 相机锚点场景
        /// </summary>
        CameraAnchor
    }

    /// <summary>
    /// 技能特效触发类型
    /// </summary>
    internal enum SkillExpType
    {
        /// <summary>
        /// Value order must match the client SkillExpType up to RotateModel (26) for casts between
        /// the two.
        /// </summary>
        PlayAnimation,          //播放动画
        PlaySound,              //播放声音
        PlayEffect,             //播放特效
        PlayLift,              //抬起特效
        PlayCutin,              //技能名称抽入
        SwitchCamera,           //切换相机
        SwitchVisible,          //切换显示对象
        FloatEffect,            //浮动文字
        CameraShake,            //场景震动            
        MoveRole,               //角色移动
        Jump,                   //往天上飞
        ResetRole,              //角色归位
        TimeScale,              //慢动作   
        ChangeColor,            //变换颜色
        FireBullet,             //发射子弹
        Bounce,                 //镜头回弹
        ReleaseBuff,            //施放Buff
        RemoveBuff,             //移除Buff  
        ReleaseSkill,           //释放技能
        BeHitEffect,            //被命中时特效
        AnimEffect,             //动画
        FlyStart,               //开始飞行
        RepeatFly,              //浮空追击
        ReleaseFly,             //释放浮空状态
        AddAttackDown,          //正常落地攻击
        PlayCameraTexture,      //播放相机Texture动画
        RotateModel             // 角色旋转
    }

    /// <summary>
    /// 技能过程
    /// </summary>
    internal enum SkillProcessType
    {
        SelectorTarget,           //选择目标
        ParsingSkillExpression,   //解析技能表达式
        ReleaseBullets,           //释放子弹
        ReleaseBuffs,             //释放Buffs
    }

    /// <summary>
    /// 战斗事件
    /// </summary>
    internal enum BattleEventType
    {
        /// <summary>
        /// The order and members differ from BattleClient.BattleEventType. For example, RoleShot,
        /// RoleCrit and PreFireSkill exist only here, so never convert between the two by value.
        /// </summary>
        RoleBeCure,             //角色被治疗 
        RoleBeDamage,           //角色被伤害
        RoleBeHit,              //角色被击中 
        RoleReadyToDeath,       //死亡前夕
        RoleDeath,              //角色死亡
        RoleDodge,              //角色闪避 
        RoleStateChanged,       //角色状态改变
        RoleModelLoaded,        //角色模型加载完成
        RoleBuffAttached,       //角色附加BUFF
        RoleBuffRemoved,        //角色移除BUFF
        RolePropertyChanged,    //角色属性改变
        RoleShot,               //角色频闪效果
        RoleMaskChanged,        //角色显示标识改变 
        RoleEnterBattle,        //角色入场
        RoleLeaveBattle,        //角色离场
        RoleCrit,               //角色暴击
        BattleInit,             //战斗初始化
        BattleStart,            //战斗开始
        BattleOver,             //战斗结束 
        BattleSucceed,          //战斗胜利 
        BattleFailed,           //战斗失败 

        BanchStart,             //波次开始
        BanchOver,              //波次结束

        RoundStart,             //回合开始
        RoundOver,              //回合结束

        StepStart,              //流程开始
        StepOver,               //流程结束
        AnimalToBattle,         //神兽上场
        AnimalOffBattle,        //神兽下场
        BigSkillQueueChanged,   //大招队列改变
        BattleModeChanged,      //战斗模式改变
        PlayPauseChanged,       //播放暂停状态改变
        TimeScaleChanged,       //时间缩放改变
        AccelerateChanged,      //加速状态改变
        AddRole,                //增加角色
        RemoveRole,             //移除角色
        /// <summary>
        /// CallMonsterDeath has no comment of its own. It matches the RoleProperty value
        /// CallMosterDeath used for watching a summoned monster's death.
        /// </summary>
        CallMonsterDeath,
        PreFireSkill,           //技能释放前
        PostFireSkill,          //技能释放后
        RoleLevelUp,            //角色升级
        RoleAnimationSpeedChange, //角色动画速度改变
        Ticker,                 //计时
    }
}
