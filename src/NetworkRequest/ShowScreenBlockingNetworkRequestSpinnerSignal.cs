using strange.extensions.signal.impl;

namespace BravoNor.NetworkRequest
{
    /// <summary>
    /// Asks for the spinner that blocks the screen while a request that must succeed runs.
    /// </summary>
    public class ShowScreenBlockingNetworkRequestSpinnerSignal : Signal
    {
    }
}
