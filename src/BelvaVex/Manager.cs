/*
 * Holds tickable items and ticks each of them once per Ticker call. Add and Remove change datas at
 * once, but items put straight into adds or removes are applied only at the start of Ticker.
 */
using System.Collections.Generic;


namespace BelvaVex
{
    public class Manager<T> where T:ITickerable
    {
        public List<T> datas = new List<T>();
        public List<T> adds = new List<T>();
        public List<T> removes = new List<T>();

        public Manager()
        {

        }

        public void Add(T t)
        {
            datas.Add(t);
        }

        public void Remove(T t)
        {
            datas.Remove(t);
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

            // Loops over a copy, so an item's Ticker may call Add or Remove without breaking the
            // enumeration.
            foreach (var t in datas.ToArray())
            {
                t.Ticker();
            }
        }
    }
}
