/*
 * Checks the ordering and banner-expiry queries of StoreOffers on offers built in memory. Every
 * time is an offset from one Now, read once when the class loads. Offer builds a single-SKU offer
 * with an optional promotion or expiry, and Offers fills the packs and gems placements and leaves
 * featured empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BravoNor.Store;
using Xunit;

namespace Game.Tests.Store
{
    public class StoreOffersTests
    {
        /// <summary>
        /// Read once so every expiry is an exact offset from the same instant, which lets the
        /// soonest-expiry check compare DateTime values with equality.
        /// </summary>
        private static readonly DateTime Now = DateTime.UtcNow;

        /// <summary>
        /// banner sets AngledBannerIsExpiration and defaults to true, so only offers that opt out
        /// are kept off the banner.
        /// </summary>
        private static StoreOffer Offer(string name, Promotion promotion = null, double? expiresInHours = null, bool banner = true)
        {
            return new SingleSkuStoreOfferData
            {
                Name = name,
                Promotion = promotion,
                AngledBannerIsExpiration = banner,
                Expiration = expiresInHours.HasValue ? Now.AddHours(expiresInHours.Value) : (DateTime?)null
            };
        }

        private static StoreOffers Offers(StoreOffer[] packs, StoreOffer[] gems)
        {
            var offers = new StoreOffers();
            offers.OffersByPlacement[StoreOffers.PACKS_PLACEMENT] = new List<StoreOffer>(packs);
            offers.OffersByPlacement[StoreOffers.GEMS_PLACEMENT] = new List<StoreOffer>(gems);
            return offers;
        }

        [Fact]
        public void LivePromotionsComeSoonestFirstAcrossPlacementsWithIdBreakingTies()
        {
            DateTime tie = Now.AddHours(3);
            // Of the six offers, the one with no promotion and the one whose promotion ended an
            // hour ago are left out. tieA and tieB share an expiry in different placements and
            // come out by promotion id, a before b.
            StoreOffers offers = Offers(
                new[] { Offer("late", new Promotion { Id = "p", Expiration = Now.AddHours(9) }), Offer("none"),
                    Offer("tieB", new Promotion { Id = "b", Expiration = tie }) },
                new[] { Offer("expired", new Promotion { Id = "p", Expiration = Now.AddHours(-1) }),
                    Offer("tieA", new Promotion { Id = "a", Expiration = tie }),
                    Offer("soon", new Promotion { Id = "p", Expiration = Now.AddHours(1) }) });

            IList<StoreOffer> ordered = offers.GetOffersInPromotionExpirationOrder();

            Assert.Equal(new[] { "soon", "tieA", "tieB", "late" }, ordered.Select(o => o.Name));
            // Featured was never filled, yet asking for it answers an empty list.
            Assert.Empty(offers.GetOffersByPlacement(StoreOffers.FEATURED_PLACEMENT));
        }

        [Fact]
        public void SoonestBannerExpirationCountsOnlyFutureExpirationsShownOnTheBanner()
        {
            // noBanner expires soonest but is kept off the banner, past is already over and noDate
            // has no expiry, so 2 hours wins over 3.
            StoreOffers offers = Offers(
                new[] { Offer("noBanner", expiresInHours: 1, banner: false), Offer("later", expiresInHours: 3), Offer("noDate") },
                new[] { Offer("past", expiresInHours: -1), Offer("soonest", expiresInHours: 2) });

            Assert.Equal(Now.AddHours(2), offers.GetSoonestExpirationWithBanner());
            // With only a past expiry there is no banner time at all, so the answer is null.
            Assert.Null(Offers(new[] { Offer("past", expiresInHours: -1) }, new StoreOffer[0]).GetSoonestExpirationWithBanner());
        }
    }
}
