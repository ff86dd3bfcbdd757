using BravoNor.Core.Data;
using BravoNor.Core.Services;

namespace BravoNor.Quests
{
    /// <summary>
    /// Looks a quest up in the quest configs first, then in the quest definitions (the hero chain
    /// quests); an id in neither gives an empty config.
    /// </summary>
    public class JsonQuestDataService : QuestDataService
    {
        [Inject]
        public QuestConfigDataService QuestConfigDataService { private get; set; }

        [Inject]
        public QuestDefinitionDataService QuestDefinitionDataService { private get; set; }

        public QuestConfig GetQuest(string questId)
        {
            return QuestConfigDataService.GetDataForQuest(questId) ?? QuestDefinitionDataService.GetQuest(questId);
        }

        public bool Exists(string questId)
        {
            return QuestConfigDataService.GetDataForQuest(questId) != null || QuestDefinitionDataService.Exists(questId);
        }
    }
}
