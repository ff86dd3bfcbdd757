/*
 * Groups parsed store offers into lists keyed by placement name and offers three views over them.
 * One returns the list for a single placement. One returns still-running promoted offers ordered
 * by promotion expiration. One finds the earliest future expiration among offers whose angled
 * banner shows an expiration. Enumeration flattens every placement list in dictionary order.
 * StoreOffersHolder uses the banner expiration to schedule cache invalidation, and the tutorial
 * mediator searches the packs placement for the tutorial row.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BravoNor.Store
{
    /// Parsed data returned from the StoreOffersService.
    public class StoreOffers : IEnumerable<StoreOffer>
    {
        public const string PACKS_PLACEMENT = "packs";
        public const string GEMS_PLACEMENT = "gems";
        public const string FEATURED_PLACEMENT = "featured";

        /// <summary>
        /// Public and mutable, with placement names such as the constants above as keys. Every
        /// query below iterates it live, so changes are seen at once.
        /// </summary>
        public IDictionary<string, IList<StoreOffer>> OffersByPlacement = new Dictionary<string, IList<StoreOffer>>();

        public StoreOffers() {}

        // Untyped generic IEnumerable, so you can foreach over all the offers in all the rows.
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Routes the non-generic enumerator through the generic iterator below, so both yield
            // the same sequence.
            return GetEnumerator();
        }

        public IList<StoreOffer> GetOffersByPlacement(string placement)
        {
            IList<StoreOffer> offersOfPlacement;
            // A missing key leaves offersOfPlacement null, so an empty array is returned instead;
            // callers never receive null. Adding to that array throws because arrays are
            // fixed-size.
            OffersByPlacement.TryGetValue(placement, out offersOfPlacement);
            return offersOfPlacement ?? new StoreOffer[] {};
        }

        public IList<StoreOffer> GetOffersInPromotionExpirationOrder()
        {
            DateTime now = DateTime.UtcNow;
            // The comparer orders by Expiration, then Id, then hash code. SortedList.Add throws on
            // a key equal to one already present, so the same Promotion instance appearing on two
            // offers throws.
            SortedList<Promotion, StoreOffer> promos = new SortedList<Promotion, StoreOffer>(new StoreOfferPromotionExpirationComparer());

            foreach (KeyValuePair<string, IList<StoreOffer>> item in OffersByPlacement)
            {
                foreach (StoreOffer offer in item.Value)
                {
                    if (offer.Promotion == null) continue;
                    // Promotions expiring at or before now are skipped, including one expiring
                    // exactly at now.
                    if (DateTime.Compare(offer.Promotion.Expiration, now) <= 0) continue;

                    promos.Add(offer.Promotion, offer);
                }
            }

            // Values are in key order, earliest expiration first, and form a live view of the
            // local SortedList.
            return promos.Values;
        }

        public DateTime? GetSoonestExpirationWithBanner()
        {
            DateTime now = DateTime.UtcNow;
            DateTime? nextExpiration = null;
            foreach (KeyValuePair<string, IList<StoreOffer>> item in OffersByPlacement)
            {
                IList<StoreOffer> offersOfPlacement = item.Value;
                foreach (StoreOffer offer in offersOfPlacement)
                {
                    // Only offers whose banner shows an expiration and whose Expiration is still
                    // in the future are considered.
                    if (!offer.AngledBannerIsExpiration || !offer.Expiration.HasValue || DateTime.Compare(offer.Expiration.Value, now) <= 0) continue;
                    // Keeps only strictly earlier times, so ties keep the first one found. For
                    // example, 10:05 followed by 10:02 ends at 10:02.
                    if (nextExpiration != null && offer.Expiration.Value.CompareTo(nextExpiration) >= 0) continue;
                    nextExpiration = offer.Expiration.Value;
                }
            }

            // null when no offer qualifies.
            return nextExpiration;
        }

        // Public IEnumerator<Item> for extension classes. Uses C# magic to compile a proper enumerator from it.
        public IEnumerator<StoreOffer> GetEnumerator()
        {
            foreach (KeyValuePair<string, IList<StoreOffer>> item in OffersByPlacement)
            {
                foreach (StoreOffer offer in item.Value)
                {
                    yield return offer;
                }
            }
        }

        private class StoreOfferPromotionExpirationComparer : IComparer<Promotion>
        {
            public int Compare(Promotion x, Promotion y)
            {
                // Equal expirations fall back to the Id under invariant-culture rules, then to
                // hash codes, so that distinct Promotion objects normally get distinct positions.
                int compareExpiration = DateTime.Compare(x.Expiration, y.Expiration);
                if (compareExpiration != 0)
                {
                    return compareExpiration;
                }
                int compareId = string.Compare(x.Id, y.Id, StringComparison.InvariantCulture);
                if (compareId != 0)
                {
                    return compareId;
                }
                return x.GetHashCode() - y.GetHashCode();
            }
        }
    }
}
