/*
 * Counts deck changes down from CardMoves and completes when the count reaches zero or below.
 */
using System;

namespace BravoNor.DeckEditor
{
    public class DeckEditorFtueStepWaitForAnyMove : DeckEditorFtueStep
    {
        public int CardMoves;
        private Action OnComplete;

        public override void StartStep(DeckEditorFtueFromScriptController controller, Action onComplete)
        {
            OnComplete = onComplete;
        }

        public override void OnDeckContentsChanged()
        {
            // With CardMoves set to 2, the second change completes the step; with 0, the first
            // change does. The decrement changes the step instance, which GetInstance clones for
            // each run.
            CardMoves--;
            if (CardMoves <= 0)
            {
                OnComplete();
            }
        }
    }
}
