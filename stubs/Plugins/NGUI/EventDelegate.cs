// Stand-in for NGUI's EventDelegate (the NGUI plug-in is a host these machines lack):
// a callback in a list that a control runs when it fires.
using System;
using System.Collections.Generic;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    /// When set, the delegate leaves its list after it has run once.
    public bool oneShot;

    [NonSerialized]
    private Callback mCallback;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        Set(call);
    }

    public void Set(Callback call)
    {
        mCallback = call;
    }

    public bool Execute()
    {
        if (mCallback == null)
        {
            return false;
        }
        mCallback();
        return true;
    }

    /// Runs the delegates the list holds when it fires, in order; one that a callback took out
    /// is skipped, one that a callback put in waits for the next time. One-shot delegates leave
    /// the list after they ran.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null || list.Count == 0)
        {
            return;
        }
        var snapshot = list.ToArray();
        for (int i = 0; i < snapshot.Length; ++i)
        {
            EventDelegate del = snapshot[i];
            if (del == null || !list.Contains(del))
            {
                continue;
            }
            if (del.oneShot)
            {
                list.Remove(del);
            }
            del.Execute();
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        var del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }
}
