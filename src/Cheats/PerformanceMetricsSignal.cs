/*
 * Signals to show the metrics overlay for a run type, and to hide it.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Cheats
{
    public class ShowPerformanceMetricsSignal : Signal<PerformanceRunType>
    {


    }
    public class HidePerformanceMetricsSignal : Signal
    {


    }
}
