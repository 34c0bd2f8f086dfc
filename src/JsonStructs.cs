using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// 角色四围
/// </summary>
public enum RoleProperty
{
    /// <summary>
    /// This global RoleProperty is separate from BattleInterface.RoleProperty. Values 0 to 10 and
    /// 13 to 16 are the same in both; 11 and 12 mean different things here.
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

    SpRate = 11, //加速度比例,调整计算伤害加速度后，测试数据需要使用但数据库不能开启暂留原key

    /// <summary>
    /// SpFinal holds the final speed, Sp × SpRate. For example, Sp 100 with SpRate 1.2 gives 120.
    /// </summary>
    SpFinal = 12, //转入shadowUpdateProperty后设置的最终攻击速度公式 Sp * SpRate

    Mp = 13,    //能量

    MaxHp = 14, //最大生命

    MaxMp = 15, //最大能量

    Efb = 16,   //消耗能量 Extra Fit Bouns

    LastTp = 17, //命中原始，没有考虑紧张度 命中-紧张度

    RAp = 18,       //攻击（RangeValue系统）

    RDpp = 19,      //物防（RangeValue系统）

    RDmp = 20,      //魔防（RangeValue系统）

    RHp = 21,       //生命（RangeValue系统）

    RSp = 22,       //速度（RangeValue系统）

    RCp = 23,       //暴击（RangeValue系统）

    RDcp = 24,      //暴伤减免（RangeValue系统）

    RTp = 25,       //命中（RangeValue系统）

    RDtp = 26,      //闪避（RangeValue系统）

    OriginMaxMp = 27, //原始最大能量（其他都会以OriginMp初始化）

    TmpSp = 28,//临时加速度

    ShadowSp = 29,//临时加速度

    // ---基础数值---
    APPlus = 38,    // 攻击（Flat Plus计算）

    DPPPlus = 39,     // 物防（Flat Plus计算）      

    HPPlus = 40,     // 生命（Flat Plus计算）

    SPPlus = 41,     // 速度（Flat Plus计算）

    CPPlus = 42,     // 暴击（Flat Plus计算）

    DCPPlus = 43,    // 暴伤免除（Flat Plus计算）

    TPPlus = 44,     // 命中（Flat Plus计算）

    OEBPlus = 45,   // 末影面积（Flat Plus计算）

    TypePlus = 46,

    SpPlus = 47,

    LevelPlus = 48,
    LevelMaxPlus = 49,
    LevelMaxPlusPer = 50,

    MarkPlus = 51,

    RatioPlus = 52,

    LevelPlusPer = 53,

    MarkPlusPer = 54,

    RatioPlusPer = 55,

    RatioPlusPerPlus = 56,

    GuardProcectPer = 57,

    HPRecoverPro = 58,

    MPSpdChangePro = 59,
    PassiveCriProbability = 60,
    passiveDoubleChance = 61,
    enemyDefenceReduce = 62,
    passiveTripleChance = 63,

    //免伤比例
    DamageReducePer = 64,
    //部落家族才艺免伤比例
    DamageReducePerForTribe = 65,

    //神兽的额外属性加成
    DamageReducePerForGodAnimal = 66,

    //死亡属性加成
    DamageReducePerForGodAnimalDeath = 67,
    //首领属性加成，只有在神兽显示的时候才有效
    DamageReducePerForGodAnimalLeader = 68,

    //Pvp新加属性,这些属性进入战斗后不会等于0
    Count = 69,//属性(最后一个属性)，只是索引增加使用

    ShadowCp = 101,//辅助变量，计算暴击的使用，战斗过程中才有效；

    ShadowSpPlus = 102,//辅助变量，记录

    ShadowDmp = 103,//辅助变量，记录

    ShadowDpp = 104,//辅助变量，记录

    /// <summary>
    /// CallMoster has no value of its own, so it follows ShadowDpp (104) and becomes 105, the same
    /// value as PoizonDefenseDown. CallMosterDeath becomes 106, the same as BurnDefenseDown.
    /// </summary>
    CallMoster,//叫人,用于监控某个角色死亡
    CallMosterDeath,//叫人的怪死死亡

    PoizonDefenseDown = 105,//毒影响草御

    BurnDefenseDown = 106,//燃烧影响草御

    BleedingAddDamage = 107,//出血-增加目标受到的暴击伤害

    Energy = 108,//能量值

    /// <summary>
    /// CallMonsterBuff follows Energy (108) and becomes 109, the same value as TrialStrength.
    /// </summary>
    CallMonsterBuff,

    TrialStrength =     109,   // 道馆体力
}

    /// <summary>
    /// API传过来的Json数据
    public class BattleProduceInfo
{
    /// <summary>
    /// Newtonsoft.Json fills these fields from the API JSON, matching by name. Fields missing from
    /// the JSON keep the defaults shown here.
    /// </summary>
    public int result = 0; 
    public int data_ver = 0;
    /// <summary>
    /// Refers to the global BattleInfo below, not to SimulateWorld.BattleInfo.
    /// </summary>
    public BattleInfo BattleInfo;
}

