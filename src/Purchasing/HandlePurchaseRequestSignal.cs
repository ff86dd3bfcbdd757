using System;
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Carries the platform SKU to buy and what to do with the purchase's result.
    /// </summary>
    public class HandlePurchaseRequestSignal : Signal<string, Action<PurchaseRequestResult>>
    {
    }
}
