/*
 * Describes the local player's collection as attributes: the number of hero entries, a copy count
 * for each owned Rare and Epic card, copy totals per card color, and a flag for each owned hero.
 * BuildAttributes runs these adders in order on one dictionary. Each adder reads the inventory
 * again and looks up every card through CardDataProvider.
 */
using BravoNor.Inventory;
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;
using BravoNor.Engine.Components;

namespace BravoNor.Draper
{
	public class TeamInfoDraperAttributesProvider: DraperAttributesProviderInterface
	{
		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

		[Inject]
		public CardDataProvider CardDataProvider { private get; set; }

		public virtual Dictionary<string, string> GetAttributes()
		{
			return BuildAttributes();
		}

		private string GetTotalHeroesOwned()
		{
			PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
			// Counts every entry in the Heroes dictionary, including any whose value is 0, whereas
			// the per-hero flags below require a value above 0.
			int totalHeroesOwned = inventory.Heroes.Count;

			return totalHeroesOwned.ToString();
		}

		private Dictionary<string, string> BuildAttributes()
		{
			Dictionary<string, string> attributesDictionary = new Dictionary<string, string>();

			attributesDictionary.Add("TotHeroesOwned", GetTotalHeroesOwned());
			AddR3Attributes(attributesDictionary);
			AddR4Attributes(attributesDictionary);
			AddCardColorAttributes(attributesDictionary);
			AddListOfHeroesOwnedAttributes(attributesDictionary);

			return attributesDictionary;
		}

		private void AddR3Attributes(Dictionary<string, string> attributesDictionary)
		{
			AddRarityAttributes(attributesDictionary, RarityValue.Rare);
		}

		private void AddR4Attributes(Dictionary<string, string> attributesDictionary)
		{
			AddRarityAttributes(attributesDictionary, RarityValue.Epic);
		}

		private void AddRarityAttributes(Dictionary<string, string> attributesDictionary, RarityValue rarityValue)
		{
			PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
			// CardData holds rarity as an integer, so the enum is cast to compare. Each card has
			// one rarity, so the Rare and Epic passes never add the same {cardId}_count key.
			int rarityIndex = (int) rarityValue;

			foreach (KeyValuePair<int, int> cardCount in inventory.Cards)
			{
				int cardId = cardCount.Key;
				CardData cardData = CardDataProvider.GetCardData(cardId);

				if (cardData.Rarity == rarityIndex)
				{
					string cardCountKey = string.Format("{0}_count", cardId);
					// The value is the number of copies held, so card 12 held 3 times gives
					// "12_count" = "3".
					string cardCountValue = cardCount.Value.ToString();
					attributesDictionary.Add(cardCountKey, cardCountValue);
				}
			}
		}

		private void AddCardColorAttributes(Dictionary<string, string> attributesDictionary)
		{
			PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
			IDictionary<CardColor, int> colorAndCount = new Dictionary<CardColor, int>();

			foreach (KeyValuePair<int, int> cardIdAndCount in inventory.Cards)
			{
				int cardId = cardIdAndCount.Key;
				CardData cardData = CardDataProvider.GetCardData(cardId);

				CardColor color = cardData.Color;

				// Colorless cards are not counted under any color.
				if (color == CardColor.Colorless)
				{
					continue;
				}

				if (!colorAndCount.ContainsKey(color))
				{
					colorAndCount.Add(color, 0);
				}
				// Adds copies, not distinct cards: two cards of one color held 2 and 3 times give
				// 5 for that color.
				colorAndCount[color] = colorAndCount[color] + cardIdAndCount.Value;
			}

			foreach(KeyValuePair<CardColor, int> color in colorAndCount)
			{
				// The key ends in the enum's name, and colors with no owned cards get no key.
				attributesDictionary.Add("CountOfClass" + color.Key, color.Value.ToString());
			}
		}

		private void AddListOfHeroesOwnedAttributes(Dictionary<string, string> attributesDictionary)
		{
			PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
			Dictionary<string, int> heroesOwnedDictionary = inventory.Heroes;

			foreach(string heroId in heroesOwnedDictionary.Keys)
			{
				// Empty ids and heroes with a count of 0 are skipped.
				if (!string.IsNullOrEmpty(heroId) && heroesOwnedDictionary[heroId] > 0)
				{
					attributesDictionary.Add(string.Format("Hero{0}owned", heroId), true.ToString());
				}
			}
		}
	}
}
