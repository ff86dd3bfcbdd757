using System.Text.RegularExpressions;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Fills a set's collection counters into a text: "{Silver_COLLECTED}" becomes the playable
    /// cards of the Silver set the player owns, "{Silver_TOTAL}" the cards of the complete set.
    /// </summary>
    public class CardSetCollectedCounterPlaceholderReplacer : PlaceholderReplacer
    {
        private static readonly Regex Placeholder = new Regex(@"\{(\w+)_(COLLECTED|TOTAL)\}");

        [Inject]
        public PlayerCardsInfoProvider PlayerCardsInfoProvider { private get; set; }

        public string Replace(string input)
        {
            if (input == null)
            {
                return null;
            }
            return Placeholder.Replace(input, match =>
            {
                PlayerCardsSetInfo info = PlayerCardsInfoProvider.GetInfoForSet(match.Groups[1].Value);
                return (match.Groups[2].Value == "COLLECTED" ? info.PlayableCardsOwnedInSet : info.TotalNumberOfCardsInCompleteSet).ToString();
            });
        }
    }
}
