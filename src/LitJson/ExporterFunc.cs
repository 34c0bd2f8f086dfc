/*
 * Callbacks writing a value to a JsonWriter: internal untyped, public generic.
 */
namespace LitJson
{
    internal delegate void ExporterFunc (object obj, JsonWriter writer);
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
}
