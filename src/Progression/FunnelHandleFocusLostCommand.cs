/*
 * Forwards focus lost to FunnelProgressTracker, which stores the time spent so far on the current
 * funnel step.
 */
using BravoNor.Application;

namespace BravoNor.Progression
{
    public class FunnelHandleFocusLostCommand : HeroesCommand
    {
        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        public override void Execute()
        {
            FunnelProgressTracker.HandleFocusLost();
        }
    }
}
