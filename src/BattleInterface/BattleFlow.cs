using System;
using System.Collections.Generic;

namespace BattleInterface
{
    /// <summary>
    /// Listed in the order a battle normally runs, from entry to result. Adding a member in the
    /// middle shifts the values after it.
    /// </summary>
    public enum BattleFlowType
    {
        //我方进入战斗
        MyCampEnterBattle,

        //准备战斗
        BattleReady,
        //开始战斗
        StartBattle,

        //流程数据
        StepData,

        //切换回合
        SwitchRound,
        //切换王之回合
        SwitchKofRound,
        //切换神兽
        SwitchAnimal,
        //结束战斗
        EndBattle,
        //返回战斗结果
        Result,
    }

    /// <summary>
    /// NoFlowSwitch is 0, so a default value means no switch.
    /// </summary>
    public enum BattleFlowSwitchType
    {
        NoFlowSwitch,
        SwitchAnimal,
        SwitchRound,
        SwitchKofRound,
        SwitchToReady,
        SwitchBanchOver,
        SwitchBanchStart
    }

    public enum BattleType
    {
        /// <summary>
        /// Values are explicit and match the integer battletype in BattleInfo, so existing numbers
        /// must never be reassigned.
        /// </summary>
        BattleType_None = 0,

        BattleType_Exped = 1,          //蛮荒武斗

        BattleType_Arena = 2,          //竞技场互斗
        BattleType_Trial = 3,          //勇气试炼
        /// <summary>
        /// Trian (4) is a separate member from Trial (3).
        /// </summary>
        BattleType_Trian = 4,
        BattleType_GodAnimal = 5,   //神兽修罗
        BattleType_FakeBattle = 6,  //演武

        BattleType_EscortLand = 7,             //露西亚护送
        BattleType_EscortShip = 8,             //幽冥船护送
        BattleType_KOF = 9,                    //王之战场

        BattleType_LabourIns = 10,   //艾斯科特实验室,

        BattleType_HeroTrain = 11,             //英雄历练

        BattleType_WorldBoss = 12,      //世界BOSS
        BattleType_ThousandLayersTower = 13,// 苍圣真战(千层塔）
        BattleType_ArenaOnLine = 14,  //竞技场在线

        BattleType_GuildMineAttack = 15, //宝贝儿！

        BattleType_Jiewel_Occupy = 16, //结界兽-驻守
        BattleType_Jiewel_Capture = 17 //结界兽-掠夺
    }

    /// <summary>
    /// 角色性别
    /// </summary>
    public enum Sex
    {
        /// <summary>
        /// Starts at 1, so a gender of 0 matches no member.
        /// </summary>
        Male = 1,//男
        Female = 2//女
    };


    /// <summary>
    /// 角色四围
    /// </summary>
    public enum RoleProperty
    {
        /// <summary>
        /// The ids here are the same as ENUM_EQUIPATT for 0 to 10. The values 11 and 12 are skipped
        /// because the JSON RoleProperty uses them for other properties.
        /// </summary>
        None = 0,   //空

        Ap = 1,     //攻击

        Dpp = 2,    //物防

        Dmp = 3,    //魔防

        Hp = 4,     //生命

        Sp = 5,     //速度

        Cp = 6,     //暴击

        Dcp = 7,    //暴伤减免

        Tp = 8,     //命中

        Dtp = 9,    //闪避

        OriginMp = 10,  //初始能量

        /// <summary>
        /// Mp is 13, the same value as Mp in the JSON RoleProperty.
        /// </summary>
        Mp = 13,    //能量

        MaxHp = 14, //最大生命

        MaxMp = 15, //最大能量

        Efb = 16,   //消耗能量 Extra Fit Bouns

        /// <summary>
        /// Count is 17, one above Efb (16). Because 11 and 12 are missing, it is an upper bound and
        /// not the number of properties.
        /// </summary>
        Count = 17
    }

    /// <summary>
    /// 目标阵营
    /// </summary>
    public enum TargetCamp
    {
        /// <summary>
        /// The values are listed out of numeric order: Foe is 1, Friend 2, FollowSkill 3, Self 4,
        /// Attacker 5 and AllRole 6. Go by the number, not by the position in the list.
        /// </summary>
        None = 0,
        Friend = 2,
        Foe = 1,
        AllRole = 6,
        Self = 4,
        Attacker = 5,
        FollowSkill = 3,
    }

