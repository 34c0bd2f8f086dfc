namespace Client.Data
{
    /// <summary>
    /// A member's rank in a guild as labour/changemem sets it (LabourMember.Profession): the
    /// same numbers as the actions 1 deputy, 2 leader, 3 out of the guild.
    /// </summary>
    public enum LabourState
    {
        Elder = 1,
        Marshal = 2,
        Resign = 3,
    }
}
