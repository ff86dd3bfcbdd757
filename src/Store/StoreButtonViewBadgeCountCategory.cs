/*
 * Categories whose counts the badge aggregator stores and sums for the store button.
 */
namespace BravoNor.Store
{
    public enum StoreButtonViewBadgeCountCategory
    {
        UnfulfilledPurchases,
        UnopenedPacks,
        NewOffers,
        AvailableSilverPacks,
    }
}
