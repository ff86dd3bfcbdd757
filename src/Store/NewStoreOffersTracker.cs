/*
 * Tracks which store offer badge keys the user has seen, keeping them in persisted local data, and
 * counts the distinct unseen badges among a set of offers.
 */
using System.Collections.Generic;
using BravoNor.LocalDataStore;
using BravoNor.Engine.Data;
using BravoNor.Store;

namespace BravoNor.Store
{
    public class NewStoreOffersTracker : INewStoreOffersTracker
    {
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public bool HasSeenOffer(string badgeKey)
        {
            LocalData localData = LocalDataProvider.GetLocalData();
            return localData.SeenStoreOfferBadgeKeys.Contains(badgeKey);
        }

        public void MarkAsHasSeenOffer(string badgeKey)
        {
            LocalData localData = LocalDataProvider.GetLocalData();

            // Persists only when the key is new, so marking an already seen offer causes no write.
            if (!localData.SeenStoreOfferBadgeKeys.Contains(badgeKey))
            {
                localData.SeenStoreOfferBadgeKeys.Add(badgeKey);
                LocalDataProvider.PersistLocalData();
            }
        }

        public int GetCountOfNewOffers(BravoNor.Store.StoreOffers allOffers)
        {
            // Counts distinct badge keys rather than offers, so several offers sharing a badge
            // count once.
            var offersWithUniqueBadge = new HashSet<string>();
            foreach (StoreOffer offer in allOffers)
            {
                // Offers whose badge key is blank are skipped. For keys "a", "a", "b", " " and
                // null, with "b" already seen, the count is 1.
                if (OfferBadgeKeyIsEmpty(offer)) continue;
                if (HasSeenOffer(offer.BadgeKey)) continue;
                if (offersWithUniqueBadge.Contains(offer.BadgeKey)) continue;

                offersWithUniqueBadge.Add(offer.BadgeKey);
            }

            return offersWithUniqueBadge.Count;
        }

        private bool OfferBadgeKeyIsEmpty(StoreOffer storeOffer)
        {
            // Trimming makes whitespace-only keys count as empty; null is handled before Trim is
            // called.
            string badgeKey = storeOffer.BadgeKey == null ? null : storeOffer.BadgeKey.Trim();
            return string.IsNullOrEmpty(badgeKey);
        }
    }
}
