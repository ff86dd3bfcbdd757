/*
 * Effect animation that heals the card frame and finishes at once in OnStarted. The completion
 * flag is set before CompleteSignal is dispatched, so listeners already see IsCompleted and
 * CanYield as true.
 */
namespace BravoNor.Game {
    public class CardHealAnimation : EffectAnimation {
        public CardFrameView Frame;
        public int HealAmount;
        private bool IsComplete;

        public override bool IsCompleted() {
            return IsComplete;
        }

        public override bool CanYield() {
            return IsComplete;
        }

        protected override void OnStarted() {
            Frame.HealDamage(HealAmount);
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
