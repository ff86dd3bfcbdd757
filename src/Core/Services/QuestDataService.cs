using BravoNor.Core.Data;

namespace BravoNor.Core.Services
{
    /// <summary>
    /// Quest definitions by quest id. GetQuest gives an empty config for an unknown id.
    /// </summary>
    public interface QuestDataService
    {
        QuestConfig GetQuest(string questId);

        bool Exists(string questId);
    }
}
