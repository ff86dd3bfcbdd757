/*
 * Two commands snapshot every active quest's progress into the game over progress model.
 * SnapshotInitialQuestProgressCommand clears both the old and new lists and fills the old one.
 * SnapshotFinalQuestProgressCommand appends to the new list without clearing it. Each entry holds
 * the quest id, total progress, updated state, reward and target hero. The initial command must
 * run before the final one, or the new list keeps entries from an earlier run.
 */
using System.Collections.Generic;
using static BravoNor.Engine.Data.QuestProgression;
using strange.extensions.command.impl;

namespace BravoNor.Quests
{
    /// <summary>
    /// Appends to NewQuestProgress without clearing it; it relies on the initial snapshot having
    /// emptied the list.
    /// </summary>
    public sealed class SnapshotFinalQuestProgressCommand : Command
    {
        [Inject]
        public GameOverQuestProgressModel GameOverQuestProgressModel { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        public override void Execute()
        {
            RecordCurrentQuestProgressIntoList(GameOverQuestProgressModel.NewQuestProgress);
        }

        private void RecordCurrentQuestProgressIntoList(List<GameOverQuestProgressModel.QuestProgressInfo> questProgressList)
        {
            List<string> activeQuestIds = QuestProvider.GetActiveQuests();
            for (int i = 0; i < activeQuestIds.Count; ++i)
            {
                string activeQuestId = activeQuestIds[i];
                // State is the value from GetUpdatedProgressionState as it is, without the mapping
                // to InProgress that QuestProgressRecorder applies before storing.
                GameOverQuestProgressModel.QuestProgressInfo questProgress = new GameOverQuestProgressModel.QuestProgressInfo
                {
                    QuestId = activeQuestId,
                    Progress = QuestProgressUtils.GetTotalQuestProgress(activeQuestId),
                    State = QuestProgressUtils.GetUpdatedProgressionState(activeQuestId),
                    QuestReward = QuestProvider.GetQuestReward(activeQuestId),
                    HeroIdIfHeroQuest = QuestProgressUtils.GetTargetHero(activeQuestId)
                };

                questProgressList.Add(questProgress);
            }
        }
    }

    public sealed class SnapshotInitialQuestProgressCommand : Command
    {
        [Inject]
        public GameOverQuestProgressModel GameOverQuestProgressModel { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        public override void Execute()
        {
            // Clearing NewQuestProgress here, and not in the final command, keeps final snapshots
            // from piling up across runs.
            GameOverQuestProgressModel.OldQuestProgress.Clear();
            GameOverQuestProgressModel.NewQuestProgress.Clear();

            RecordCurrentQuestProgressIntoList(GameOverQuestProgressModel.OldQuestProgress);
        }

        private void RecordCurrentQuestProgressIntoList(List<GameOverQuestProgressModel.QuestProgressInfo> questProgressList)
        {
            // Example: two active quests give two entries, in the provider's order; no active
            // quests leave OldQuestProgress empty.
            List<string> activeQuestIds = QuestProvider.GetActiveQuests();
            for (int i = 0; i < activeQuestIds.Count; ++i)
            {
                string activeQuestId = activeQuestIds[i];
                GameOverQuestProgressModel.QuestProgressInfo questProgress = new GameOverQuestProgressModel.QuestProgressInfo
                {
                    QuestId = activeQuestId,
                    Progress = QuestProgressUtils.GetTotalQuestProgress(activeQuestId),
                    State = QuestProgressUtils.GetUpdatedProgressionState(activeQuestId),
                    QuestReward = QuestProvider.GetQuestReward(activeQuestId),
                    HeroIdIfHeroQuest = QuestProgressUtils.GetTargetHero(activeQuestId)
                };

                questProgressList.Add(questProgress);
            }
        }
    }
}
