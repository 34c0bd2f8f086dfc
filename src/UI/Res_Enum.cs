/*
 * Declares four enums in the UI namespace; UpType, UnlockType and TextEffectItem each keep a None
 * member.
 */
namespace UI
{
  public enum UpType
  {
    /// <summary>
    /// -1 makes UpStar 0.
    /// </summary>
    None = -1,
    UpStar,
    JinJie,
    Enchant,
    Master,
    JinjeXiao,
    god,
    ArtifactUpstar,
    ArtifactEnhance,
    GemBreak
  }

  public enum UpEquipType
  {
    Strength,
    UpStar,
    Refine
  }

  public enum UnlockType
  {
    None = 0,
    Level,
    Instance,
    LvAndIns
  }

  // 特效替换相关的类型定义
  public enum TextEffectItem
  {
    None = 0,
    GridType // 关卡类型
  };
}
