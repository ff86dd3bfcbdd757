/*
 * Signal without payload; RealPurchaseFlowRequestHandlerService dispatches it after each
 * successful fulfilment.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
    public class PurchaseMadeSignal : Signal
    {
    }
}
