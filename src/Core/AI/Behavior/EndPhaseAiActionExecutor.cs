/*
 * Tries to end the phase on the first update only. The descriptor must be supplied through
 * Initialize first. HasEnded is reset both there and on return to the pool, so a reused executor
 * starts fresh.
 */
using BravoNor.Core.AI.AiActions;
using BravoNor.Engine;
using BravoNor.Game;

namespace BravoNor.Core.AI.Behavior
{
    /// <summary>
    /// Ends the AI's phase; what follows is replayed from the history.
    /// </summary>
    public class EndPhaseAiActionExecutor : AiActionExecutor
    {
        private AiActionDescriptor Descriptor;
        private bool HasEnded;

        [Inject]
        public GameEngine Engine { private get; set; }

        [Inject]
        public ProcessHistorySignal ProcessHistorySignal { private get; set; }

        public override void Initialize(AiActionDescriptor descriptor)
        {
            Descriptor = descriptor;
            HasEnded = false;
        }

        public override bool IsDone()
        {
            return HasEnded;
        }

        public override void UpdateAction()
        {
            if (HasEnded)
            {
                return;
            }
            // The flag is set before the engine call, so a refused end still completes the action
            // instead of being retried every update.
            HasEnded = true;
            if (Engine.EndPhase(Descriptor.PlayerId))
            {
                ProcessHistorySignal.Dispatch();
            }
        }

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            Descriptor = null;
            HasEnded = false;
        }
    }
}
