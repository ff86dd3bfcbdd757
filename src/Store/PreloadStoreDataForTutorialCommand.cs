/*
 * Timed command that requests persistent store content ahead of time, but only when the store
 * tutorial model says the player still needs to see the store tutorial.
 */
using BravoNor.Application;

namespace BravoNor.Store
{
    public class PreloadStoreDataForTutorialCommand : TimedCommand
    {
        [Inject]
        public RequestStoreContentSignal RequestStoreContentSignal { private get; set; }
        [Inject]
        public StoreTutorialModel StoreTutorialModel { private get; set; }

        protected override void OnExecute()
        {
            if (StoreTutorialModel.NeedsToSeeStoreTutorial())
            {
                RequestStoreContentSignal.Dispatch();
            }
        }
    }
}
