/*
 * Keeps one lazily created instance of T per thread in a named thread data slot. The battle code
 * reaches Battle, RandomHelper and ResultQueue through it, so code on different threads sees
 * different instances.
 */
using System;
using System.Threading;

namespace BattleHost
{
    class Singleton<T> where T : class, new()
    {
        private static readonly object padlock = new object();

        /// <summary>
        /// The first access on a thread creates T with its parameterless constructor and stores it;
        /// later calls on that thread return the stored one.
        /// </summary>
        public static T me
        {
            get
            {
                lock (padlock)
                {

                    String name = typeof(T).AssemblyQualifiedName;
                    // The slot is keyed by the type's assembly-qualified name, so each distinct
                    // generic argument gets its own slot.
                    object dataVal = Thread.GetData(Thread.GetNamedDataSlot(name));
                    if (dataVal != null)
                    {
                        return (dataVal as T);
                    }
                    T inst = new T();

                    Thread.SetData(Thread.GetNamedDataSlot(name), inst);

                    return inst;
                }
            }
        }

        /// <summary>
        /// Same lookup-or-create as me, returning this thread's instance.
        /// </summary>
        public static T Construct()
        {
            lock (padlock)
            {
                String name = typeof(T).AssemblyQualifiedName;
                object dataVal = Thread.GetData(Thread.GetNamedDataSlot(name));
                if (dataVal != null)
                {
                    return (dataVal as T);
                }
                T inst = new T();

                Thread.SetData(Thread.GetNamedDataSlot(name), inst);

                return inst;
            }

        }

    }
}