    /// <summary>
    /// 盖BUFF期间能量和体力的得失
    /// </summary>
    public enum GainLose
    {
        /// <summary>
        /// The gain or loss of energy and stamina while a buff is on. None is 0.
        /// </summary>
        None = 0,
        Gain = 1,
        Lose = 2
    }


    /// <summary>
    /// 技能类型
    /// </summary>
    public enum SkillType
    {
        /// <summary>
        /// Normal to Pursuit4 are 0 to 8. Death is forced to 10, so 9 is unused. FlyStart,
        /// FlyMiddle, BeHitDown and BeHit follow as 11 to 14.
        /// </summary>
        Normal,     //普通攻击

        Small,      //小招

        Big,        //大招

        Passive1,   //被动技能1

        Passive2,   //被动技能2

        GodPassive1,   //天赋技能1

        GodPassive2,   //天赋技能2

        Pursuit3,   //三连追击

        Pursuit4,   //四连追击

        /// <summary>
        /// Death is 10, the same as SkillExpGroupUseage.death. BeHit ends up as 14, the same as
        /// behit there.
        /// </summary>
        Death = 10,      //死亡

        FlyStart,   //起手浮空

        FlyMiddle,  //浮空追击(处于被击中状态、飞行状态、轻伤状态)

        BeHitDown,  //被打墙上

        BeHit,      //被击中
    }

    /// <summary>
    /// Buff作用方式
    /// </summary>
    public enum BuffType
    {
        /// <summary>
        /// 普通
        /// </summary>
        Normal = 1,

        /// <summary>
        /// 被动技能
        /// </summary>
        PassiveSkill = 2,

        /// <summary>
        /// 光环(中间过程)
        /// </summary>
        Aura = 3,

        /// <summary>
        /// 光环结果(实际作用于光环的Buff)
        /// </summary>
        AuraResult = 4
    }

    /// <summary>
    /// Buff状态
    /// </summary>
    public enum BuffStatusType : long
    {
        /// <summary>
        /// The base type is long. Values run 0 to 31 implicitly, then jump to 40 at Jeering, to 101
        /// at BossGangGui and to 199 at BossYuanZhengLong.
        /// </summary>
        None = 0,
        Stagger,
        Silent,
        Invincible,
        PhyImmune,
        MagImmune,
        Sealed,
        Frozen,
        Lifting,
        BianYang,
        ShiHua,
        JinGu,
        JinLiao,
        JiSi,
        JingHua,
        QuSanJianYi,
        QuSanZengYi,
        MianKong,
        Shufu,
        BiBao,
        BianShenQiShi,
        Counter,
        DingShen,
        RanShao,
        ZhongDu,
        LiuXue,
        KuangBao,
        ReLive,
        SkillImmune,
        BuffDamageDouble,
        ZiBao,
        PassiveHuiHe,
        /// <summary>
        /// Jeering is forced to 40, so AidProtection, DefenseUpTwenty and BingheFlag become 41, 42
        /// and 43.
        /// </summary>
        Jeering = 40,
        AidProtection,
        DefenseUpTwenty,
        BingheFlag,
        BossGangGui = 101,
        BossJinMu,
        BossDeGuLa,
        BossKuLouWang,
        BossShuangTouGou,
        BossDaHuoQiu,
        BossSiWangZhiMao,
        BossHuoYanLong,
        /// <summary>
        /// BossYuanZhengLong is 199, so BinghePassiveSkill2 is 200 and TianlongShield is 201.
        /// </summary>
        BossYuanZhengLong = 199,
        BinghePassiveSkill2,
        TianlongShield,
        /// <summary>
        /// Count is 202, one above TianlongShield. It is not the number of statuses and cannot be
        /// used to size a dense array by member count.
        /// </summary>
        Count
    }

    /// <summary>
    /// 目标选择
    /// </summary>
    public enum TargetSelect
    {
        /// <summary>
        /// None is 0. The rest follow by position, so inserting a member changes the selectors
        /// stored after it.
        /// </summary>
        None = 0,
        FrontAll,   //前排全体
        BackAll,    //后排全体
        ColumnAll,  //同列全体
        All,        //全体
        FrontSingle,//前排单体
        BackSingle, //后排单体
        Single,     //单体
        LowHp,      //血量最低