#region 战斗相关数据结构

//  服务端Json API 工具
#region Jsoned structs
/// <summary>
/// 战斗信息
/// </summary>
public class BattleInfo
{
    public long startGameMS;        //开始时间
    public int servertype;          //服务器类型
    public int battleuid;           //战斗UID,与玩家本息支持无对应关系
    public long ownerid;            //PVP 和 神兽 随机种子

    /// <summary>
    /// seed and seedrandom are strings in the JSON, unlike the int seed in
    /// SimulateWorld.BattleInfo.
    /// </summary>
    public string seed;
    public string seedrandom;

    public int extra1;              //是否神兽
    public int mapid;               //地图ID
    public int musicid;             //音乐ID
    public int battletype;          //战斗类型
    public int channel;             //播报类型
    public int pvptype;             //pvp类型(强制TP战斗或者MP战斗)
    public int trainUsedStrength;    // 道馆消耗体力
    /// <summary>
    /// Starts as an empty string, not null, so it stays empty when the JSON has no apitime.
    /// </summary>
    public string apitime = "";             //API出战斗记录时间
    public string version = "";             //客户端版本
    public BattleCampInfo battle1;         //战斗方1
    public BattleCampInfo battle2;         //战斗方2
}

/// <summary>
/// The global BattleReport holds a long seed. SimulateWorld.BattleReport holds an int seed.
/// </summary>
public class BattleReport
{
    public long startGameMS;        //开始时间
    public long seed;
}

public class OccStructs
{
    public class combination
    {
        public int jiban = 0;
        public int jiaren = 0;
        public int jibo = 0;
        public int testudoID = 0;
    }
}

/// <summary>
/// 战斗阵营数据
/// </summary>
public class BattleCampInfo
{
    public int camp;                            //阵营标识
    public int userid;
    public string username;                     //用户名字
    public int level;                           //用户等级
    /// <summary>
    /// The field comment says -1 is sent when this is not initialized, so 0 may be a real value.
    /// </summary>
    public int partner_id;                      //联盟子弹效果（未初始化传-1）

    public int mask;                            //战局标识
    public int ap;                              //Cp，暴击
    public int dp;
    public int cp;
    public int hp;
    public int dcp;
    /// <summary>
    /// Read from the JSON separately. It does not follow the length of roleInfos.
    /// </summary>
    public int rolecount;

    // 规则 有的现在没用了 之前和目前现在还用，随便乱传
    public List<HostRoleInfo> roleInfos = new List<HostRoleInfo>();     //デーavatars
    public List<HostBuffInfo> buffInfos = new List<HostBuffInfo>();     //全局预置buff
    public List<HosttrickInfo> trickInfos = new List<HosttrickInfo>();      //小花招
    public List<HostViceViewInfo> viceviewInfos = new List<HostViceViewInfo>();   //联盟子弹效果
}

/// <summary>
/// 角色信息
/// </summary>
public class HostRoleInfo
{
    // 这部分战斗有的现在没用了 之前和目前现在还用，随便乱传
    public int employeeID;              //专职ID
    public int furthestID;              //倒退(倒退信息，新的伙伴会织入旧版本的伙伴信息)
    public int livingbirthID;           //生存出生(生存出生信息，如有织入的角色，会拥有独立的出生信息)
    public int followerUid;             //随从
    public int babyid;                  //宝宝
    public int killRechargeAgain;       //重购指数
    public int starLevel;               //升星等级
    public int equipLevel;              //装备等级
    public int skillLevel;              //技能等级
    public int secSkillLevel;           //次生技能等级(副技能等级)
    public int godSkillLevel;           //神技能等级
    public int charater;                //性格
    public int initSpeed;               //初始攻击速度
    public long tacticsCp;                //计策暴击强化
    public long valor_value;              // 压迫 绿色压迫
    public int skillLockLv;             //技能封印消耗减免


    //战斗(Values)
    public int standPos;    //位置（标记）
    public int natureID;    //性别职业
    public int standinID;   //元角色
    public int level;       //等级阶级（网络版的结构）
    public int jie;         //阶级
    public int speed;       //动画速度
    /// <summary>
    /// skillID0 to skillID3 are four fixed slots, ordered from small to large by the field comment.
    /// They take the place of a list.
    /// </summary>
    public int skillID0;    //技能(由小至大，从id0~id3四个)
    public int skillID1;
    public int skillID2;
    public int skillID3;

    /// <summary>
    /// Starts as an empty string, so a name missing from the JSON is never null.
    /// </summary>
    public string name = ""; //名字
    public long mp;          //能量
    public long ap;          //四维
    public long dp;
    public long cp;
    public long hp;
    public long dcp;
    public long armor;      //副盔
    public long foot;       //鞋子
    public long helmet;     //主盔
    public long necklace;   //项链
    public long sp;
    public long dtp;
    public long tp;

