using BravoNor.CopernicusEvents;

namespace BravoNor.Core.Data
{
    /// <summary>
    /// Marks a step of the new-player funnel as done.
    /// </summary>
    public class TelemetryEventConfig : GameEventConfig
    {
        public CopernicusFunnelEventsVersionThree FunnelEvent;
    }
}
