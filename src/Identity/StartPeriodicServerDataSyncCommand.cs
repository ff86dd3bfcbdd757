using BravoNor.Application;

namespace BravoNor.Identity
{
    /// <summary>
    /// Start-up step, once the identity is known: starts the periodic user and inventory sync.
    /// </summary>
    public class StartPeriodicServerDataSyncCommand : TimedCommand
    {
        [Inject] public PeriodicServerDataSyncer PeriodicServerDataSyncer { private get; set; }

        protected override void OnExecute()
        {
            PeriodicServerDataSyncer.StartSyncing();
        }
    }
}
