/*
 * Sets one trigger on an avatar and counts as complete the moment it starts, without waiting for
 * the triggered clip to finish. Both IsCompleted and CanYield report that same flag.
 */
using BravoNor.Common;

namespace BravoNor.Game
{
    /// <summary>
    /// Plays one trigger on a card avatar.
    /// </summary>
    public class AvatarTriggerAnimation : EffectAnimation
    {
        public CardAvatarView Avatar;
        public AnimationParameter Trigger;
        private bool IsComplete;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return IsComplete;
        }

        protected override void OnStarted()
        {
            if (Avatar != null)
            {
                Avatar.SetTrigger(Trigger);
            }
            // The flag is set before the dispatch so that listeners see the animation as
            // completed; a null Avatar skips the trigger but still completes.
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
