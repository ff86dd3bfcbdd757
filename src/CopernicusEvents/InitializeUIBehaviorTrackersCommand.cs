/*
 * Timed command that initializes the injected UI behavior progress tracker and then the transition
 * tracker, in that order, in one execution.
 */
using BravoNor.Application;

namespace BravoNor.CopernicusEvents
{
    public class InitializeUIBehaviorTrackersCommand : TimedCommand
    {
        [Inject]
        public UIBehaviorProgressTracker UIBehaviorProgressTracker { private get; set; }

        [Inject]
        public UIBehaviorTransitionTracker UIBehaviorTransitionTracker { private get; set; }

        protected override void OnExecute()
        {
            UIBehaviorProgressTracker.Initialize();
            UIBehaviorTransitionTracker.Initialize();
        }
    }
}
