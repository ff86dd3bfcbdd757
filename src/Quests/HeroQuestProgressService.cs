/*
 * Builds per-hero quest chain progress by combining the active quest and chain status from
 * ClientQuestHolder with the chain definition from IHeroQuestChainDataService. Each result records
 * the chain length and the current quest's index within it. RecordProgress forwards in-game hero
 * quest progress to QuestProgressRecorder, tagged with a fixed event id.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Game;

namespace BravoNor.Quests
{
    public class HeroQuestProgressService : IHeroQuestProgressService
    {
        public const string INGAME_HERO_QUEST_EVENT_ID = "InGameHeroQuest";

        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        [Inject]
        public IHeroQuestChainDataService HeroQuestChainDataService { private get; set; }

        [Inject]
        public ClientQuestHolder ClientQuestHolder { private get; set; }

        [Inject]
        public QuestProgressRecorder QuestProgressRecorder { private get; set; }

        /// <summary>
        /// Returns one entry per id from HeroDataService, in the same order. An entry is null
        /// wherever the id is null or empty.
        /// </summary>
        public List<HeroQuestChainProgress> LoadHeroQuestProgresses()
        {
            List<string> allHeroIds = HeroDataService.GetAllHeroIds();
            var list = new List<HeroQuestChainProgress>();
            for (int i = 0; i < allHeroIds.Count; i++)
            {
                string text = allHeroIds[i];
                HeroQuestChainProgress progressForHero = GetProgressForHero(text);
                list.Add(progressForHero);
            }

            return list;
        }

        public HeroQuestChainProgress GetProgressForHero(string heroId)
        {
            if (string.IsNullOrEmpty(heroId))
            {
                return null;
            }

            string curQuestId = ClientQuestHolder.GetActiveHeroQuest(heroId);
            QuestChainStatus chainStatus = ClientQuestHolder.GetHeroChainStatus(heroId);
            List<QuestChainJson> dataForHero = HeroQuestChainDataService.GetDataForHero(heroId);
            // A hero without chain data is reported as Locked with index -1, zero quests and empty
            // ids and keys.
            if (dataForHero == null)
            {
                return new HeroQuestChainProgress
                {
                    HeroId = heroId,
                    ChainProgressStatus = QuestChainStatus.Locked,
                    CurrentQuestIndex = -1,
                    TotalQuestsInChain = 0,
                    CurrentQuestId = string.Empty,
                    OverviewLocKey = string.Empty
                };
            }

            int count = dataForHero.Count;
            // The index depends on status. For a 5-quest chain, Complete gives 5, while InProgress
            // gives the position of the entry whose Id matches the active quest (for example, the
            // third entry gives 2), or -1 if no entry matches. Any other status, such as Locked,
            // leaves 0.
            int currentQuestIndex = 0;
            switch (chainStatus)
            {
                case QuestChainStatus.Complete:
                    currentQuestIndex = count;
                    break;
                case QuestChainStatus.InProgress:
                    currentQuestIndex = dataForHero.FindIndex(delegate(QuestChainJson arg) { return arg.Id == curQuestId; });
                    break;
            }

            string overviewLocKey = string.Empty;
            // The overview key is taken from the first chain entry. An empty chain leaves it as an
            // empty string.
            if (dataForHero.Count > 0)
            {
                overviewLocKey = dataForHero[0].OverviewLocKey;
            }

            return new HeroQuestChainProgress
            {
                HeroId = heroId,
                ChainProgressStatus = chainStatus,
                CurrentQuestIndex = currentQuestIndex,
                TotalQuestsInChain = count,
                CurrentQuestId = curQuestId,
                OverviewLocKey = overviewLocKey
            };
        }

        public void RecordProgress(string questId, int progress)
        {
            QuestProgressRecorder.RecordQuestProgress(questId, INGAME_HERO_QUEST_EVENT_ID, progress);
        }
    }
}
