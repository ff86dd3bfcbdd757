/*
 * Forwards each call to the Nimble tracking component, fetching the component anew on every call
 * rather than keeping it.
 */
using System.Collections.Generic;

namespace BravoNor.Common
{
    public class NimbleTelemetryWrapper : NimbleTelemetry
    {
        public void LogCustomEvent(string eventId, string eventName, Dictionary<string, string> parameters)
        {
            NimbleBridge_Tracking.GetComponent().LogCustomEvent(eventId, eventName, parameters);
        }

        public void SetEnabled(bool enabled)
        {
            NimbleBridge_Tracking.GetComponent().SetEnable(enabled);
        }
    }
}
