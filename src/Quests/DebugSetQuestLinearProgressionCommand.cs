/*
 * Debug command that dispatches DebugResetQuestsSignal, sets linear quest progress to the injected
 * Progress value, then requests a forced quest sync.
 */
using BravoNor.Application;

namespace BravoNor.Quests
{
    public class DebugSetQuestLinearProgressionCommand : HeroesCommand
    {
        [Inject]
        public int Progress { private get; set; }

        [Inject]
        public DebugResetQuestsSignal DebugResetQuestsSignal { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }
        
        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        public override void Execute()
        {
            // The reset is dispatched before the new linear progress is set, and the sync runs
            // last.
            DebugResetQuestsSignal.Dispatch();

            // Progress is the injected int value passed to UnsafeSetLinearQuestProgress.
            QuestProgressUtils.UnsafeSetLinearQuestProgress(Progress);
            
            QuestProvider.LoadAvailableQuestsAndSync(new QuestProviderImpl.IsolatedSyncRequest { LevelRequired = Engine.Utilities.SyncLevelRequired.Force } );
        }
    }
}
