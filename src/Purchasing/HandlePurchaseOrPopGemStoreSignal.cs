using System;
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Carries the platform SKU to buy and the action to run once the purchase is over.
    /// </summary>
    public class HandlePurchaseOrPopGemStoreSignal : Signal<string, Action>
    {
    }
}
