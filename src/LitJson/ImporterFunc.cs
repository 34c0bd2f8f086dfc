/*
 * Conversion callbacks: internal maps object to object, public maps TJson to TValue.
 */
namespace LitJson
{
    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}
