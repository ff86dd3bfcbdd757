using BravoNor.Engine;
using BravoNor.Utilities;

namespace BravoNor.Decks
{
    /// <summary>
    /// Remembers, per faction, the deck and hero the player last chose or saved, so deck lists
    /// can put it first and selections can start from it. Kept in the player prefs.
    /// </summary>
    public class RecentDeckHelper
    {
        private const string RECENT_DECK_KEY_PREFIX = "RecentDeck_";
        private const string RECENT_HERO_KEY_PREFIX = "RecentHero_";

        [Inject]
        public PlayerPrefsProvider PlayerPrefs { private get; set; }

        public void SaveRecentDeck(FactionType faction, string heroId, string deckId)
        {
            PlayerPrefs.SetString(RECENT_DECK_KEY_PREFIX + faction, deckId);
            PlayerPrefs.SetString(RECENT_HERO_KEY_PREFIX + faction, heroId);
        }

        /// <summary>
        /// Null when no deck was saved for the faction.
        /// </summary>
        public string GetRecentDeckId(FactionType faction)
        {
            return PlayerPrefs.GetString(RECENT_DECK_KEY_PREFIX + faction, null);
        }
    }
}
