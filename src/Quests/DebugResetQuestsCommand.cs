/*
 * Debug command that wipes all stored quest progress and then forces a quest reload and sync.
 * Clearing comes first so that the sync starts from empty progress.
 */
using BravoNor.Application;

namespace BravoNor.Quests
{
    public class DebugResetQuestsCommand : HeroesCommand
    {
        [Inject]
        public QuestProvider QuestProvider { private get; set; }
        
        [Inject]
        public QuestProgressProvider QuestProgressProvider { private get; set; }
        
        public override void Execute()
        {
            QuestProgressProvider.UnsafeClearAllProgress();
            QuestProvider.LoadAvailableQuestsAndSync(new QuestProviderImpl.IsolatedSyncRequest { LevelRequired = Engine.Utilities.SyncLevelRequired.Force } );
        }
    }
}
