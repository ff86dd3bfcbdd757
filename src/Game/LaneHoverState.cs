using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// Where a drag hovers over a lane.
    /// </summary>
    public class LaneHoverState
    {
        public readonly Signal EnterBackSpot = new Signal();
        public readonly Signal ExitBackSpot = new Signal();
        public readonly Signal ExitLane = new Signal();
    }
}
