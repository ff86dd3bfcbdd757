/*
 * Returns the unlocked heroes for one faction as a list of strings.
 */
using BravoNor.Engine;
using System.Collections.Generic;

namespace BravoNor.HeroSelect
{
    public interface UnlockedHeroesSelector
    {
        IList<string> GetUnlockedHeroes(FactionType forFaction);
    }
}
