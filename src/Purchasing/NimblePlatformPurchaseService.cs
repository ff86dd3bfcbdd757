/*
 * RequestPurchase has the factory's Nimble MTX instance buy the platform SKU and waits for the
 * transaction. A transaction with an error yields a mapped result and a null receipt. Otherwise
 * ToReceipt builds the receipt, stamped with the platform name from PurchasingPlatformProvider.
 * ToReceipt is public and static, so it depends only on its arguments and the Nimble SynergyId
 * component.
 */
using System;
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Buys through the Nimble billing component. Only a transaction without error carries a
    /// receipt; Nimble's errors are turned into the platform results.
    /// </summary>
    public class NimblePlatformPurchaseService : PlatformPurchaseService
    {
        [Inject]
        public HeroesNimbleMtxFactory HeroesNimbleMtxFactory { private get; set; }
        [Inject]
        public PurchasingPlatformProvider PurchasingPlatformProvider { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }

        public void RequestPurchase(string platformSku, Action<PlatformPurchaseServiceResults, PurchaseReceipt> onCompletion)
        {
            HeroesNimbleMtxFactory.GetInstance().PurchaseItem(platformSku, transaction =>
            {
                HeroesNimbleError error = transaction.GetError();
                if (!error.IsNull())
                {
                    // The error's domain, code and reason are logged only at debug level.
                    Logger.LogDebug(LogChannels.MTX, string.Format("[NimblePlatformPurchaseService] {0} not bought: {1} {2} {3}", platformSku, error.GetDomain(), error.GetCode(), error.GetReason()));
                    onCompletion(ToResult(error), null);
                    return;
                }
                // The platform arrives as a string and is turned back into the enum in ToReceipt.
                onCompletion(PlatformPurchaseServiceResults.Success, ToReceipt(transaction, PurchasingPlatformProvider.GetPurchasingPlatform()));
            });
        }

        /// <summary>
        /// The platform string must equal a PurchasePlatform name; for example, "iOS" becomes
        /// PurchasePlatform.iOS, and Enum.Parse throws for any other text. DeviceId is never set
        /// here, so it stays null. SynergyId is read when the receipt is built.
        /// </summary>
        public static PurchaseReceipt ToReceipt(HeroesNimbleMtxTransaction transaction, string platform)
        {
            return new PurchaseReceipt
            {
                PlatformSku = transaction.GetItemSku(),
                TransactionId = transaction.GetTransactionId(),
                Platform = (PurchasePlatform)Enum.Parse(typeof(PurchasePlatform), platform),
                Receipt = transaction.GetReceipt(),
                SynergyId = NimbleBridge_SynergyIdManager.GetComponent().GetSynergyId(),
                AdditionalInfo = transaction.GetAdditionalInfo()
            };
        }

        private static PlatformPurchaseServiceResults ToResult(HeroesNimbleError error)
        {
            // Only PurchaseNotCharged gets its own result, which later shows
            // PURCHASE_ERROR_NOT_CHARGED. Every other code becomes Error, which maps to
            // PlatformPurchaseError and the generic message.
            switch ((NimbleBridge_MTX.ErrorCode)error.GetCode())
            {
                case NimbleBridge_MTX.ErrorCode.PurchaseNotCharged:
                    return PlatformPurchaseServiceResults.ErrorNotCharged;
                default:
                    return PlatformPurchaseServiceResults.Error;
            }
        }
    }
}
