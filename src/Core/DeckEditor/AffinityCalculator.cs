using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Game;
using UnityEngine;

namespace BravoNor.Core.DeckEditor
{
    /// <summary>
    /// How well a card would fit a deck, as affinities from -1 (does not fit) to 1 (fits well),
    /// each turned into a weight factor from 0.5 to 2.
    /// </summary>
    public class AffinityCalculator
    {
        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        public float GetMultipliableAffinityValue(float affinity)
        {
            return (float)System.Math.Pow(2, Mathf.Clamp(affinity, -1f, 1f));
        }

        /// <summary>
        /// Positive while the deck has fewer cards of the candidate's cost than the theme's curve
        /// asks for, negative once it has more.
        /// </summary>
        public float GetCostAffinity(AutoDeckBuilder.Candidate candidate, List<int> cardIds, DeckThemeInterface theme)
        {
            int cost = Mathf.Clamp(candidate.Data.DisplaySunCost, 0, 10);
            int target = theme.GetTargetCountForCost(cost);
            int existing = 0;
            foreach (int cardId in cardIds)
            {
                if (Mathf.Clamp(CardDataProvider.GetCardData(cardId).DisplaySunCost, 0, 10) == cost)
                {
                    existing++;
                }
            }
            return Mathf.Clamp((target - existing) / (float)Mathf.Max(target, 1), -1f, 1f);
        }

        public float GetRarityAffinity(AutoDeckBuilder.Candidate candidate, DeckThemeInterface theme)
        {
            float rarity = Mathf.Clamp((candidate.Data.Rarity - 2.5f) / 1.5f, -1f, 1f);
            return rarity * theme.GetRarityPreference();
        }

        /// <summary>
        /// A fighter fits while the deck has fewer fighters than the theme's share, a trick while
        /// it has more.
        /// </summary>
        public float GetTypeAffinity(AutoDeckBuilder.Candidate candidate, List<int> cardIds, DeckThemeInterface theme)
        {
            if (cardIds.Count == 0)
            {
                return 0;
            }
            int fighters = 0;
            foreach (int cardId in cardIds)
            {
                if (CardDataProvider.GetCardData(cardId).IsFighter)
                {
                    fighters++;
                }
            }
            float gap = theme.GetFighterRatio() - fighters / (float)cardIds.Count;
            return Mathf.Clamp(candidate.Data.IsFighter ? gap * 2 : -gap * 2, -1f, 1f);
        }

        /// <summary>
        /// The share of the deck sharing a subtype (tribe) with the candidate.
        /// </summary>
        public float GetTeamAffinity(AutoDeckBuilder.Candidate candidate, List<int> cardIds)
        {
            if (cardIds.Count == 0 || candidate.Data.SubTypes.Count == 0)
            {
                return 0;
            }
            int teammates = 0;
            foreach (int cardId in cardIds)
            {
                foreach (int subtype in CardDataProvider.GetCardData(cardId).SubTypes)
                {
                    if (candidate.Data.SubTypes.Contains(subtype))
                    {
                        teammates++;
                        break;
                    }
                }
            }
            return teammates / (float)cardIds.Count;
        }

        public float GetThemeAffinity(AutoDeckBuilder.Candidate candidate, DeckThemeInterface theme)
        {
            if (theme.GetThemeCardIds().Contains(candidate.GUID))
            {
                return 1f;
            }
            foreach (int subtype in candidate.Data.SubTypes)
            {
                if (theme.GetThemeSubtypes().Contains(subtype))
                {
                    return 0.5f;
                }
            }
            return 0f;
        }
    }
}
