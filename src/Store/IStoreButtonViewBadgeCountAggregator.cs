/*
 * Stores one count per badge category and sums either all categories or only the ones passed in.
 */
namespace BravoNor.Store
{
    public interface IStoreButtonViewBadgeCountAggregator
    {
        void SetCountOfCategory(StoreButtonViewBadgeCountCategory badgeCountCategory, int count);
        int GetTotalCount();
        int GetTotalCount(params StoreButtonViewBadgeCountCategory[] categories);
    }
}