        RandomOne,      //随机任意一个
        RandomTwo,      //随机两个
        RandomThree,    //随机随机三个
        Faster,         //速度最快
        LowPhysicsDef,  //物防最低
        HighestMp,      //能量最高

        HighestAp,                  // 攻击最高值
        HighestPhysicsDef,          // 物防最高值
        RandomOneExceptSelf,        // 随机除自己以外的一个目标

        SelfBoss,                   // 本方Boss
        Man,                        // 男
        Woman,                      // 女

        /// <summary>
        /// Selects between 2 and 4 targets at random. How many are picked comes from the battle's
        /// random source.
        /// </summary>
        RandomTwoToFour,            // 随机2到4个目标
        HighestApAndHp,             // 最高攻击并且血量没满
        BounceRandomTwo,            // 弹射2个敌人（已死的且满血的目标算入弹射数量）
        TianlongShield,             // 自己所属的天龙盾
    }

    /// <summary>
    /// 触发类型
    /// </summary>
    public enum TriggerType
    {
        /// <summary>
        /// Values are explicit, 0 to 18, with no gaps.
        /// </summary>
        None = 0,
        BeHit = 1,              //我作为被击者时被触发
        BeDamage = 2,           //我作为受击者时被触发
        OnSelfStepStart = 3,    //自己流程开始时触发
        OnDodged = 4,           //我作为攻击者，对方闪避时触发
        OnStaggered = 5,        //眩晕
        BuffAttached = 6,       //有Buff附加时触发
        BuffDetached = 7,       //有Buff移除时触发
        Dead = 8,               //自己死亡时触发
        CallRoleDeath = 9,      //叫人，用于监控某个角色死亡
        NvDiShiHua = 10,        //女帝释华
        Crit = 11,              //暴击
        BeCrit = 12,            //被暴击
        SelfCampDeath = 13,     //己方有死亡时触发
        SelfNormalSkill = 14,    //己方有施放普通攻击时触发
        SelfNormalSkillEnd = 15, //己方有普通攻击动作结束时触发
        SelfSmallSkill = 16,     //己方有施放小技能时触发
        SelfBigSkill = 17,      //己方有施放大技能时触发
        /// <summary>
        /// The threshold is fixed at 40% of total HP by this trigger's meaning.
        /// </summary>
        HpUnder40Per = 18,      //HP低于总量40%
    }

    /// <summary>
    /// 战局对手站位编号
    /// </summary>
    public enum Stations
    {
        /// <summary>
        /// None is -1 so that 0 can be the first player slot.
        /// </summary>
        None = -1,//空

        /// <summary>
        /// Player slots are 0 to 8 and monster slots are 9 to 17. A monster slot is the matching
        /// player slot plus 9; for example, PlayerIndex2 (2) matches MonsterIndex2 (11).
        /// </summary>
        PlayerIndex0 = 0,//己方主角站位(0~5)

        PlayerIndex1 = 1,

        PlayerIndex2 = 2,

        PlayerIndex3 = 3,

        PlayerIndex4 = 4,

        PlayerIndex5 = 5,

        PlayerAnimal0 = 6,//己方神兽站位(6~7)

        PlayerAnimal1 = 7,

        PlayerReserve = 8,//己方替补

        MonsterIndex0 = 9,//对方主角站位(9~14)

        MonsterIndex1 = 10,

        MonsterIndex2 = 11,

        MonsterIndex3 = 12,

        MonsterIndex4 = 13,

        MonsterIndex5 = 14,

        MonsterAnimal0 = 15,//对方神兽站位(15~16)

        MonsterAnimal1 = 16,

        MonsterReserve = 17,//对方替补

        /// <summary>
        /// RoleCount is 18 and counts the real stations 0 to 17. The values after it are groups of
        /// stations, not single stations.
        /// </summary>
        RoleCount = 18,

        /// <summary>
        /// FriendCamp and FoeCamp are relative to the side that is asking, not fixed to either
        /// player.
        /// </summary>
        FriendCamp,     //友方阵营(如我方依p1、p2而言，p1的阵营是Friend，p2的阵营是Foe)

