/*
 * Plain data: a built deck together with its hero id and theme.
 */
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
    public class AutoDeckBuilderResults
    {
        public DeckData DeckData;
        public string HeroId;
        public string Theme;
    }
}
