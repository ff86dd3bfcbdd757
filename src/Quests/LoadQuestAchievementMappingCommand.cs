/*
 * Loads the QuestAchievementMappingList asset from a fixed resource path and passes it to
 * QuestAchievementMonitor as its quest-to-achievement mapping.
 */
using BravoNor.Application;

namespace BravoNor.Quests
{
    public class LoadQuestAchievementMappingCommand : HeroesCommand
    {
        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        [Inject]
        public QuestAchievementMonitor QuestAchievementMonitor { private get; set; }

        public override void Execute()
        {
            QuestAchievementMappingList questAchievementMappingListAsset = ResourceLoader.LoadResource<QuestAchievementMappingList>("Assets/config/QuestAchievementMappingList");
            QuestAchievementMonitor.SetQuestAchievementMapping(questAchievementMappingListAsset);
        }
    }
}
