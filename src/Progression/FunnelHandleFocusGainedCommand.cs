/*
 * Forwards focus gained to FunnelProgressTracker, which restarts its stopwatch so time away is not
 * counted.
 */
using BravoNor.Application;

namespace BravoNor.Progression
{
    public class FunnelHandleFocusGainedCommand : HeroesCommand
    {
        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        public override void Execute()
        {
            FunnelProgressTracker.HandleFocusGained();
        }
    }
}