        FoeCamp,        //敌方阵营(如我方依p1、p2而言，p1的阵营是Foe，p2的阵营是Friend)

        FrontRow,       //前排

        BackRow,        //后排

        LeftColumn,     //左列，不分行

        MiddleColumn,   //中列，不分行

        RightColumn     //右列，不分行
    }

    /// <summary>
    /// 输出类型
    /// 每输出一次结果，有Server发出相应类型的输出结果
    /// 然后Client根据输出类型格式化角色站位编号、或字符串任务名称之类的
    /// </summary>
    public enum OutType
    {
        /// <summary>
        /// 角色释放技能
        /// </summary>
        OutFireSkill,

        /// <summary>
        /// 角色技能释放特效
        /// </summary>
        OutReleaseSkill,

        /// <summary>
        /// 子弹发射
        /// </summary>
        OutRelaseBullet,

        /// <summary>
        /// 角色属性改变
        /// </summary>
        OutRolePropertityChanged,

        /// <summary>
        /// BUFF改变
        /// </summary>
        OutBuffChanged,

        /// <summary>
        /// 角色死亡
        /// </summary>
        OutRoleDeath,

        /// <summary>
        /// 战斗结果
        /// </summary>
        OutBattleResult,

        /// <summary>
        /// 角色入场
        /// </summary>
        OutRoleEnterBattle,

        /// <summary>
        /// 角色离场
        /// </summary>
        OutRoleLeaveBattle,

        /// <summary>
        /// 神兽入场
        /// </summary>
        OutAnimalEnter,

        /// <summary>
        /// 神兽离场
        /// </summary>
        OutAnimalLeave,

        /// <summary>
        /// 添加角色
        /// </summary>
        OutAddRole,

        /// <summary>
        /// 移除角色
        /// </summary>
        OutRemoveRole,

        /// <summary>
        /// 添加主动技能
        /// </summary>
        OutAddSkill,

        /// <summary>
        /// 移除技能
        /// </summary>
        OutRemoveSkill,

        /// <summary>
        /// 改变技能
        /// </summary>
        OutChangeSkill,

        /// <summary>
        /// 角色脚本切换 
        /// </summary>
        OutRoleSwitchScript,

        /// <summary>
        /// 战斗buff触发【跟表现里无关系，用于快速计算，标识触发哪个buff，，不包括被动技能】 
        /// </summary>
        OutBuffTrigger,

        /// <summary>
        /// 光环效果计算
        /// </summary>
        OutCombo,

        /// <summary>
        /// 显示亲密度当前值
        /// </summary>
        OutShowDanger = 101,

        /// <summary>
        /// 麒麟祭祀
        /// </summary>
        OutSacrifice = 102,

        /// <summary>
        /// 首领属性
        /// </summary>
        OutSpeciallBoss = 103,

        /// <summary>
        /// 战场文字提示
        /// </summary>
        OutSpecialMessage = 104,

        /// <summary>
        /// 战斗疲劳
        /// </summary>
        OutBattleTired = 105,
    }

    /// <summary>
    /// 卡牌战斗主机Debuger接口
    /// </summary>
    public interface BattleHostDebuger
    {
        /// <summary>
        /// 改变属性
        /// </summary>
        /// <param name="roleIndex">角色站位</param>
        /// <param name="roleProperty">角色属性</param>
        /// <param name="deita">值</param>
        void ChangePropertity(int roleIndex, RoleProperty roleProperty, long deita);
        /// <summary>
        /// 添加Buff
        /// </summary>
        /// <param name="roleIndex">角色站位</param>
        /// <param name="buffid">BUFFID</param>
        /// <returns>BuffUID</returns>
        int AddBuff(int roleIndex, int buffid);

        /// <summary>
        /// 切除Buff
        /// </summary>
        /// <param name="roleIndex">角色站位</param>
        /// <param name="buffUId">BuffUID</param>
        /// <returns>是否成功</returns>
        bool RemoveBuff(int roleIndex, int buffUid);
    }

    /// <summary>
    /// 卡牌战斗主机辅助接口
    /// </summary>
    public interface BattleHostHelper
    {
        /// <summary>
        /// 后续怪物数据
        /// </summary>
        /// <param name="banches">The banches.</param>
        /// <param name="targetfpbuff">The targetfpbuff.</param>
        /// <returns></returns>
        Dictionary<int, RoleData> GetBanchesMoster(List<int> banches, int targetfpbuff);

