/*
 * Lets a set of callbacks that each take one argument subscribe, unsubscribe and be invoked
 * together. Subscribe and Unsubscribe keep the callback list, count and hasListener in step, and
 * Dispatch reads hasListener so that it skips all work when nothing is subscribed. The list is
 * created lazily and set back to null by Clear.
 */
using System;
using System.Collections.Generic;

public class EventDispatcher<ParamType>
{
    private int count;
    private bool hasListener;
    private List<Action<ParamType>> callbacks;

    public EventDispatcher()
    {
    }

    public event Action<ParamType> Actions
    {
        add { Subscribe(value); }
        remove { Unsubscribe(value); }
    }

    public void Subscribe(Action<ParamType> callback)
    {
        if (callbacks == null)
        {
            callbacks = new List<Action<ParamType>>();
        }
        callbacks.Add(callback);
        // Duplicates are allowed, so the same callback added twice runs twice per Dispatch.
        count ++;
        hasListener = true;
    }

    public void Unsubscribe(Action<ParamType> callback)
    {
        if (callbacks.Contains(callback))
        {
            // List.Remove drops only the first matching entry, so a callback subscribed twice
            // still runs once afterwards.
            callbacks.Remove(callback);
        }
        else
        {
            throw new ArgumentOutOfRangeException("Failed to unsubscribe callback");
        }
        count = callbacks.Count;
        hasListener = count > 0;
    }

    public void Clear()
    {
        if (callbacks != null)
        {
            callbacks.Clear();
            callbacks = null;
            count = 0;
            hasListener = false;
        }
    }

    public void Dispatch(ParamType param)
    {
        if (hasListener)
        {
            try
            {
                // Iterating a copy lets a callback subscribe or unsubscribe during dispatch
                // without breaking the loop; a throw in one callback is logged and the callbacks
                // after it are skipped.
                Action<ParamType>[] snapshot = callbacks.ToArray();
                for (int i = 0; i < snapshot.Length; i++)
                {
                    snapshot[i](param);
                }
            }
            catch (Exception e)
            {
                Logger.DumpError(e);
            }
        }
    }
}
