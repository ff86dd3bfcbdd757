using System;
using BravoNor.Game;

namespace BravoNor.Engine.Animations
{
    /// <summary>
    /// A step that changes the board at once when it is its turn to play.
    /// </summary>
    public class CallbackEffectAnimation : EffectAnimation
    {
        public Action Callback;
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
            if (Callback != null)
            {
                Callback();
            }
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
