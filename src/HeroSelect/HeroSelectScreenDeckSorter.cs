/*
 * Comparer that orders card ids for the hero select screen using card data, the set of seen cards
 * and the selected hero.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;

namespace BravoNor.HeroSelect
{
	public class HeroSelectScreenDeckSorter : IComparer<int>
	{
		public LocalData LocalData;
		public CardDataProvider CardDataProvider;
		public HeroConfig SelectedHeroConfig;

		public int Compare(int cardA, int cardB)
		{
			CardData cardDataA = CardDataProvider.GetCardData(cardA);
			CardData cardDataB = CardDataProvider.GetCardData(cardB);

			// Returns -1 when B is the power card, so non-power cards sort ahead of power cards.
			if (cardDataA.IsPower != cardDataB.IsPower)
			{
				return cardDataB.IsPower ? -1 : 1;
			}

			// then Not Seen Second
			bool isNotSeenA = !LocalData.SeenCards.Contains(cardA);
			bool isNotSeenB = !LocalData.SeenCards.Contains(cardB);
			if (isNotSeenA != isNotSeenB)
			{
				return isNotSeenA ? -1 : 1;
			}

			// then Superpower
			if (SelectedHeroConfig != null)
			{
				// This tier is reached only when a hero is selected: that hero's superpower cards
				// go first, and without a hero sun cost decides next.
				bool isSuperpowerA = SelectedHeroConfig.SuperpowerCardIds.Contains(cardA);
				bool isSuperpowerB = SelectedHeroConfig.SuperpowerCardIds.Contains(cardB);
				if (isSuperpowerA != isSuperpowerB)
				{
					return isSuperpowerA ? -1 : 1;
				}
			}

			// then Attribute: sun cost
			int attributeA = cardDataA.DisplaySunCost;
			int attributeB = cardDataB.DisplaySunCost;
			
			if (attributeA != attributeB)
			{
				// Sorts by ascending sun cost, then by ascending id, so no two distinct cards
				// compare equal; for example, two seen non-power cards costing 2 and 5 put the
				// cost-2 card first.
				return attributeA.CompareTo(attributeB);
			}

			// last CardId
			return cardA.CompareTo(cardB);
		}
	}
}
