using System;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// The last funnel event reported and the milliseconds spent so far on the next one.
    /// </summary>
    [Serializable]
    public class FunnelPersistence
    {
        public int LastCompletedFunnelEvent;
        public int TimeSpentSoFarOnCurrentEvent;
    }
}
