/*
 * Fills the result screen from the current game over request and turns the continue button into
 * GameOverScreenFinishedAnimatingSignal. The text is set only once, in OnRegister.
 */
using BravoNor.Utilities;
using strange.extensions.mediation.impl;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Shows the result of the game over flow's match; continuing moves the flow on once.
    /// </summary>
    public class GameWonLossViewMediator : Mediator
    {
        public const string WON_KEY = "GAMEOVER_YOU_WON";
        public const string LOST_KEY = "GAMEOVER_YOU_LOST";

        [Inject]
        public GameWonLossView View { private get; set; }

        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public GameOverScreenFinishedAnimatingSignal GameOverScreenFinishedAnimatingSignal { private get; set; }

        public override void OnRegister()
        {
            // GetRequest must already return this match's request when the view registers. Its
            // WonGame flag picks WON_KEY or LOST_KEY, and the translation of that key is shown.
            View.SetResultText(LocalizationMapper.TranslateString(GameOverFlowCoordinator.GetRequest().WonGame ? WON_KEY : LOST_KEY));
            View.ContinueButton.onClick.AddListener(HandleContinue);
        }

        public override void OnRemove()
        {
            View.ContinueButton.onClick.RemoveListener(HandleContinue);
        }

        private void HandleContinue()
        {
            // The listener is dropped before dispatching, so repeated clicks cannot dispatch the
            // signal more than once.
            View.ContinueButton.onClick.RemoveListener(HandleContinue);
            GameOverScreenFinishedAnimatingSignal.Dispatch();
        }
    }
}
