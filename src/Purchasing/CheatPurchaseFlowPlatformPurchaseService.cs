/*
 * Fakes a platform store call as a coroutine. It waits the delay set in the cheat context and
 * reads the result the context was configured with. An AskToBuy result is recorded as a deferred
 * receipt. The callback gets a receipt made of fixed cheat values on Success, and null for any
 * other result.
 */
using System;
using System.Collections;
using BravoNor.Engine.Utilities;
using UnityEngine;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Debug platform store: after the cheat context's delay it answers the result the context
    /// asks for. A deferred purchase leaves a deferred receipt in the context to approve or deny
    /// later.
    /// </summary>
    public class CheatPurchaseFlowPlatformPurchaseService : PlatformPurchaseService
    {
        [Inject]
        public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }
        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        public void RequestPurchase(string platformSku, Action<PlatformPurchaseServiceResults, PurchaseReceipt> onCompletion)
        {
            // Returns at once; onCompletion runs later on the routine runner, after the delay.
            RoutineRunner.StartCoroutine(FakeServiceCall(platformSku, onCompletion));
        }

        private IEnumerator FakeServiceCall(string platformSku, Action<PlatformPurchaseServiceResults, PurchaseReceipt> onCompletion)
        {
            yield return new WaitForSeconds(CheatPurchaseFlowContext.GetServiceDelayInSeconds());
            PlatformPurchaseServiceResults result = CheatPurchaseFlowContext.GetPlatformPurchaseServiceResults();
            // AskToBuy leaves a deferred receipt in the context, but the callback still gets null,
            // because only Success builds a receipt.
            if (result == PlatformPurchaseServiceResults.AskToBuy)
            {
                CheatPurchaseFlowContext.CreateDeferredPurchaseReceipt(platformSku);
            }
            // The transaction id gets a new GUID on each call, so repeated cheat purchases never
            // share an id.
            PurchaseReceipt receipt = result != PlatformPurchaseServiceResults.Success ? null : new PurchaseReceipt
            {
                PlatformSku = platformSku,
                TransactionId = "CHEAT-" + Guid.NewGuid(),
                DeviceId = "CHEAT",
                Platform = PurchasePlatform.Cheat,
                Receipt = "CHEAT",
                SynergyId = "CHEAT",
                AdditionalInfo = string.Empty
            };
            onCompletion(result, receipt);
        }
    }
}
