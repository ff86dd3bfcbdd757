using System.Collections.Generic;
using BravoNor.Game;

namespace BravoNor.Core.DeckEditor
{
    /// <summary>
    /// The deck themes of DataAssets/DeckThemes/Themes: a hero's own and the ones for all heroes.
    /// </summary>
    public class DeckThemeProvider : JsonDataService<List<DeckTheme>>
    {
        protected override string GetRelativePath()
        {
            return "DataAssets/DeckThemes/";
        }

        public virtual List<DeckThemeInterface> GetThemesForHero(string heroId)
        {
            var themes = new List<DeckThemeInterface>();
            foreach (DeckTheme theme in GetData("Themes"))
            {
                if (theme.HeroId == heroId || theme.HeroId == AutoDeckBuilder.ALL_HEROES_HERO_ID)
                {
                    themes.Add(theme);
                }
            }
            return themes;
        }
    }
}
