using System;
using System.Collections.Generic;
using Assets.Scripts.GDK;

/// <summary>
/// String-keyed events. Each name holds one combined delegate, so a listener and its dispatcher
/// must agree on the payload types. Dispatching a name nobody listens to does nothing.
/// </summary>
public class gdk_EventManager
{
    private static gdk_EventManager _instance;
    public static gdk_EventManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new gdk_EventManager();
            }
            return _instance;
        }
    }

    private Dictionary<string, Delegate> messenger = new Dictionary<string, Delegate>();

    // Delegate.Combine throws when the handler type differs from the ones already added.
    private void add(string evt, Delegate handler)
    {
        Delegate d;
        messenger.TryGetValue(evt, out d);
        messenger[evt] = Delegate.Combine(d, handler);
    }
    // Delegate.Remove matches by target and method, so a new delegate of the same method removes it.
    private void remove(string evt, Delegate handler)
    {
        Delegate d;
        if (messenger.TryGetValue(evt, out d))
        {
            messenger[evt] = Delegate.Remove(d, handler);
        }
    }
    private Delegate get(string evt)
    {
        Delegate d;
        messenger.TryGetValue(evt, out d);
        return d;
    }

    public void AddEventListener(string evt, Callback handler)
    {
        add(evt, handler);
    }
    public void AddEventListener<T>(string evt, Callback<T> handler)
    {
        add(evt, handler);
    }
    public void AddEventListener<T, U>(string evt, Callback<T, U> handler)
    {
        add(evt, handler);
    }

    public void RemoveEventListener(string evt, Callback handler)
    {
        remove(evt, handler);
    }
    public void RemoveEventListener<T>(string evt, Callback<T> handler)
    {
        remove(evt, handler);
    }
    public void RemoveEventListener<T, U>(string evt, Callback<T, U> handler)
    {
        remove(evt, handler);
    }

    public void DispachEvent(string evt)
    {
        ((Callback)get(evt))?.Invoke();
    }
    public void DispachEvent<T>(string evt, T arg1)
    {
        ((Callback<T>)get(evt))?.Invoke(arg1);
    }
    public void DispachEvent<T, U>(string evt, T arg1, U arg2)
    {
        ((Callback<T, U>)get(evt))?.Invoke(arg1, arg2);
    }
}
