/*
 * Stands in for SKU validation with a configurable result: ValidateSku stores the callback and
 * starts a coroutine that waits the delay set on CheatPurchaseFlowContext, then reports the result
 * that context holds.
 */
using System;
using System.Collections;
using UnityEngine;
using BravoNor.Engine.Utilities;

namespace BravoNor.Purchasing
{
    public class CheatPurchaseFlowSkuValidationService : SkuValidationService
    {
        [Inject]
        public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }
        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        /// <summary>
        /// Holds only the latest callback, so if ValidateSku is called again before the wait ends,
        /// both coroutines report to the newer callback.
        /// </summary>
        private Action<SkuValidationServiceResults> OnCompletion;

        public void ValidateSku(string sku, Action<SkuValidationServiceResults> onCompletion)
        {
            OnCompletion = onCompletion;
            RoutineRunner.StartCoroutine(FakeServiceCall());
        }

        private IEnumerator FakeServiceCall()
        {
            yield return new WaitForSeconds(CheatPurchaseFlowContext.GetServiceDelayInSeconds());
            OnCompletion.Invoke(CheatPurchaseFlowContext.GetSkuValidationServiceResults());
        }
    }
}
