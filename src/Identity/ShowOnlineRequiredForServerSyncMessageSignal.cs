using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
    /// <summary>
    /// Signal with no payload that asks for the online-required message for server sync.
    /// </summary>
    public class ShowOnlineRequiredForServerSyncMessageSignal : Signal
    {
    }
}
