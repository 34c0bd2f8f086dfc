namespace Client.Data
{
    /// <summary>
    /// The quest screen's tabs (UiTask.m_questType).
    /// </summary>
    public enum TaskationsType
    {
        everyday = 0,
        main = 1,
    }
}
