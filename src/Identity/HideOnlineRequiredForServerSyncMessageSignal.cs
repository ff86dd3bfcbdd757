using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
    /// <summary>
    /// Signal with no payload that takes the online-required message for server sync down.
    /// </summary>
    public class HideOnlineRequiredForServerSyncMessageSignal : Signal
    {
    }
}
