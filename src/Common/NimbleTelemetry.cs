/*
 * Abstraction over Nimble event tracking, letting callers log custom events or switch tracking on
 * and off.
 */
using System.Collections.Generic;

namespace BravoNor.Common
{
    public interface NimbleTelemetry
    {
        void LogCustomEvent(string eventId, string eventName, Dictionary<string, string> parameters);

        void SetEnabled(bool enabled);
    }
}
