// Stand-in for NimbleBridge_Tracking, the Nimble SDK's telemetry component: keeps the custom events it is sent in memory while tracking is enabled.
using System.Collections.Generic;

public class NimbleBridge_Tracking
{
    public class LoggedEvent
    {
        public string EventId;
        public string EventName;
        public Dictionary<string, string> Parameters;
    }

    private static readonly NimbleBridge_Tracking Component = new NimbleBridge_Tracking();

    public readonly List<LoggedEvent> LoggedEvents = new List<LoggedEvent>();

    public bool Enabled { get; private set; } = true;

    public static NimbleBridge_Tracking GetComponent()
    {
        return Component;
    }

    public void LogCustomEvent(string eventId, string eventName, Dictionary<string, string> parameters)
    {
        if (Enabled)
        {
            LoggedEvents.Add(new LoggedEvent { EventId = eventId, EventName = eventName, Parameters = new Dictionary<string, string>(parameters) });
        }
    }

    public void SetEnable(bool enabled)
    {
        Enabled = enabled;
    }
}
