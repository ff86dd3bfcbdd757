/*
 * Signal carrying a single int value to its listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class RecordTurnCountForMetricsSignal : Signal<int>
    {
    }
}
