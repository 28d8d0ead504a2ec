// Stands in for NGUI's EventDelegate: a list entry holding one callback, as UIButton.onClick,
// UIToggle.onChange and UITweener.onFinished keep them.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    /// <summary>
    /// Appends the callback; adding the same one twice makes it run twice.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    /// <summary>
    /// Replaces everything in the list with the one callback.
    /// </summary>
    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        return Add(list, callback);
    }

    /// <summary>
    /// Removes every entry holding this callback; true if one was there.
    /// </summary>
    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        return list.RemoveAll(del => del.mCallback == callback) > 0;
    }

    /// <summary>
    /// Runs the entries that were in the list when the call began, in order, even if a callback
    /// changes the list meanwhile.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null && del.mCallback != null)
            {
                del.mCallback();
            }
        }
    }
}
