using System.Collections.Generic;
using BravoNor.Core.Data;

namespace BravoNor.Core.Services
{
    public interface HeroDataService
    {
        /// <summary>
        /// Throws MissingHeroDataException for an unknown hero id.
        /// </summary>
        HeroConfig GetHero(string heroId);

        List<string> GetAllHeroIds();
    }
}
