/*
 * Holds one deck theme loaded from data, and its getters return the fields as they are.
 * AffinityCalculator reads these values when it scores a candidate card against a deck.
 */
using System.Collections.Generic;

namespace BravoNor.Core.DeckEditor
{
    /// <summary>
    /// A deck theme as the data describes it; HeroId "All" makes it every hero's.
    /// </summary>
    public class DeckTheme : DeckThemeInterface
    {
        public string ThemeName;
        public string HeroId;
        public List<int> CostCurve = new List<int>();
        /// <summary>
        /// Defaults to three fighters in every four cards when the data does not set a ratio.
        /// </summary>
        public float FighterRatio = 0.75f;
        public float RarityPreference;
        /// <summary>
        /// A card listed here gets a theme affinity of 1; a card that only shares one of
        /// ThemeSubtypes gets 0.5.
        /// </summary>
        public List<int> ThemeCardIds = new List<int>();
        public List<int> ThemeSubtypes = new List<int>();
        public float RandomWeightMax = 1.5f;

        public string Name
        {
            get { return ThemeName; }
        }

        public int GetTargetCountForCost(int sunCost)
        {
            // Index i is the target count for sun cost i. A cost outside the curve gives 0; for
            // example, with 8 entries a cost of 9 gives 0.
            return sunCost >= 0 && sunCost < CostCurve.Count ? CostCurve[sunCost] : 0;
        }

        public float GetFighterRatio()
        {
            return FighterRatio;
        }

        public float GetRarityPreference()
        {
            return RarityPreference;
        }

        public List<int> GetThemeCardIds()
        {
            return ThemeCardIds;
        }

        public List<int> GetThemeSubtypes()
        {
            return ThemeSubtypes;
        }

        public float GetRandomWeightMax()
        {
            return RandomWeightMax;
        }
    }
}
