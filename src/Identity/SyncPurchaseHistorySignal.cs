using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
    /// <summary>
    /// Asks for a sync of the purchase history; the handling command reports through the request's OnCompletion.
    /// </summary>
    public class SyncPurchaseHistorySignal : Signal<SyncRequest>
    {
    }
}
