/*
 * Removes a card's slow visual effect and completes once that effect is destroyed, or at once if
 * the card has no slow effect. Completion sets the flag read by IsCompleted and CanYield and
 * dispatches CompleteSignal.
 */
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Game;

namespace BravoNor.Game
{
    public class UnslowedEffectAnimation : EffectAnimation
    {
        [Inject] public EntityViewMapper ViewMap { private get; set;}
        public int CardId;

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
            CardView cardView = ViewMap.GetViewObject<CardView>(CardId);
            CardVisualEffectManager visualEffectManager = cardView.GetVisualEffectManager();
            CardVisualEffect slow = visualEffectManager.GetEffectOfType(CardVisualEffectType.Slow);
            if (slow != null) 
            {
                // The handler is attached before Hide, so completion is still seen if hiding
                // destroys the effect straight away.
                slow.OnDestroy = HandleSlowComplete;
                slow.Hide();
            } 
            else
            {
                HandleSlowComplete();
            }
        }

        private void HandleSlowComplete()
        {
            IsComplete = true;
            this.CompleteSignal.Dispatch(this);
        }

    }
}
