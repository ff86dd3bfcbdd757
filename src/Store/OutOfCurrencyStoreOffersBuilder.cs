using System;
using System.Collections.Generic;
using System.Text;
using BravoNor;
using BravoNor.Common;

namespace BravoNor.Store
{
	/// <summary>
	/// Cuts the gem placement down to the largest pack plus the cheapest packs that still cover the
	/// shortfall.
	/// </summary>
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
		/// Requires a "gems" key in storeOffers; the result always has a "gems" list, empty when
		/// there is no input.
		/// </summary>
		public StoreOffers GetTrimmedOffers(int gemsNeeded, StoreOffers storeOffers)
		{
			StoreOffers storeOffers2 = new StoreOffers();
			storeOffers2.OffersByPlacement.Add("gems", new List<StoreOffer>());
			SortedDictionary<int, StoreOffer> sortedDictionary = new SortedDictionary<int, StoreOffer>();
			IList<StoreOffer> list = storeOffers.OffersByPlacement["gems"];
			if (list.Count <= 0)
			{
				return storeOffers2;
			}
			StoreOffer storeOffer = list[0];
			using (IEnumerator<StoreOffer> enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					StoreOffer current = enumerator.Current;
					int number;
					// Offers with no digits in their description are skipped entirely.
					if (!TryGetIntFromString(current.Description, out number))
					{
						continue;
					}
					int number2;
					// Tracks the offer with the most gems. It starts at the first entry, even if
					// that entry is not parseable.
					if (storeOffer != null && TryGetIntFromString(storeOffer.Description, out number2) && number > number2)
					{
						storeOffer = current;
					}
					int num = number - gemsNeeded;
					if (num >= 0 && !sortedDictionary.ContainsKey(num))
					{
						// Keyed by surplus, so the smallest adequate pack comes first. Of two offers
						// with equal surplus, only the first is kept.
						sortedDictionary.Add(num, current);
					}
				}
			}
			storeOffers2.OffersByPlacement["gems"].Add(storeOffer);
			int integerProperty = GatsClient.GetIntegerProperty("OocOfferCount", 2);
			// Starts at 1 because the largest pack already fills one slot; with the default of 2,
			// one fitting pack is added. The largest pack may appear twice.
			int num2 = 1;
			foreach (KeyValuePair<int, StoreOffer> item in sortedDictionary)
			{
				if (num2 >= integerProperty)
				{
					break;
				}
				storeOffers2.OffersByPlacement["gems"].Add(item.Value);
				num2++;
			}
			return storeOffers2;
		}

		/// <summary>
		/// Joins every digit and '-' in order, e.g. "1,200 Gems" gives 1200; a stray '-' mid-text
		/// makes the parse fail.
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
