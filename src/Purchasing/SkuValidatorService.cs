/*
 * Validates a sku asynchronously; the callback receives Valid, Invalid or Error.
 */
using System;

namespace BravoNor.Purchasing
{
    public interface SkuValidationService
    {
        void ValidateSku(string sku, Action<SkuValidationServiceResults> onCompletion);
    }

    public enum SkuValidationServiceResults
    {
        Valid,
        Invalid,
        Error
    }
}
