using System.Collections.Generic;

namespace SLG
{
    /// <summary>
    /// The program's event table: each event type keeps its Subscribers, which FireEvent calls in
    /// the order of their priority (then of subscribing); removeEvent drops all of a type's
    /// Subscribers, UnsubscribeEvent one of them. ObserverEvent registers its listeners here too.
    /// </summary>
    public class GlobalEventSet : Singleton<GlobalEventSet>
    {
        private class Entry
        {
            public Subscriber handler;
            public int priority;
        }

        private readonly Dictionary<int, List<Entry>> m_events = new Dictionary<int, List<Entry>>();

        public static void SubscribeEvent(eEventType type, Subscriber handler, int priority = -1)
        {
            me.addEvent((int)type, handler, priority);
        }

        public static void UnsubscribeEvent(eEventType type, Subscriber handler)
        {
            List<Entry> list;
            if (me.m_events.TryGetValue((int)type, out list))
            {
                list.RemoveAll(entry => entry.handler == handler);
            }
        }

        public static void FireEvent(eEventType type, EventArgs args = null)
        {
            me.fireEvent((int)type, args);
        }

        public void addEvent(int type, Subscriber handler, int priority)
        {
            if (handler == null)
            {
                return;
            }
            List<Entry> list;
            if (!m_events.TryGetValue(type, out list))
            {
                list = new List<Entry>();
                m_events[type] = list;
            }
            int index = list.Count;
            while (index > 0 && list[index - 1].priority > priority)
            {
                index--;
            }
            list.Insert(index, new Entry { handler = handler, priority = priority });
        }

        public void fireEvent(int type, EventArgs args)
        {
            List<Entry> list;
            if (!m_events.TryGetValue(type, out list))
            {
                return;
            }
            // A handler may subscribe or remove while the event runs; it runs on a copy.
            foreach (Entry entry in list.ToArray())
            {
                entry.handler(args);
            }
        }

        public void removeEvent(int type)
        {
            m_events.Remove(type);
        }

        public void removeEvent(eEventType type)
        {
            removeEvent((int)type);
        }
    }
}
