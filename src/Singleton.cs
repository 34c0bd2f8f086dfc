using System;

/// <summary>
/// One instance of T for the whole program, made on first read of me. me can also be set, as
/// Table&lt;T&gt; does when it has read its data into a new instance. (BattleHost keeps its own
/// per-thread Singleton in its namespace.)
/// </summary>
[Serializable]
public class Singleton<T> where T : class, new()
{
    private static T s_me;

    private static readonly object s_lock = new object();

    public static T me
    {
        get
        {
            if (s_me == null)
            {
                lock (s_lock)
                {
                    if (s_me == null)
                    {
                        s_me = new T();
                    }
                }
            }
            return s_me;
        }
        set
        {
            s_me = value;
        }
    }

    /// <summary>
    /// Makes the instance exist before its first use.
    /// </summary>
    public static T Construct()
    {
        return me;
    }
}
