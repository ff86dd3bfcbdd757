/*
 * Loads a hero's quest chain as a list of QuestChainJson from the JSON data under
 * "DataAssets/Quests/HeroChains/". The key is "HeroChain_" followed by the hero id.
 */
using System.Collections.Generic;
using BravoNor.Game;

namespace BravoNor.Quests
{
    public class HeroQuestChainDataService : JsonDataService<List<QuestChainJson>>, IHeroQuestChainDataService
    {
        /// <summary>
        /// A missing JSON file is turned into a null return rather than an exception.
        /// HeroQuestProgressService reads null as "this hero has no chain" and reports the chain as
        /// locked.
        /// </summary>
        public List<QuestChainJson> GetDataForHero(string heroId)
        {
            string dataKey;
            try
            {
                dataKey = string.Format("HeroChain_{0}", heroId);
                return GetData(dataKey);
            }
            catch (MissingJsonException)
            {
                return null;
            }
        }

        protected override string GetRelativePath()
        {
            return "DataAssets/Quests/HeroChains/";
        }
    }
}
