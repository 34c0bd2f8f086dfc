namespace SLG
{
    /// <summary>
    /// What an event carries to its Subscribers: m_obj (a card id in the grid events, or a flag)
    /// and m_type (the card's kind).
    /// </summary>
    public class EventArgs
    {
        public object m_obj;
        public int m_type;

        public EventArgs()
        {
        }

        public EventArgs(object obj)
        {
            m_obj = obj;
        }
    }
}
