/*
 * Returns the purchasing platform as a string, not as the PurchasePlatform enum.
 */
namespace BravoNor.Purchasing
{
    public interface PurchasingPlatformProvider
    {
        string GetPurchasingPlatform();
    }
}
