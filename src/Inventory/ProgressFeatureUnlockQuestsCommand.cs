/*
 * Advances the feature-unlock events of active quests by one. Execute walks the active quest ids
 * and skips any that QuestProgressUtils says cannot progress. For each remaining quest it tags the
 * user's quest progress once per feature-unlock event and dispatches a progress signal for that
 * event. It then saves the user, but only if at least one tag was written.
 */
using BravoNor.Application;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Quests;
using BravoNor.Quests.QuestConstraints;
using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.Inventory
{
    public class ProgressFeatureUnlockQuestsCommand : HeroesCommand
    {
        [Inject]
        public QuestDataService QuestDataService { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        [Inject]
        public RecordQuestProgressSignal RecordQuestProgressSignal { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        public override void Execute()
        {
            var activeQuestIds = QuestProvider.GetActiveQuests();
            foreach (var activeQuestId in activeQuestIds)
            {
                if (!QuestProgressUtils.CanProgress(activeQuestId))
                {
                    continue;
                }

                RecordQuestProgress(activeQuestId);
            }
        }

	    private void RecordQuestProgress(string activeQuestId)
	    {
	        // Set once any tag is written, so the user is saved at most once per quest and not at
	        // all for a quest with no feature-unlock events.
	        bool saveNeeded = false;
		    var quest = QuestDataService.GetQuest(activeQuestId);
            foreach (var questEventData in quest.QuestEvents)
            {
                if (!(questEventData is FeatureUnlockQuestEventConfig))
				{
				    continue;
				}

                // The tag uses the event's own QuestId with an amount of 1. A quest with two
                // feature-unlock events therefore gets two tags and two signals.
                UserService.Tag(DynamicTagType.QuestProgress, questEventData.QuestId, 1);
                saveNeeded = true;

        		RecordQuestProgressSignal.Dispatch(questEventData, 1);
	        }

	        if (saveNeeded)
	        {
                UserService.Save();
            }
	    }
    }
}
