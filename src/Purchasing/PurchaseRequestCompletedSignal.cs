using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Carries the platform SKU a purchase was asked for and how it ended.
    /// </summary>
    public class PurchaseRequestCompletedSignal : Signal<string, PurchaseRequestResult>
    {
    }
}