        /// <summary>
        /// 叫人的死亡MoseterData
        /// </summary>
        /// <returns></returns>
        RoleData GetPveCallMonster();
    }

    /// <summary>
    /// 卡牌战斗主机
    /// </summary>
    public interface IBattleHost
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="initData">用户数据</param>
        void Init(InitData initData);

        /// <summary>
        /// 获取卡牌战斗主机Debuger接口
        /// </summary>
        /// <returns>卡牌战斗主机Debuger接口</returns>
        BattleHostDebuger GetBattleHostDebuger();

        /// <summary>
        /// 获取卡牌战斗主机辅助接口
        /// </summary>
        /// <returns>卡牌战斗主机辅助接口</returns>
        BattleHostHelper GetBattleHostHelper();

        /// <summary>
        /// 开始战斗
        ///PvE: 返回波次和波次数量
        ///PvP: 模拟速度和循环次数
        /// </summary>
        /// <param name="inputData">输入战斗数据</param>
        /// <returns>结果数据</returns>
        BattleStartInfo StartBattle(InputData inputData);

        /// <summary>
        /// 手动施放技能
        /// </summary>
        /// <param name="roleIndex">角色站位</param>
        void ManualFireSkill(int roleIndex, int skillIndex = 2);

        /// <summary>
        /// 手动召唤神兽
        /// </summary>
        void ManualCallAnimal();

        /// <summary>
        /// 切换自动战斗
        /// </summary>
        void SwitchAutoBattle(bool autoBattle);

        /// <summary>
        /// 开始下一个流程
        /// </summary>
        /// <returns>战局输出</returns>
        OutStepData GetNextOutStep();

        /// <summary>
        /// 获取输出数据
        /// </summary>
        /// <returns>输出数据</returns>
        OutData GetBattleData();

        /// <summary>
        /// 获取大招队列
        /// </summary>
        Queue<ManualInputData> GetManualQueue();

        /// <summary>
        /// 获取召唤神兽流程点(战局中第几个流程召唤神兽)
        /// </summary>
        /// <returns>召唤神兽流程点</returns>
        int GetCallAnimalStep();

        /// <summary>
        /// 战场结果
        /// </summary>
        /// <param name="inputData">输入数据</param>
        /// <returns>战斗结果</returns>
        BattleResult GetBattleResult(InputData inputData);

