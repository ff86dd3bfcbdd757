/*
 * Carries only the sku id for a silver purchase commit.
 */
namespace BravoNor.Purchasing
{
    public struct CommitPurchaseWithSilverRequest
    {
        public string SkuId;
    }
}
