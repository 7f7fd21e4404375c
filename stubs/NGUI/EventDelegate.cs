// Stand-in for NGUI 3.x EventDelegate: a callback kept in a list (such as UITweener.onFinished).
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    // Adds the callback to the list unless it is already there.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null || callback == null) return null;
        foreach (EventDelegate d in list)
        {
            if (d.mCallback == callback) return d;
        }
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    // Runs every callback of the list; the list may change while it runs.
    internal static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
        {
            if (d != null && d.mCallback != null) d.mCallback();
        }
    }
}
