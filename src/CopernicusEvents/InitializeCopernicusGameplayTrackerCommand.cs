/*
 * Timed command whose sole work is telling the injected gameplay tracker to start tracking.
 */
using BravoNor.Application;

namespace BravoNor.CopernicusEvents
{
    public class InitializeCopernicusGameplayTrackerCommand : TimedCommand
    {
        [Inject]
        public CopernicusGameplayTracker CopernicusGameplayTracker { private get; set; }

        protected override void OnExecute()
        {
            CopernicusGameplayTracker.StartTracking();
        }
    }
}
