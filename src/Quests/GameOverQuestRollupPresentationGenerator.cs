/*
 * Turns the quest progress captured at game over into rollup presentations that a caller collects
 * in one shared list. The first generator walks the old snapshot, skips quests that were already
 * complete or tied to a hero, and pairs each remaining quest with its new snapshot entry so the
 * presentation can run from the old value to the new one. The second generator adds active
 * non-hero quests that appear nowhere in the old snapshot and have not been displayed yet, using
 * live values only. Both generators build their base presentation through
 * GeneratePresentationForCurrentQuestState, which reads the live progress, state and reward and
 * fills the panel data.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine.Data;
using BravoNor.Utilities;

namespace BravoNor.Quests
{
    public class GameOverQuestRollupPresentationGenerator
    {
        [Inject]
        public GameOverQuestProgressModel GameOverQuestProgressModel { private get; set; }

        [Inject]
        public QuestDataService QuestDataService { private get; set; }

        [Inject]
        public QuestProgressProvider QuestProgressProvider { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public ClientQuestHolder ClientQuestHolder { private get; set; }

        /// <summary>
        /// Appends one presentation per old-snapshot quest that survives the filters below, in the
        /// order of OldQuestProgress, and leaves the list's existing entries untouched.
        /// </summary>
        public void GeneratePresentationsFromGameOverProgressModel(List<QuestRollupQuestPresentation> presentations)
        {
            for (int i = 0; i < GameOverQuestProgressModel.OldQuestProgress.Count; i++)
            {
                var oldQuest = GameOverQuestProgressModel.OldQuestProgress[i];
                // A quest that was already complete before the game has nothing new to show, so it
                // gets no presentation.
                if (oldQuest.State == QuestProgression.ProgressionState.Complete)
                {
                    continue;
                }

                // Any non-empty hero id marks a hero quest, and hero quests are left out of this
                // rollup.
                if (!string.IsNullOrEmpty(oldQuest.HeroIdIfHeroQuest))
                {
                    continue;
                }

                // The quest is expected in NewQuestProgress; because the entries are structs, a
                // missing one comes back from Find as a default value with a null id and zero
                // progress.
                var newQuestInfo = GameOverQuestProgressModel.NewQuestProgress.Find(arg => arg.QuestId == oldQuest.QuestId);
                // The live build supplies the title, description, goal and reward tiers; the lines
                // below then replace its state and progress with the two snapshot values.
                QuestRollupQuestPresentation presentation = GeneratePresentationForCurrentQuestState(oldQuest.QuestId);

                // For example, old progress 3 and new progress 7 in state InProgress give type
                // Progressed, InitialProgress 3 and FinalProgress 7, and the panel itself starts
                // at 3.
                presentation.Type = GetPresentationTypeFromState(newQuestInfo.State);
                presentation.InitialProgress = oldQuest.Progress;
                presentation.FinalProgress = newQuestInfo.Progress;
                presentation.PanelData.Reward = newQuestInfo.QuestReward;
                presentation.PanelData.Progress = oldQuest.Progress;
                presentations.Add(presentation);
            }
        }

        /// <summary>
        /// Fills the gap left by the first generator: a quest that started after the old snapshot
        /// was taken has no snapshot pair, so it is shown with its live values.
        /// </summary>
        public void GeneratePresentationsFromUnseenQuestsThatAreNotInProgressModel(List<QuestRollupQuestPresentation> presentations)
        {
            List<string> activeQuests = ClientQuestHolder.GetActiveNonHeroQuests();
            foreach (string activeQuest in activeQuests)
            {
                // FindIndex returns -1 when no old entry has this id, and that marks a quest the
                // first generator never saw.
                var isQuestNotInProgressModel = GameOverQuestProgressModel.OldQuestProgress.FindIndex(arg => arg.QuestId == activeQuest) == -1;
                if (isQuestNotInProgressModel)
                {
                    // Quests already shown once are skipped, so repeated rollups do not show the
                    // same new quest again.
                    if (!QuestProgressProvider.HasBeenDisplayed(activeQuest))
                    {
                        QuestRollupQuestPresentation presentation = GeneratePresentationForCurrentQuestState(activeQuest);
                        presentations.Add(presentation);
                    }
                }
            }
        }

        /// <summary>
        /// InitialProgress and FinalProgress are both the live value, so a presentation built here
        /// shows no movement unless the caller overwrites them.
        /// </summary>
        public QuestRollupQuestPresentation GeneratePresentationForCurrentQuestState(string questId)
        {
            int realTimeProgress = QuestProgressUtils.GetTotalQuestProgress(questId);
            QuestProgression.ProgressionState realTimeQuestProgressState = QuestProgressUtils.GetUpdatedProgressionState(questId);
            QuestReward questReward = QuestProvider.GetQuestReward(questId);

            QuestPanelView.DataArgs questPanelViewPanelDataArgs = GenerateDataArgs(questId, realTimeQuestProgressState, realTimeProgress, questReward);

            QuestRollupQuestPresentation presentation = new QuestRollupQuestPresentation()
            {
                QuestId = questId,
                Type = GetPresentationTypeFromState(realTimeQuestProgressState),
                PanelData = questPanelViewPanelDataArgs,
                InitialProgress = realTimeProgress,
                FinalProgress = realTimeProgress,
            };

            return presentation;
        }

        /// <summary>
        /// IsNewQuest is true only for the New state; every other state, including the newly
        /// unlocked ones, gives false.
        /// </summary>
        public QuestPanelView.DataArgs GenerateDataArgs(string questId, QuestProgression.ProgressionState currentQuestState, int progress, QuestReward reward)
        {
            QuestConfig questConfig = QuestDataService.GetQuest(questId);
            var panelDataArgs = new QuestPanelView.DataArgs
            {
                Title = LocalizationMapper.TranslateString(questConfig.Title),
                Description = LocalizationMapper.TranslateString(questConfig.Description),
                RewardTiers = questConfig.RewardTiers,
                Faction = questConfig.RelevantFactions,
                Reward = reward,
                Progress = progress,
                Goal = QuestDefinitionUtils.GetTotalQuestGoal(questId),
                IsNewQuest = currentQuestState == QuestProgression.ProgressionState.New,
            };

            return panelDataArgs;
        }


        /// <summary>
        /// Folds the two in-progress states into Progressed and the two complete states into
        /// Completed; any other state throws ArgumentOutOfRangeException.
        /// </summary>
        private QuestRollupQuestPresentationType GetPresentationTypeFromState(QuestProgression.ProgressionState state)
        {
            switch (state)
            {
                case QuestProgression.ProgressionState.New:
                    return QuestRollupQuestPresentationType.NewQuest;

                case QuestProgression.ProgressionState.InProgress:
                case QuestProgression.ProgressionState.InProgressNewlyUnlocked:
                    return QuestRollupQuestPresentationType.Progressed;

                case QuestProgression.ProgressionState.Complete:
                case QuestProgression.ProgressionState.CompleteNewlyUnlocked:
                    return QuestRollupQuestPresentationType.Completed;

                default:
                    throw new System.ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }
    }
}
