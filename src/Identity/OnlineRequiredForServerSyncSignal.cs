using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
    /// <summary>
    /// Dispatched when a sync that must succeed failed; its requests are kept for the next sync.
    /// </summary>
    public class OnlineRequiredForServerSyncSignal : Signal
    {
    }
}