        /// <summary>
        /// 获取释放技能队列
        /// </summary>
        /// <returns></returns>
        Queue<ManualInputData> GetManualQuue();
    }

    /// <summary>
    /// buff自然效果增加或减少属性和换算关系
    /// </summary>
    public enum BuffCompType
    {
        /// <summary>
        /// The formula comments use a, b and c. Only APlusBEqualC uses the fixed value.
        /// </summary>
        None,                   // 没有关系
        APlusBEqualC,       // a = b * _fixedValue
        APlusBEqualABC,     // a = b * (a + b + c)
        APlusBEqualAC,      // a = b * (a + c)
        APlusBEqualBC,      // a = b * (b + c)
    }

    /// <summary>
    /// 攻击类型
    /// </summary>
    public enum DamageType
    {
        None,         //空
        PhysicDamage, //物理
        MagicDamage   //魔法
    }

    /// <summary>
    /// Buff效果作用类型
    /// </summary>
    public enum BufferEffectType
    {
        None, // 没有作用类型

        /// <summary>
        /// ContinuesAddFixedValue is capped by a maximum multiple. AddFixedValue is not.
        /// </summary>
        ContinuesAddFixedValue,     // 固定值增量Buff最大倍数限定类型

        AddFixedValue,               // 固定值增量Buff非最大倍数限定类型

        ImmediateFixedValue,        // 一次触发类的

        DamageImmune,               // 伤害免疫

        DamageImmuneOnlyAid,         //伤害免疫，只免疫协助方      

        DamageAllImmune,            //所有伤害免疫 

    }

    /// <summary>
    /// 输入战斗
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        Succeed,

        /// <summary>
        /// 不支持战斗类型
        /// </summary>
        UnSupporttedBattleType,

        /// <summary>
        /// 超过流程步数限制
        /// </summary>
        StepOverflow,

        /// <summary>
        /// 异常
        /// </summary>
        Exception
    }

    /// <summary>
    /// 战斗方运行模式
    /// </summary>
    public enum HostType
    {
        /// <summary>
        /// 服务端
        /// </summary>
        Server,

        /// <summary>
        /// 客户端
        /// </summary>
        Client,
    }

    /// <summary>
    /// 战斗状态切换类型
    /// </summary>
    public enum RoleStatusChangeType
    {
        /// <summary>
        /// Starts at 1, the same values as the client RoleStatusChangeType.
        /// </summary>
        Add = 1,
        Remove
    }

    /// <summary>
    /// 角色属性改变途径
    /// </summary>
    public enum ChangePropertyByWayType
    {
        None = 0,
        ChangeBySelfPro = 1,
        ChangeByKill = 2,
        ChangeBySkill = 3,
        ChangeByBattle = 4,
        ChangeByBuff = 5,
        /// <summary>
        /// ChangeStrength is the automatic recovery of stamina.
        /// </summary>
        ChangeStrength = 6,//体力自动恢复    
    }

    /// <summary>
    /// 人物特殊信息类型，定义在read too 中
    /// </summary>
    public enum SpecialMessageType
    {
        None = 0,
        MianKongTrigger = 1,//免控特殊信息 
    }

    public enum SkillExpGroupUseage
    {
        /// <summary>
        /// Values are explicit and not in numeric order: 0 to 4, then 11 and 12, then 7, 8 and 13,
        /// then 10 and 14. Values 5, 6 and 9 are unused.
        /// </summary>
        attack = 0,
        spell01 = 1,
        spell02 = 2,
        chuchang = 3,
        reserver1 = 4,
        fukong01 = 11,
        fukong02 = 12,

        combo01 = 7,
        combo02 = 8,

        jifei = 13,

        death = 10,//死亡
        behit = 14,//受击
    }

    /// <summary>
    /// Turns any object into a string. The caller supplies the format.
    /// </summary>
    public delegate string FuncSerialize(object obj);

    public enum MatchingTime
    {
        /// <summary>
        /// The two points where a check can run: when time runs out or when a step ends.
        /// </summary>
        OutTime,
        StepOver
    }

    /// <summary>
    /// 战局状态
    /// </summary>
    public enum BattleTiredLevel
    {
        /// <summary>
        /// Runs from 0 (no fatigue) to 3. The levels are ordered, so a higher value means more
        /// fatigue.
        /// </summary>
        None = 0,
        TiredLevelOne=1,
        TiredLevelTwo = 2,
        TiredLevelThree = 3
    }



    /// <summary>
    /// 技能生效的类型
    /// </summary>
    public enum FlyStatus
    {
        /// <summary>
        /// 正常状态
        /// </summary>
        Normal,

        /// <summary>
        /// 起手
        /// </summary>
        Fly,

        /// <summary>
        /// 飞行追击
        /// </summary>
        RepeatFly,

        /// <summary>
        /// 一般攻击
        /// </summary>
        HitDown
    }


    /// <summary>
    /// These delegates let the battle code log and look up game data through functions that the
    /// host passes in.
    /// </summary>
    public delegate void FunLog(string message);
    public delegate void FunLogError(string message);
    public delegate void FunLogWarning(string message);
    /// <summary>
    /// Looks up a buff's data by buff id.
    /// </summary>
    public delegate BuffData FunGetBuffData(int buffid);
    public delegate string FuncGetExpString(string name);
    public delegate SkillData FuncGetGodPassiveSkillData(int skillid);
    public delegate MonsterGroupData FuncGetMonsterGroupData(int monstergroupid);
    public delegate OccData FuncGetOccData(int roleid);
    public delegate SkillData FuncGetPassiveSkillData(int skillid);
    public delegate PursuitSkillData FuncGetPursuitSkillData(int skillid);
    /// <summary>
    /// Looks up a role's data by role id. Skill lookups are split by kind: normal, passive, god
    /// passive and pursuit.
    /// </summary>
    public delegate RoleData FuncGetRoleData(int roleid);
    public delegate SkillData FuncGetSkillData(int skillid);
}
