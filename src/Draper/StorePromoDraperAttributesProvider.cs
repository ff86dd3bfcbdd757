/*
 * Turns each promoted store offer into two attributes: StorePromo{id} set to "True" and
 * StorePromo{id}ExpiresIn holding the whole minutes left. Offers are walked in promotion
 * expiration order, and with no store offers loaded the result is an empty dictionary.
 */
using System;
using System.Collections.Generic;
using BravoNor.Store;
using BravoNor.Utilities;

namespace BravoNor.Draper
{
	public class StorePromoDraperAttributesProvider: DraperAttributesProviderInterface
	{
		private const string STORE_PROMO_ID_FORMAT = "StorePromo{0}";
		private const string STORE_PROMO_EXPIRATION_FORMAT = "StorePromo{0}ExpiresIn";

		[Inject]
		public StoreOffersHolder StoreOffersHolder { private get; set; }

		[Inject]
		public DateTimeFactory DateTimeFactory { private get; set; }

		public virtual Dictionary<string, string> GetAttributes()
		{
			Dictionary<string, string> storePromoAttributes = new Dictionary<string, string>();

			StoreOffers storeOffers = StoreOffersHolder.GetStoreOffers();

			if (storeOffers == null)
			{
				return storePromoAttributes;
			}

			IList<StoreOffer> storeOffersWithExpiringPromotions = storeOffers.GetOffersInPromotionExpirationOrder();

			foreach (StoreOffer offerWithPromo in storeOffersWithExpiringPromotions)
			{
				AddAttributes(offerWithPromo, storePromoAttributes);
			}

			return storePromoAttributes;
		}

		private void AddAttributes(StoreOffer offerWithPromo, IDictionary<string, string> attributes)
		{
			// Indexer assignment overwrites, so if two offers share a promotion id, the one later
			// in expiration order wins.
			attributes[string.Format(STORE_PROMO_ID_FORMAT, offerWithPromo.Promotion.Id)] = "True";
			attributes[string.Format(STORE_PROMO_EXPIRATION_FORMAT, offerWithPromo.Promotion.Id)] = WholeMinutesRemaining(
				offerWithPromo.Promotion.Expiration
			);
		}

		private string WholeMinutesRemaining(DateTime dateTime)
		{
			// The cast truncates toward zero: 90.7 minutes gives 90, a promotion that expired 30
			// seconds ago gives 0, and one that expired 2.5 minutes ago gives -2.
			return ((int)dateTime.Subtract(DateTimeFactory.UtcNow()).TotalMinutes).ToString();
		}
	}
}
