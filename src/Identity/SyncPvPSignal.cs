using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
    /// <summary>
    /// Asks for a sync of the PvP data; the handling command reports through the request's OnCompletion.
    /// </summary>
    public class SyncPvPSignal : Signal<SyncRequest>
    {
    }
}
