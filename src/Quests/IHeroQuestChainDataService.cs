/*
 * Returns the quest chain JSON entries for one hero id.
 */
using System.Collections.Generic;
using BravoNor.Game;

namespace BravoNor.Quests
{
    public interface IHeroQuestChainDataService
    {
        List<QuestChainJson> GetDataForHero(string heroId);
    }
}
