/*
 * Reports one Draper attribute per hero quest chain, keyed as the hero id plus "QuestProgress".
 * Each value is the number of quests completed in that chain, as text. GetQuestsCompletedInChain
 * maps the chain status to that count.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Quests;

namespace BravoNor.Draper
{
    public class HeroQuestProgressDraperAttributesProvider : DraperAttributesProviderInterface
    {
        [Inject]
        public IHeroQuestProgressService HeroQuestChainProgressService { private get; set; }
        
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public virtual Dictionary<string, string> GetAttributes()
        {
            var bagOutput = new Dictionary<string, string>();

            var heroQuestChainProgressList = HeroQuestChainProgressService.LoadHeroQuestProgresses();
            for (var i = 0; i < heroQuestChainProgressList.Count; i++)
            {
                var currentProgress = heroQuestChainProgressList[i];
                var providerKey = currentProgress.HeroId + "QuestProgress";
                var providerValue = GetQuestsCompletedInChain(currentProgress).ToString();
                // Two progress entries with the same HeroId would make Add throw.
                bagOutput.Add(providerKey, providerValue);
            }

            return bagOutput;
        }

        /// <summary>
        /// Complete counts every quest in the chain, Locked counts zero and InProgress counts the
        /// current quest index, so InProgress at index 2 reports "2". Any other status logs an
        /// error and yields -1, which is reported as "-1".
        /// </summary>
        private int GetQuestsCompletedInChain(HeroQuestChainProgress currentProgress)
        {
            if (currentProgress.ChainProgressStatus == QuestChainStatus.Complete)
            {
                return currentProgress.TotalQuestsInChain;
            }
            
            if (currentProgress.ChainProgressStatus == QuestChainStatus.Locked)
            {
                return 0;
            }
            
            if (currentProgress.ChainProgressStatus == QuestChainStatus.InProgress)
            {
                return currentProgress.CurrentQuestIndex;
            }

            var logMessage = "Unexpected hero quest chain progress status to report: " +
                             currentProgress.ChainProgressStatus;
            ChannelLogger.LogError("DRAPER", logMessage);
            return -1;
        }
    }
}
