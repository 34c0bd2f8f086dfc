/*
 * Contract for objects advanced by calling the parameterless Ticker.
 */
namespace BelvaVex
{
    public interface ITickerable
    {
        void Ticker();
    }
}
