/*
 * Asks the sync coordinator for a forced quest sync level and then starts syncing. The level is
 * requested before SyncData is called.
 */
using BravoNor.Application;
using BravoNor.Engine.Utilities;

namespace BravoNor.Quests
{
    public class RefreshAvailableQuestsCommand : TimedCommand
    {
        [Inject]
        public ISyncCoordinator ServerSyncCoordinator { private get; set; }

        protected override void OnExecute()
        {
            ServerSyncCoordinator.RequestSyncLevel(
                SyncDataType.Quests,
                SyncLevelRequired.Force);

            ServerSyncCoordinator.SyncData();
        }
    }
}
