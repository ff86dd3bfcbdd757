/*
 * Tracks by badge key which store offers were seen, and counts new offers.
 */
namespace BravoNor.Store
{
    public interface INewStoreOffersTracker
    {
        bool HasSeenOffer(string badgeKey);
        void MarkAsHasSeenOffer(string badgeKey);
        int GetCountOfNewOffers(StoreOffers allOffers);
    }
}
