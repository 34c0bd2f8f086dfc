using SLG;

/// <summary>
/// Listeners that take ObserverEventArgs, kept in GlobalEventSet's table: RemoveEvent drops every
/// listener of the type (however it was added), SendEvent calls them all.
/// </summary>
public static class ObserverEvent
{
    public delegate void EventHandler(ObserverEventArgs args);

    public static void AddEventListener(eEventType type, EventHandler handler)
    {
        if (handler == null)
        {
            return;
        }
        GlobalEventSet.SubscribeEvent(type, delegate(SLG.EventArgs args)
        {
            handler(args as ObserverEventArgs);
            return true;
        });
    }

    public static void RemoveEvent(eEventType type)
    {
        GlobalEventSet.me.removeEvent(type);
    }

    public static void SendEvent(eEventType type, ObserverEventArgs args)
    {
        GlobalEventSet.FireEvent(type, args);
    }
}

/// <summary>
/// What ObserverEvent hands its listeners: ActId, the id the sender gives.
/// </summary>
public class ObserverEventArgs : SLG.EventArgs
{
    public int ActId;

    public ObserverEventArgs()
    {
    }

    public ObserverEventArgs(int actId)
    {
        ActId = actId;
    }
}
