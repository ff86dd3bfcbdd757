using System.Collections.Generic;

namespace BravoNor.Core.DeckEditor
{
    /// <summary>
    /// A style of deck the auto deck builder aims for.
    /// </summary>
    public interface DeckThemeInterface
    {
        string Name { get; }

        /// <summary>
        /// How many cards of each sun cost (index 0 to 10) a 40-card deck of the theme has.
        /// </summary>
        int GetTargetCountForCost(int sunCost);

        /// <summary>
        /// The share of fighters the theme wants, from 0 to 1.
        /// </summary>
        float GetFighterRatio();

        /// <summary>
        /// From -1 (prefers common cards) to 1 (prefers rare ones).
        /// </summary>
        float GetRarityPreference();

        List<int> GetThemeCardIds();

        List<int> GetThemeSubtypes();

        /// <summary>
        /// The largest random factor a card's weight is multiplied by; 1 leaves no chance.
        /// </summary>
        float GetRandomWeightMax();
    }
}
