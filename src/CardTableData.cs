using UnityEngine;

// 卡牌配置表

[System.Serializable]
public class CardTableData
{

	/// <summary>
	/// @brief 卡牌ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 卡牌姓名
	/// </summary>
	public string CardName { get; set;}

	/// <summary>
	/// @brief 卡牌称号
	/// </summary>
	public string CardName2 { get; set;}

	/// <summary>
	/// @brief 卡牌类型
	/// </summary>
	public int Type { get; set;}

	/// <summary>
	/// @brief 性别
	/// </summary>
	public int CardSex { get; set;}

	/// <summary>
	/// @brief 剑魔枪弓替
	/// </summary>
	public int CardProf { get; set;}

	/// <summary>
	/// @brief Card Quality Prof
	/// </summary>
	public int[] CardQualityProf { get; set;}

	/// <summary>
	/// @brief 角色前缀
	/// </summary>
	public string[] SkillScript { get; set;}

	/// <summary>
	/// @brief 模型组
	/// </summary>
	public string[] ModelName { get; set;}

	/// <summary>
	/// @brief Model Scale
	/// </summary>
	public float ModelScale { get; set;}

	/// <summary>
	/// @brief 2D立绘
	/// </summary>
	public string Card2DFigure { get; set;}

	/// <summary>
	/// @brief 卡片组别
	/// </summary>
	public int GroupId { get; set;}

	/// <summary>
	/// @brief 展示队伍
	/// </summary>
	public int DisplayStat { get; set;}

	/// <summary>
	/// @brief 开始星级
	/// </summary>
	public int Star { get; set;}

	/// <summary>
	/// @brief 普通攻击
	/// </summary>
	public int NormalSkill { get; set;}

	/// <summary>
	/// @brief 奥义技1
	/// </summary>
	public int SmallSkill { get; set;}

	/// <summary>
	/// @brief 奥义技2
	/// </summary>
	public int BigSkill { get; set;}

	/// <summary>
	/// @brief 被动技能1
	/// </summary>
	public int PassSkill1 { get; set;}

	/// <summary>
	/// @brief 被动技能2
	/// </summary>
	public int PassSkill2 { get; set;}

	/// <summary>
	/// @brief 基础气血
	/// </summary>
	public int CardHp { get; set;}

	/// <summary>
	/// @brief 初始攻击
	/// </summary>
	public int Ap { get; set;}

	/// <summary>
	/// @brief 初始物抗
	/// </summary>
	public int Cmp { get; set;}

	/// <summary>
	/// @brief 初始术抗
	/// </summary>
	public int Cp { get; set;}

	/// <summary>
	/// @brief 物抗成长
	/// </summary>
	public int Dcp { get; set;}

	/// <summary>
	/// @brief 术抗成长
	/// </summary>
	public int Dmp { get; set;}

	/// <summary>
	/// @brief 攻击成长
	/// </summary>
	public int Dpp { get; set;}

	/// <summary>
	/// @brief 气血成长
	/// </summary>
	public int Dtp { get; set;}

	/// <summary>
	/// @brief 起始等级
	/// </summary>
	public int Level { get; set;}

	/// <summary>
	/// @brief 羁绊点上限
	/// </summary>
	public int Lp { get; set;}

	/// <summary>
	/// @brief 最大气血
	/// </summary>
	public int MaxHP { get; set;}

	/// <summary>
	/// @brief 初始怒气
	/// </summary>
	public int MP { get; set;}

	/// <summary>
	/// @brief 速度
	/// </summary>
	public int Sp { get; set;}

	/// <summary>
	/// @brief 暴击抗性（无用）
	/// </summary>
	public int Tp { get; set;}

	/// <summary>
	/// @brief 气血随机范围
	/// </summary>
	public float HealthGrowth { get; set;}

	/// <summary>
	/// @brief 攻击随机范围
	/// </summary>
	public float ApGrowth { get; set;}

	/// <summary>
	/// @brief 物抗随机范围
	/// </summary>
	public float DppGrowth { get; set;}

