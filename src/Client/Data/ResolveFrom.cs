/*
 * Two resolve sources: bag is 0 and the default, card is 1.
 */
namespace Client.Data
{
    public enum ResolveFrom
    {
        bag,
        card,
    }
}
