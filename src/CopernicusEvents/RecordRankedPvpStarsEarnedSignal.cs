using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// Signal indicating that Ranked Pvp Star rewards have been earned.  Star data will have been recorded
    /// into the copernicus event
    /// </summary>
    public class RecordRankedPvpStarsEarnedSignal : Signal
    {

    }
}