    public int monsterKey;  //怪物类型ID(如黄根仓鼠)
    public int index;       //角色的大上限org
    public int grade;       //角色的性别职业org
    public int forms;       //角色的性别职业org 1雄！2雌 3采集怪！进程表2！
    public int skinid;      //皮肤ID !
    public int race;        //性别职业新标注，不要和grade混起来了！に

    public int jibanid;      //伙伴 关联
    public int jiarenid;     //伙伴 关联
    public int jiaren_state; //获取方式
    public int tempjiaren_type; //获取方式
    public int index2;              //伙伴 关联

    //关联召唤者的Uid宏
    public int owneruid;   //召唤兽或者桩，神器

    public int std_id; //异步在战斗后改变为臭佬板ide，测试怪物所需要！
    public int main_id;// 异步在战斗后改变要使用主角的ID,供打码单位使用！

    //天赋和炼龙珠的换算技
    //---------天赋--------
    //物攻（不是防攻攻物，自己名字让我手痒了）
    public float inside_ap;

    //物防（不是攻防防物，自己名字让我手痒了）
    public float inside_dpp;

    //血量
    public float inside_hp;

    //速度
    public float inside_sp;
    //------------------------

    //-------龙珠等级-----
    //魔防（不是防魔魔防，自己名字让我手痒了，这都是史上著名命名不规范之代表怪脑洞）
    public float innerdpmp;

    //命中
    public float innertp;

    //闪避
    public float innerdtp;

    //暴击
    public float innercp;

    //暴击伤害减免
    public float innerdcp;

}

public class EquipLevel
{
    /// <summary>
    /// Either array is null when its key is missing from the JSON.
    /// </summary>
    public acAttr[] attrs;
    public acAttr[] star_extend;

    public class acAttr
    {
        public int type;                //属性类型
        public int param;               //计算用参数，标准值
        public int adv;                 //计算强化配置
    }
}

/// <summary>
/// 神宠技能
/// </summary>
public class SoulSkill
{
    public int skillid;                 //神宠技能
    public int lv;                      //技能等级
    /// <summary>
    /// Starts empty, so it stays an empty list, not null, when the JSON omits props.
    /// </summary>
    public List<attr_property> props = new List<attr_property>();

    public class attr_property
    {
        public int type;                //属性类型
        public int param;               //计算用参数，标准值
        public int adv;                 //计算强化配置
    }
}

/// <summary>
/// buff效果
/// </summary>
public class SoulSkillEffect
{
    public int triggerid;
    public int effectid;
    public int paramid;
    public int paramnum;
    public int target;
    public int triggerTurns;
    /// <summary>
    /// Starts empty, not null.
    /// </summary>
    public List<int> triggerCount = new List<int>();

}

/// <summary>
/// Buff数据
/// </summary>
public class HostBuffInfo
{
    //以下为数组数据
    public int standPos;        //站位信息
    public int buffLv;          //Buff等级
    public int buffid;          //BuffID
    /// <summary>
    /// buffid is the buff type; buffUid identifies one applied instance.
    /// </summary>
    public int buffUid;         //BuffID
}

/// <summary>
/// 规则数据
/// </summary>
public class HostViceViewInfo
{
    public int type;
    public int ruleid;
    public int preID;
    public int value;
}


//战斗信息

//技能过程事件  这块表现组还没使用了，之后可以做表现表的时候使用

//buff事件
public class Buff
{
    /// <summary>
    /// These fields are station indexes, the same kind of value as the StandPos fields of
    /// BuffEventData.
    /// </summary>
    public int CasterIndex;
    public int RoleIndex;
    public int SkillID;
    public int TargetIndex;
    public int TriggerType;
    public int buffUId;
    public int BuffID;
}

//事件顺序
public class BattleReleaseSkills
{
    /// <summary>
    /// 释放技能数量
    /// </summary>
    public int SkillReleaseCount;

    /// <summary>
    /// 释放技能数据
    /// </summary>
    public List<BattleReleaseSkill> ReleaseSkills;
}

/// <summary>
/// 技能数据
/// </summary>
public class BattleReleaseSkill
{
    /// <summary>
    /// 站位
    /// </summary>
    public int StandPos;

    /// <summary>
    /// 技能ID
    /// </summary>
    public int SkillID;

    /// <summary>
    /// 技能等级
    /// </summary>
    public int SkillLevel;

    /// <summary>
    /// 技能类型
    /// </summary>
    public int SkillType;
}

//特殊文字表现
public class SpecialMessage
{
    /// <summary>
    /// The station index of the role the message belongs to. Type matches SpecialMessageType.
    /// </summary>
    public int Index_Belong;
    public int Type;
}
#endregion
#endregion
