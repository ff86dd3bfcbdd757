/*
 * Executing it only calls ResetProgress on the injected funnel progress tracker.
 */
using BravoNor.Application;

namespace BravoNor.Progression
{
    public class ResetFunnelProgressCommand : HeroesCommand
    {
        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        public override void Execute()
        {
            FunnelProgressTracker.ResetProgress();
        }
    }
}
