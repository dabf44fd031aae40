// Stand-in for NGUI's EventDelegate: a callback kept in a list (a button's onClick, a tween's
// onFinished) and the helpers that add to such a list and run it.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    /// <summary>Adds the callback unless the list already holds it; gives back its entry (null for no callback).</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null || callback == null) return null;
        foreach (EventDelegate d in list)
            if (d.callback == callback) return d;
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    /// <summary>Runs each entry in order; an entry removed by an earlier one is skipped.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
            if (list.Contains(d) && d.callback != null) d.callback();
    }
}
