/*
 * Timed command that hands the injected sync request to the quest provider to load the available
 * quests and sync them.
 */
using BravoNor.Application;
using BravoNor.Identity;

namespace BravoNor.Quests
{
    public class SyncAvailableQuestsCommand : TimedCommand
    {
        [Inject]
        public SyncRequest SyncRequest { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        protected override void OnExecute()
        {
            QuestProvider.LoadAvailableQuestsAndSync(SyncRequest);
        }
    }
}
