/*
 * Decides whether a card matches the collection search text. The text is split on spaces and
 * commas, and the card matches only if every piece matches. A piece that is a plain whole number
 * is compared with health, attack and sun cost. Any other piece is searched, ignoring case, within
 * the card's translated name, long description, type, subtypes, color and set-and-rarity text.
 */
using System;
using System.Globalization;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Game;
using BravoNor.Utilities;

using LocalizationMapper = BravoNor.Utilities.LocalizationMapper;

namespace BravoNor.CollectionScreen
{
	public class CardTextSearch
	{
		private static readonly char[] Separators = new []{ ' ', ','};

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		[Inject]
		public InlineTextTagConverter InlineTextTagConverter { private get; set; }

		public bool Matches(CardData cardData, string searchText)
		{
			// Empty or separator-only text produces only empty pieces, so every card matches.
			string[] splitSearchTerm = SplitSearchTerm(searchText);
			foreach (string term in splitSearchTerm)
			{
				if (!TermMatches(cardData, term))
				{
					return false;
				}
			}

			return true;
		}

		private string[] SplitSearchTerm(string searchTerm)
		{
			return searchTerm.Split(Separators);
		}

		private bool TermMatches(CardData cardData, string searchTerm)
		{
			// Repeated separators produce empty pieces. For example, "peashooter, 2" splits into
			// "peashooter", "" and "2", and the empty piece matches any card.
			if (string.IsNullOrEmpty(searchTerm))
			{
				return true;
			}

			int asInteger;
			// NumberStyles.None accepts digits only, so "-1" or "+2" falls through to text
			// matching, as does a digit string too large for int. A piece such as "3" never tries
			// the text fields.
			if (int.TryParse(searchTerm, NumberStyles.None, CultureInfo.InvariantCulture, out asInteger))
			{
				return cardData.DisplayHealth == asInteger || cardData.DisplayAttack == asInteger || cardData.DisplaySunCost == asInteger;
			}

			if (TermMatchesName(cardData, searchTerm))
			{
				return true;
			}

			if (TermMatchesDescription(cardData, searchTerm))
			{
				return true;
			}

			if (TermMatchesType(cardData, searchTerm))
			{
				return true;
			}

			if (TermMatchesSubType(cardData, searchTerm))
			{
				return true;
			}

			if (TermMatchesColor(cardData, searchTerm))
			{
				return true;
			}

			if (TermMatchesSetRarity(cardData, searchTerm))
			{
				return true;
			}

			return false;
		}

		private bool TermMatchesName(CardData cardData, string searchTerm)
		{
			string locKey = CardTextConstants.GetName(cardData.PrefabName);
			string term = LocalizationMapper.TranslateString(locKey);
			return term.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		private bool TermMatchesDescription(CardData cardData, string searchTerm)
		{
			string locKey = CardTextConstants.GetLongDescription(cardData.PrefabName);
			string description = LocalizationMapper.TranslateString(locKey);
			// The search runs on the converted description, not on the raw translated string.
			string formattedDescription = InlineTextTagConverter.Convert(description);
			return formattedDescription.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		private bool TermMatchesType(CardData cardData, string searchTerm)
		{
			string locKey = CardTextConstants.GetTypeLocKey(cardData);
			string term = LocalizationMapper.TranslateString(locKey);
			return term.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		private bool TermMatchesColor(CardData cardData, string searchTerm)
		{
			string locKey = CardColorUtils.GetLocString(cardData.Color);
			string term = LocalizationMapper.TranslateString(locKey);
			return term.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		private bool TermMatchesSubType(CardData cardData, string searchTerm)
		{
			// Matches if the translated name of any single subtype contains the term. A card with
			// no subtypes never matches here.
			for (int i = 0; i < cardData.SubTypes.Count; ++i)
			{
				string locKey = CardTextConstants.GetSubtypeString(cardData.SubTypes[i]);
				string term = LocalizationMapper.TranslateString(locKey);
				if (term.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					return true;
				}
			}

			return false;
		}

		private bool TermMatchesSetRarity(CardData cardData, string searchTerm)
		{
			// Cards without a set-and-rarity key skip translation and never match on it.
			if (string.IsNullOrEmpty(cardData.SetAndRarityKey))
			{
				return false;
			}

			string term = LocalizationMapper.TranslateString(cardData.SetAndRarityKey);
			return term.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0;
		}
	}
}
