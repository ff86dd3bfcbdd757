/*
 * Signal carrying one UI behavior event to its listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class ReportUIBehaviorTelemetrySignal : Signal<CopernicusUIBehaviorEvent>
    {
    }
}
