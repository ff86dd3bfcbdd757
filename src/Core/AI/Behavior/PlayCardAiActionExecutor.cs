/*
 * The action is done only when the play has been attempted and the effect animation queue has
 * drained, so the runner waits for the board. Initialize casts the descriptor, so it must be a
 * play descriptor, which is the only kind the factory routes here.
 */
using BravoNor.Core.AI.AiActions;
using BravoNor.Engine;
using BravoNor.Game;

namespace BravoNor.Core.AI.Behavior
{
    /// <summary>
    /// Plays the card, then waits until the board has shown it. A play the rules refuse is
    /// skipped.
    /// </summary>
    public class PlayCardAiActionExecutor : AiActionExecutor
    {
        private PlayCardAiActionDescriptor Descriptor;
        private bool HasPlayed;

        [Inject]
        public GameEngine Engine { private get; set; }

        [Inject]
        public ProcessHistorySignal ProcessHistorySignal { private get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        public override void Initialize(AiActionDescriptor descriptor)
        {
            Descriptor = (PlayCardAiActionDescriptor)descriptor;
            HasPlayed = false;
        }

        public override bool IsDone()
        {
            // If the play was refused, no history is processed, and the action finishes as soon as
            // the animation queue is empty.
            return HasPlayed && AnimationQueue.IsEmpty();
        }

        public override void UpdateAction()
        {
            if (HasPlayed)
            {
                return;
            }
            // The flag is set before the engine call, so the play is attempted at most once.
            HasPlayed = true;
            if (Engine.PlayCard(Descriptor.PlayerId, Descriptor.CardId, Descriptor.LaneIndex))
            {
                ProcessHistorySignal.Dispatch();
            }
        }

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            Descriptor = null;
            HasPlayed = false;
        }
    }
}
