using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public enum MyEventType
{
    EVENT_ON_PANELSYMBOL_SHOW,
    EVENT_ON_PANELSYMBOL_HIDE,
    EVENT_ON_ANIM_DISABLE,
    EVENT_ON_DONE
}

/// <summary>
/// What an event carries to its listeners.
/// </summary>
public class Message
{
}

/// <summary>
/// Game-wide events: listeners register by event type and get every trigger of it.
/// </summary>
public static class EventManager
{
    static Dictionary<MyEventType, List<Action<Message>>> listeners = new Dictionary<MyEventType, List<Action<Message>>>();

    public static void AddListener(MyEventType type, Action<Message> listener)
    {
        if (!listeners.ContainsKey(type))
            listeners[type] = new List<Action<Message>>();
        listeners[type].Add(listener);
    }

    /// <summary>
    /// Listeners whose object was destroyed (left with its scene) are dropped first.
    /// </summary>
    public static void TriggerEvent(MyEventType type, Message message = null)
    {
        List<Action<Message>> list;
        if (!listeners.TryGetValue(type, out list))
            return;
        list.RemoveAll(l => l.Target is Object o && o == null);
        foreach (Action<Message> listener in list.ToArray())
            listener(message);
    }
}
