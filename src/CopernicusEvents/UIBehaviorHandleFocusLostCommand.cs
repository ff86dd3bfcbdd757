/*
 * Two thin commands that pass app focus loss and gain to the shared UIBehaviorProgressTracker. The
 * tracker banks elapsed time on loss and restarts its stopwatch on gain.
 */
using BravoNor.Application;

namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorHandleFocusLostCommand : HeroesCommand
    {
        [Inject]
        public UIBehaviorProgressTracker UIBehaviorProgressTracker { private get; set; }

        public override void Execute()
        {
            UIBehaviorProgressTracker.HandleFocusLost();
        }
    }

    public class UIBehaviorHandleFocusGainedCommand : HeroesCommand
    {
        [Inject]
        public UIBehaviorProgressTracker UIBehaviorProgressTracker { private get; set; }

        public override void Execute()
        {
            UIBehaviorProgressTracker.HandleFocusGained();
        }
    }

}
