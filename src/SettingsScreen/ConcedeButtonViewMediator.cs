/*
 * Asks for confirmation before conceding. A click shows a yes/no message box; only a yes pops the
 * top screen and dispatches the concede signal. The click listener lives only between register and
 * remove.
 */
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Social;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.SettingsScreen
{
    public class ConcedeButtonViewMediator : Mediator
    {
        [Inject]
        public ConcedForPlayerSignal ConcedeSignal { private get; set; }
        
        [Inject]
        public ConcedeButtonView View { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public ShowGenericYesNoMessageBoxSignal ShowGenericYesNoMessageBoxSignal { private get; set; }

        public override void OnRegister()
        {
            View.ButtonClickedSignal.AddListener(HandleButtonClick);
        }

        public override void OnRemove()
        {
            View.ButtonClickedSignal.RemoveListener(HandleButtonClick);
        }

        private void HandleButtonClick()
        {
            // The message text, button texts and box name are passed to the message box as they
            // stand. The yes and no callbacks are methods of this mediator.
            var parameters = new GenericYesNoMessageBoxParameters
            {
                MessageText = "CONCEDE_CONFIRM_MESSAGE",
                YesButtonText = "BUTTON_TEXT_YES",
                NoButtonText = "BUTTON_TEXT_NO",
                OnYesButtonTapped = HandleMessageBoxYes,
                OnNoButtonTapped = HandleMessageBoxNo,
                MessageBoxName = "MatchConcedeConfirmScreen",
                Presence = HeroesPresenceKey.Busy,
            };
            ShowGenericYesNoMessageBoxSignal.Dispatch(parameters);
        }

        private void HandleMessageBoxYes()
        {
            // The top screen is popped first, then the concede is dispatched.
            ScreenLoader.PopScreen();
            ConcedeSignal.Dispatch();
        }

        /// <summary>
        /// Declining changes no state here.
        /// </summary>
        private void HandleMessageBoxNo()
        {
        }
    }
}
