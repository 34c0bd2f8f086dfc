// Replacement for NGUI's EventDelegate (see NGUITools.cs): a callback kept in the lists that buttons,
// toggles, inputs and tweens run (onClick, onChange, onFinished ...).
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;
    public bool oneShot;

    public EventDelegate(Callback call) { mCallback = call; }

    public bool isValid { get { return mCallback != null; } }

    public bool Execute()
    {
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    /// <summary>Two delegates are equal when they call the same method on the same object.</summary>
    public override bool Equals(object obj)
    {
        EventDelegate other = obj as EventDelegate;
        if (other != null) return Equals(mCallback, other.mCallback);
        Callback call = obj as Callback;
        return call != null && Equals(mCallback, call);
    }

    public override int GetHashCode() { return mCallback == null ? 0 : mCallback.GetHashCode(); }

    /// <summary>Runs each delegate of the list; one-shot ones are taken out after they ran.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null) continue;
            del.Execute();
            if (del.oneShot) list.Remove(del);
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    /// <summary>Adds callback to the list unless it is there already.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (EventDelegate del in list)
            if (del != null && del.Equals(callback)) return del;
        EventDelegate ed = new EventDelegate(callback);
        ed.oneShot = oneShot;
        list.Add(ed);
        return ed;
    }
}
