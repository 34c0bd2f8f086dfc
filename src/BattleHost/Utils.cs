/*
 * Builds a new instance of the object's runtime type with its parameterless constructor and copies
 * each public property value onto it.
 */
using BattleInterface;

namespace BattleHost
{
    static class Utils
    {
        static public object DeepCopy(object s)
        {
            var sType = s.GetType();
            object copyer = System.Activator.CreateInstance(s.GetType());
            foreach (var item in sType.GetProperties())
            {
                item.SetValue(copyer, item.GetValue(s, null), null);
            }
            return copyer;
        }
    }
}
