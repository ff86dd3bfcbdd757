using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine.Data;

namespace BravoNor.Quests
{
    public class QuestProgressDtoTranslator
    {
        [Inject]
        public QuestProgressProvider QuestProgressProvider { private get; set; }

        [Inject]
        public QuestDataService QuestDataService { private get; set; }

        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }
        
        
        // When we save out the quest/event progress, we shouldn't save out the progress for 
        // feature unlock quests
        public virtual QuestProgressDto ToDto(QuestProgress progress)
        {
            // Feature unlock quests are skipped, so an empty progression list or one holding only
            // those quests gives a DTO with an empty QuestProgress list.
            QuestProgressDto dto = new QuestProgressDto();

            for (int i = 0; i < progress.Progression.Count; i++) {
                QuestProgression individualProgress = progress.Progression[i];
                string questId = individualProgress.QuestData.Id;

                if (!QuestDefinitionUtils.IsFeatureUnlockQuest(questId))
                {
                    // The entry is added to the DTO before its progress is filled, so a quest with
                    // null EventProgressions still goes out with its id and an empty Progress
                    // list.
                    IndividualQuestProgressDto individualProgressDto = CreateIndividualQuestDto(individualProgress, dto);
                    AddProgressToDto(individualProgress, individualProgressDto);            
                }
            }

            return dto;
        }

        private static IndividualQuestProgressDto CreateIndividualQuestDto(
            QuestProgression individualProgress,
            QuestProgressDto questProgressDto)
        {
            IndividualQuestProgressDto individualProgressDto = new IndividualQuestProgressDto();
            individualProgressDto.QuestId = individualProgress.QuestData.Id;
            questProgressDto.QuestProgress.Add(individualProgressDto);
            return individualProgressDto;
        }

        private static void AddProgressToDto(
            QuestProgression individualProgress,
            IndividualQuestProgressDto individualProgressDto)
        {
            // Null event progressions leave the DTO entry with no progress values rather than
            // failing.
            if (individualProgress.EventProgressions == null)
            {
                return;
            }
            
            for (int j = 0; j < individualProgress.EventProgressions.Count; j++) {
                QuestEventProgression eventProgress = individualProgress.EventProgressions[j];
                // Progress values keep the order of EventProgressions, and FromDto reads them back
                // by that same index.
                individualProgressDto.Progress.Add(eventProgress.Progress);
            }
        }

        /// <summary>
        /// Merges server progress into the current progress in place and returns the same instance
        /// it was given.
        /// </summary>
        public virtual QuestProgress FromDto(AwardedQuests updatedQuestProgress, QuestProgress currentQuestProgress)
        {
            for (var i = 0; i < updatedQuestProgress.Quests.Count; i++)
            {
                IndividualQuest updatedQuest = updatedQuestProgress.Quests[i];
                QuestProgression currentQuestProgression = QuestProgressProvider.GetQuestProgression(updatedQuest.Id, currentQuestProgress);

                UpdateProgress(currentQuestProgression, updatedQuest);
            }

            return currentQuestProgress;
        }

        private void UpdateProgress(QuestProgression currentQuestProgression, IndividualQuest updatedQuest)
        {
            for (var i = 0; i < updatedQuest.Progress.Count; i++)
            {
                // Server progress can list more events than are stored locally. Each missing event
                // is appended, and its name comes from the quest config at the same index, so
                // config order must match server order.
                if (currentQuestProgression.EventProgressions.Count <= i) // If we don't already have the event saved, add it
                {
                    QuestConfig questConfig = QuestDataService.GetQuest(updatedQuest.Id);
                    string eventName = questConfig.QuestEvents[i].EventId;
                    currentQuestProgression.EventProgressions.Add(new QuestEventProgression
                    {
                        EventName = eventName
                    });
                }
                // Server values overwrite local values index by index; local events past the
                // server's count are left as they were.
                currentQuestProgression.EventProgressions[i].Progress = updatedQuest.Progress[i];
            }
        }
    }
}
