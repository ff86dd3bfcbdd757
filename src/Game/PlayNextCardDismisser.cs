/*
 * Dismisses a game event when the local player's next card play is signalled. Start registers a
 * listener, and the first play removes it and calls back once.
 */
using System;

namespace BravoNor.Game
{
    /// <summary>
    /// Goes away once the local player plays a card.
    /// </summary>
    public class PlayNextCardDismisser : GameEventDismisser
    {
        private Action OnDismissed;

        [Inject]
        public PlayCardSignal PlayCardSignal { private get; set; }

        public void Start(Action onDismissed)
        {
            OnDismissed = onDismissed;
            PlayCardSignal.AddListener(HandleCardPlayed);
        }

        public void Stop()
        {
            PlayCardSignal.RemoveListener(HandleCardPlayed);
        }

        /// <summary>
        /// Returning false means that showing this event does not pause history replay.
        /// </summary>
        public bool BlocksHistory()
        {
            return false;
        }

        private void HandleCardPlayed(PlayCardRequest request)
        {
            Stop();
            OnDismissed();
        }
    }
}
