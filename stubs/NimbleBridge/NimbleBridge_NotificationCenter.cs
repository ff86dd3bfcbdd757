// Stand-in for NimbleBridge_NotificationCenter, the Nimble SDK's event notifications: keeps the registered listeners; nothing here posts events.
using System;
using System.Collections.Generic;

public class NimbleBridge_NotificationCenter
{
    private static readonly Dictionary<string, List<Action<Dictionary<string, object>>>> Listeners = new Dictionary<string, List<Action<Dictionary<string, object>>>>();

    public static void RegisterListener(string eventName, Action<Dictionary<string, object>> listener)
    {
        if (!Listeners.TryGetValue(eventName, out List<Action<Dictionary<string, object>>> list))
        {
            list = new List<Action<Dictionary<string, object>>>();
            Listeners[eventName] = list;
        }
        list.Add(listener);
    }

    public static void UnregisterListener(string eventName, Action<Dictionary<string, object>> listener)
    {
        if (Listeners.TryGetValue(eventName, out List<Action<Dictionary<string, object>>> list))
        {
            list.Remove(listener);
        }
    }
}
