/*
 * Loads the locally persisted quest progress and quest progress delta, each through LoadOrCreate,
 * and stores each in its holder. The two pairs do not depend on each other. Callers that read the
 * holders need this command to have run first, or the holders will not have this data.
 */
using BravoNor.Application;
using BravoNor.Engine.Data;
using static BravoNor.Engine.Data.QuestProgression;

namespace BravoNor.Quests
{
    public class LoadLocalQuestProgressCommand : HeroesCommand
    {
        [Inject]
        public QuestProgressHolder QuestProgressHolder { private get; set; }

        [Inject]
        public LocalQuestProgressPersister LocalQuestProgressPersister { private get; set; }

        [Inject]
        public QuestProgressDeltaHolder QuestProgressDeltaHolder { private get; set; }

        [Inject]
        public LocalQuestProgressDeltaPersister LocalQuestProgressDeltaPersister { private get; set; }

        public override void Execute()
        {
            QuestProgress questProgress = this.LocalQuestProgressPersister.LoadOrCreate();
            this.QuestProgressHolder.SetProgress(questProgress);

            QuestProgress questDeltaProgress = this.LocalQuestProgressDeltaPersister.LoadOrCreate();
            this.QuestProgressDeltaHolder.SetProgress(questDeltaProgress);
        }
    }
}
