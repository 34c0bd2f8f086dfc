/// <summary>
/// 缓存panel界面标识
/// </summary>

public enum PanelFromType
{
    /// <summary>
    /// Marks which panel the current one was opened from. Null is 0.
    /// </summary>
    Null = 0,//空
    Card,//卡牌界面  
    Hero,//集合界面
    GodAnimal,//月兽界面
    Bag,
    HeroTuiJian,
}
