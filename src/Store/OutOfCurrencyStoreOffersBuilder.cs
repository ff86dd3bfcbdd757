/*
 * Picks which gem packs to show when the player cannot afford a purchase: the pack with the most
 * gems first, then the packs that cover the shortfall, least leftover first, up to a total set by
 * the GATS property OocOfferCount (default 2).
 */
using System;
using System.Collections.Generic;
using System.Text;
using BravoNor;
using BravoNor.Common;

namespace BravoNor.Store
{
	public class OutOfCurrencyStoreOffersBuilder
	{
		public const string GATS_OFFER_COUNT_PROPERTY = "OocOfferCount";

		public const int GATS_OFFER_COUNT_DEFAULT = 2;

		[Inject]
		public GatsClientInterface GatsClient
		{
			private get;
			set;
		}

		/// <summary>
		/// Example: gemsNeeded 150 and descriptions "100 Gems", "500 Gems", "1,200 Gems" give
		/// surpluses -50 (dropped), 350 and 1050, and 1,200 as largest; with a count of 2 the
		/// result is the 1,200 pack then the 500 pack. The input must have a gems placement or the
		/// lookup throws KeyNotFoundException.
		/// </summary>
		public StoreOffers GetTrimmedOffers(int gemsNeeded, StoreOffers storeOffers)
		{
			StoreOffers trimmedOffers = new StoreOffers();
			trimmedOffers.OffersByPlacement.Add("gems", new List<StoreOffer>());
			SortedDictionary<int, StoreOffer> offersBySurplus = new SortedDictionary<int, StoreOffer>();
			IList<StoreOffer> gemOffers = storeOffers.OffersByPlacement["gems"];
			if (gemOffers.Count <= 0)
			{
				return trimmedOffers;
			}
			StoreOffer largestOffer = gemOffers[0];
			using (IEnumerator<StoreOffer> enumerator = gemOffers.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					StoreOffer current = enumerator.Current;
					int gems;
					if (!TryGetIntFromString(current.Description, out gems))
					{
						continue;
					}
					int largestGems;
					if (largestOffer != null && TryGetIntFromString(largestOffer.Description, out largestGems) && gems > largestGems)
					{
						largestOffer = current;
					}
					int surplus = gems - gemsNeeded;
					if (surplus >= 0 && !offersBySurplus.ContainsKey(surplus))
					{
						// Keyed by surplus, so the smallest adequate pack comes first. Of two offers
						// with equal surplus, only the first is kept.
						offersBySurplus.Add(surplus, current);
					}
				}
			}
			trimmedOffers.OffersByPlacement["gems"].Add(largestOffer);
			int offerCount = GatsClient.GetIntegerProperty(GATS_OFFER_COUNT_PROPERTY, GATS_OFFER_COUNT_DEFAULT);
			// Starts at 1 because the largest offer already counts toward the total.
			int shownCount = 1;
			foreach (KeyValuePair<int, StoreOffer> item in offersBySurplus)
			{
				if (shownCount >= offerCount)
				{
					break;
				}
				trimmedOffers.OffersByPlacement["gems"].Add(item.Value);
				shownCount++;
			}
			return trimmedOffers;
		}

		/// <summary>
		/// Keeps digits and minus signs and parses the result, so "1,200 Gems" gives 1200; text
		/// with no digits fails and that offer is skipped.
		/// </summary>
		private bool TryGetIntFromString(string str, out int number)
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (char c in str)
			{
				if ((c >= '0' && c <= '9') || c == '-')
				{
					stringBuilder.Append(c);
				}
			}
			return int.TryParse(stringBuilder.ToString(), out number);
		}
	}
}
