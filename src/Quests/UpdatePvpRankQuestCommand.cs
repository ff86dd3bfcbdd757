using System.Collections.Generic;
using BravoNor.Core.Utilities;

namespace BravoNor.Quests
{
    public class UpdatePvpRankQuestCommand
    {
        [Inject]
        public QuestProgressProvider QuestProgressProvider { private get; set; }

        [Inject]
        public ProgressPvpRankQuestsSignal ProgressPvpRankQuestsSignal { private get; set; }

        [Inject]
        public TurnInPendingQuestsSignal TurnInPendingQuestsSignal { private get; set; }

        [Inject]
        public GameOverQuestProgressModel GameOverQuestProgressModel { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        // Called by the game over screen to trigger progression of the PVP Rank event if necessary
        public virtual void UpdateGameOverQuestProgress(int rank) {
            // Order matters: progress is applied first, then snapshotted for the game-over screen,
            // then quests are turned in.
            ProgressPvpRankQuestsSignal.Dispatch(rank);
            RecordCurrentQuestProgressIntoList(GameOverQuestProgressModel.NewQuestProgress);
            TurnInPendingQuestsSignal.Dispatch();
        }

        // the signals has to scheduled and we need the new progress states at this point, so
        // we have to record what they are
        private void RecordCurrentQuestProgressIntoList(List<GameOverQuestProgressModel.QuestProgressInfo> questProgressList)
        {
            for (int i = 0; i < questProgressList.Count; i++)
            {
                // QuestProgressInfo is assigned back by index, which suggests a struct; changing
                // the local copy alone would not update the list.
                string questId = questProgressList[i].QuestId;

                GameOverQuestProgressModel.QuestProgressInfo item = questProgressList[i];

                // Entries for quests with no player progress keep their previous values.
                if (QuestProgressProvider.GetPlayerQuestProgress(questId) != null) {
                    item.Progress = QuestProgressUtils.GetTotalQuestProgress(questId);
                    item.State = QuestProgressUtils.GetUpdatedProgressionState(questId);
                    questProgressList[i] = item;
                }

            }
        }
    }
}
