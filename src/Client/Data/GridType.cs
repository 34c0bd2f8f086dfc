using UnityEngine;


namespace Client.Data
{
    /// <summary>
    /// 阵型类型
    /// </summary>
    public enum GridType
    {
        /// <summary>
        /// 无
        /// </summary>
        None,
        /// <summary>
        /// 冒险
        /// </summary>
        InstanceGrid,
        /// <summary>
        /// 竞技场防守
        /// </summary>
        ArenaDefendGrid,
        /// <summary>
        /// 竞技场挑战
        /// </summary>
        ArenaChallengeGrid,
        /// <summary>
        /// 竞技场在线防守
        /// </summary>
        ArenaOnlineGridDefend,
        /// <summary>
        /// No summary here, unlike its neighbours; it sits right after the online defend formation
        /// in the implicit numbering.
        /// </summary>
        ArenaOnlineGridAttack,
        /// <summary>
        /// 远征
        /// </summary>
        CrusadeGrid,
        /// <summary>
        /// 试炼
        /// </summary>
        TrialGrid,
        /// <summary>
        /// 橙卡培养
        /// </summary>
        TrainGrid,
        /// <summary>
        /// GodAnimalGrid
        /// </summary>
        GodAnimalGrid,
        /// <summary>
        /// 圣域 攻击阵容
        /// </summary>
        EscortLandGrid,
        /// <summary>
        /// 圣域 抢劫阵容
        /// </summary>
        RobIslandGrid,
        /// <summary>
        /// 船
        /// </summary>
        EscortShipGrid,
        /// <summary>
        /// 圣域 防守阵容
        /// </summary>
        EscortLandDefend,
        /// <summary>
        /// 船 防御阵容
        /// </summary>
        EscortShipDefend,
        /// <summary>
        /// KOFGrid
        /// </summary>
        KOFGrid,
        //LabourInstance
        LabourIns,
        //英雄培养
        HeroTrain,
        //活动boss
        WorldBossGrid,
        /// <summary>
        /// No comment here; the entry sits between the activity boss formation and the tower
        /// formation.
        /// </summary>
        WorldBossDefendGrid,
        //千层塔
        ThousandLayersTower,
        //军团矿区防守
        GuildMineGridDefend,
        //矿区防守阵型
        MineDefenceGrid,
        //矿区进攻阵型
        MineAttackGrid,
    }
}
