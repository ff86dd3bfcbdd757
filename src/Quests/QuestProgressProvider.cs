/*
 * Reads and writes player quest progress: all progress, one quest's progression and state,
 * per-event progress, creation from client data, records of displayed rewards, persistence, and
 * clearing.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;

namespace BravoNor.Quests
{
    public interface QuestProgressProvider
    {
        QuestProgress GetAllPlayerProgress();

        QuestProgression GetQuestProgression(string questId, QuestProgress playerProgress);


        List<QuestEventProgression> GetPlayerQuestProgress(string questId);
        QuestProgression.ProgressionState GetPlayerQuestProgressionState(string questId);

        void SetQuestProgressionState(string questId, QuestProgression.ProgressionState progressState);
        void CreateQuestProgression(ClientQuestData questData);

        void RecordPlayerProgress(string questId, string eventId, int progress);

        void MarkRewardsDisplayed(string questId);

        bool HasBeenDisplayed(string questId);

        void PersistPlayerProgress();

        /// <summary>
        /// Clears progress for every quest, unlike ClearProgress, which takes one quest id.
        /// </summary>
        void UnsafeClearAllProgress();

        void ClearProgress(string questId);

        void ResetLocalFeatureUnlockProgress(string questId);
    }
}
