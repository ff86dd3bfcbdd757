/*
 * Reports every SKU as valid at once, inside the ValidateSku call; the sku argument is never read.
 */
using System;

namespace BravoNor.Purchasing
{
    public class LocalAlwaysSucceedsSkuValidationService : SkuValidationService
    {
        public void ValidateSku(string sku, Action<SkuValidationServiceResults> onCompletion)
        {
            onCompletion.Invoke(SkuValidationServiceResults.Valid);
        }
    }
}
