namespace BattleClient
{
    /// <summary>
    /// Has the same name and shape as BelvaVex.ITickerable, but the types are separate and not
    /// interchangeable.
    /// </summary>
    public interface ITickerable
    {
        void Ticker();
    }
}
