/// <summary> 活动类型 </summary>
public enum ActiveType
{
    /// <summary> 任务 </summary>
    QuestActive = 1,
    /// <summary> 福星 </summary>
    LebourActive = 2,
}
