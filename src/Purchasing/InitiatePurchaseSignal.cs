using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Carries the platform SKU to buy.
    /// </summary>
    public class InitiatePurchaseSignal : Signal<string>
    {
    }
}
