/*
 * Listens on EndTurnSignal from Start until Stop. The first dispatch unsubscribes the handler and
 * then runs the callback that Start stored.
 */
using System;

namespace BravoNor.Game
{
    /// <summary>
    /// Goes away once the local player presses the fight button.
    /// </summary>
    public class TapFightButtonDismisser : GameEventDismisser
    {
        private Action OnDismissed;

        [Inject]
        public EndTurnSignal EndTurnSignal { private get; set; }

        public void Start(Action onDismissed)
        {
            OnDismissed = onDismissed;
            EndTurnSignal.AddListener(HandleFightPressed);
        }

        public void Stop()
        {
            EndTurnSignal.RemoveListener(HandleFightPressed);
        }

        /// <summary>
        /// Returns false, so TutorialMessagePresenter does not pause the history replay while this
        /// message is up.
        /// </summary>
        public bool BlocksHistory()
        {
            return false;
        }

        private void HandleFightPressed()
        {
            // Unsubscribing first keeps a later end-turn dispatch from running the callback again.
            Stop();
            OnDismissed();
        }
    }
}