	/// <summary>
	/// @brief 术抗随机范围
	/// </summary>
	public float DmpGrowth { get; set;}

	/// <summary>
	/// @brief 暴击随机范围（无用）
	/// </summary>
	public float TpGrowth { get; set;}

	/// <summary>
	/// @brief 抵抗随机范围（无用）
	/// </summary>
	public float DtpGrowth { get; set;}

	/// <summary>
	/// @brief 小技能开放条件组
	/// </summary>
	public int[] SkillSeq { get; set;}

	/// <summary>
	/// @brief 战斗力系数
	/// </summary>
	public float SkillFpIndex { get; set;}

	/// <summary>
	/// @brief 特性加成组
	/// </summary>
	public int[] PropertyGraph { get; set;}

	/// <summary>
	/// @brief 描述
	/// </summary>
	public string Desc { get; set;}

	/// <summary>
	/// @brief 基础品质
	/// </summary>
	public int Quality { get; set;}

	/// <summary>
	/// @brief 气血结合因子
	/// </summary>
	public float Rhp { get; set;}

	/// <summary>
	/// @brief 术抗结合因子
	/// </summary>
	public float Rep { get; set;}

	/// <summary>
	/// @brief 气血成长因子
	/// </summary>
	public float RhpGrowth { get; set;}

	/// <summary>
	/// @brief 物抗成长因子
	/// </summary>
	public float RepGrowth { get; set;}

	/// <summary>
	/// @brief 是否Boss
	/// </summary>
	public bool IsBoss { get; set;}

	/// <summary>
	/// @brief 终结气血
	/// </summary>
	public int FinalHp { get; set;}

	/// <summary>
	/// @brief 终结攻击
	/// </summary>
	public int FinalAttack { get; set;}

	/// <summary>
	/// @brief 终结物抗
	/// </summary>
	public int FinalPhysicalDefense { get; set;}

	/// <summary>
	/// @brief 终结魔抗
	/// </summary>
	public int FinalMagicDefense { get; set;}

	/// <summary>
	/// @brief 终结速度
	/// </summary>
	public float FinalSpeed { get; set;}

	/// <summary>
	/// @brief 终结暴击
	/// </summary>
	public float FinalCrit { get; set;}

	/// <summary>
	/// @brief 终结暴击抵抗
	/// </summary>
	public float FinalCriteDefense { get; set;}

	/// <summary>
	/// @brief 终结暴击抗性（无用）
	/// </summary>
	public int FinalTp { get; set;}

	/// <summary>
	/// @brief 终结暴击抵抗（无用）
	/// </summary>
	public int FinalDtp { get; set;}

	/// <summary>
	/// @brief 终结初始怒气
	/// </summary>
	public int FinalInitEnergy { get; set;}

	/// <summary>
	/// @brief 终结气血回复
	/// </summary>
	public int FinalBloodRecover { get; set;}

	/// <summary>
	/// @brief 终结怒气回复
	/// </summary>
	public int FinalEnergyRecover { get; set;}

	/// <summary>
	/// @brief 角色天赋
	/// </summary>
	public int[] Talent { get; set;}

	/// <summary>
	/// @brief 战斗特点
	/// </summary>
	public string Feature { get; set;}

	/// <summary>
	/// @brief 大招介绍
	/// </summary>
	public string BigSkillDesc { get; set;}

	/// <summary>
	/// @brief 小招介绍
	/// </summary>
	public string SmallSkillDesc { get; set;}

	/// <summary>
	/// @brief 是否拥有转职
	/// </summary>
	public int Foster { get; set;}

	/// <summary>
	/// @brief 转职后角色前缀
	/// </summary>
	public string[] FosterSkillScript { get; set;}

	/// <summary>
	/// @brief 转职后模型组
	/// </summary>
	public string[] FosterModelName { get; set;}

	/// <summary>
	/// @brief 转职后2D立绘
	/// </summary>
	public string Foster2DFigure { get; set;}

}
