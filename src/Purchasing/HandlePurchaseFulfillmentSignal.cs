/*
 * Carries a receipt and a callback that receives a PurchaseRequestResult.
 */
using System;
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
    public class HandlePurchaseFulfillmentSignal : Signal<PurchaseReceipt, Action<PurchaseRequestResult>>
    {
    }
}
