using strange.extensions.signal.impl;

namespace BravoNor.NetworkRequest
{
    /// <summary>
    /// Takes the screen-blocking network request spinner away again.
    /// </summary>
    public class HideScreenBlockingNetworkRequestSpinnerSignal : Signal
    {
    }
}
