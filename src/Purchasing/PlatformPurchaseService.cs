/*
 * Requests a platform purchase for a sku and passes a result enum and a receipt to one callback.
 */
using System;

namespace BravoNor.Purchasing
{
    public interface PlatformPurchaseService
    {
        void RequestPurchase(string platformSku, Action<PlatformPurchaseServiceResults, PurchaseReceipt> onCompletion);
    }
    
    public enum PlatformPurchaseServiceResults
    {
        AskToBuy,
        UserCancel,
        ErrorNotCharged,
        ErrorDoNotMessage,
        Error,
        Success
    }
}
