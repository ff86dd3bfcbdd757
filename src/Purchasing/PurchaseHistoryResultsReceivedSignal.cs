/*
 * Signal carrying a PurchaseHistorySummary to its listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
    public class PurchaseHistoryResultsReceivedSignal : Signal<PurchaseHistorySummary>
    {
    }
}
