/*
 * A singleton manager where Add and Remove only queue items. Ticker applies queued adds first,
 * then queued removes, then ticks every item in datas. Reset swaps in three new lists and drops
 * anything still queued.
 */
using UnityEngine;
using System.Collections.Generic;


namespace BelvaVex
{
    public class SingletonManager<T> : Singleton<SingletonManager<T>> where T:ITickerable
    {
        public List<T> datas = new List<T>();
        public List<T> adds = new List<T>();
        public List<T> removes = new List<T>();

        public SingletonManager()
        {

        }

        public void Reset()
        {

            datas = new List<T>();
            adds = new List<T>();
            removes = new List<T>();
        }

        public void Add(T t)
        {
            Debuger.Log("SingletonManager.Add:");
            adds.Add(t);
        }

        public void Remove(T t)
        {
            removes.Add(t);
        }

        public void Ticker()
        {
            foreach (var t in adds)
            {
                datas.Add(t);
            }
            adds.Clear();

            foreach (var t in removes)
            {
                datas.Remove(t);
            }
            removes.Clear();

            // Add and Remove called from an item's Ticker only write to the queues, so this loop
            // over datas is not disturbed; those changes take effect on the next Ticker.
            foreach (var t in datas)
            {
                t.Ticker();
            }
        }
    }
}
