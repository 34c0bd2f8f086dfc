namespace Client.Data
{
    /// <summary>
    /// A quest's state as UiQuestData sets it: 1 done with its reward waiting.
    /// </summary>
    public enum TaskStatus
    {
        Finish = 1,
    }
}
