/*
 * Relative folder and file-name constants used to build resource lookups. A few are built by
 * concatenation; for example, UIItemPrefabPath evaluates to "UIPrefab/Effect/Items/". Because
 * these are const, other assemblies that use them copy the values when they are compiled and keep
 * the old values until they are rebuilt.
 */
using UnityEngine;

/// <summary>
/// 资源路径定义
/// </summary>
public class ResourcePathDefine
{
	//角色模型资源
	public const string ActorModelPath = "Actor/";

	//解析资源
	public const string RefineRolePath = "ExpRoles/";

	//下层特效Buffer
	public const string BufferEffectPath = "Effects/s_buff/";
	//特效
	public const string EffectPath = "Effects/";
	//战斗系统底层
	public const string BattleSystemPath = "BattleSystem/";
	//UI根路径
	public const string UIPrefabPath = "UIPrefab/";
	//物品
	public const string UIItemPrefabPath = UIPrefabPath + "Effect/Items/";
	//场景动画
	public const string SceneAnimationPath = "Animations/";
	//UI特效
	public const string UIEffectPath = UIPrefabPath + "Effect/UI_Effect/";
	//特效
	public const string EffectPathUi = "Effects/Ui_Effects/";

	//Csv资源存放目录
	public const string CSVPath = "Csv/";
	//战报资源解析路径
	public const string FakeBattleDataFile = "FakeBattleData";
	//七日攻略中剧情相关信息
	public const string StoryRoleFile = "StoryRole";
	public const string OtherPath = "Other/";
	public const string ModelPath = "Model/";
	//UI大图
	public const string UIBigPicPath = "UiTexUseCode/";
	//活动大图
	public const string UIBigPicActivityPath = "UiTexUseCode/Activity/";
	//场景模型
	public const string SceneModelPath = "ScenePreb/";
}
