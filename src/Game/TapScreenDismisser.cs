/*
 * Dismisses on the first ScreenTappedSignal after Start. The handler unsubscribes itself and then
 * runs the callback that Start stored.
 */
using System;

namespace BravoNor.Game
{
    public class TapScreenDismisser : GameEventDismisser
    {
        private Action OnDismissed;

        [Inject]
        public ScreenTappedSignal ScreenTappedSignal { private get; set; }

        public void Start(Action onDismissed)
        {
            OnDismissed = onDismissed;
            ScreenTappedSignal.AddListener(HandleTapped);
        }

        public void Stop()
        {
            ScreenTappedSignal.RemoveListener(HandleTapped);
        }

        /// <summary>
        /// Returns true, so TutorialMessagePresenter pauses the history replay until the screen is
        /// tapped.
        /// </summary>
        public bool BlocksHistory()
        {
            return true;
        }

        private void HandleTapped()
        {
            Stop();
            OnDismissed();
        }
    }
}
