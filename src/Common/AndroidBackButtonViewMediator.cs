/*
 * Turns each back-button press reported by the view into an action. OnRegister subscribes
 * ButtonLaunchDetected to the view's signal, and OnRemove unsubscribes it. Each press runs a fixed
 * chain of handlers that stops at the first one to claim it: an object named "Draper Client", then
 * the social service, then the top screen's root. On that root, an expanded picker is collapsed;
 * otherwise the first AndroidBackButtonHandler found decides the action. BackButtonSignal is
 * dispatched after the chain whether or not any handler acted.
 */
using System;
using BravoNor.Game;
using BravoNor.Social;
using BravoNor.UI;
using BravoNor.SettingsScreen;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    public class AndroidBackButtonViewMediator : Mediator
    {
        [Inject]
        public AndroidBackButtonView View { private get; set; }

        [Inject]
        public BackButtonSignal BbSignal { private get; set; }

        [Inject]
        public MinimizeAndroidAppSignal MinimizeAndroidAppSignal { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public SocialService SocialService { private get; set; }

        [Inject]
        public ConcedForPlayerSignal ConcedeSignal { private get; set; }

        [Inject]
        public ShowGenericYesNoMessageBoxSignal ShowGenericYesNoMessageBoxSignal { private get; set; }

        public override void OnRegister ()
        {
            View.BackButtonDetector.AddListener (ButtonLaunchDetected);
        }

        void ButtonLaunchDetected ()
        {
            HandledByLegacyChainOfResponsibility ();

            BbSignal.Dispatch ();
        }

        public override void OnRemove ()
        {
            View.BackButtonDetector.RemoveListener (ButtonLaunchDetected);
        }

        void HandledByLegacyChainOfResponsibility ()
        {
            // A Draper Client handler, when one exists, takes the press ahead of the social
            // service and every screen.
            if (HandleDraperClient ())
                return;
            if (SocialService.HandleAndroidBackButton ())
                return;


            ScreenRequest screenRequest = ScreenLoader.GetTopScreen ();

            // When GetTopScreen returns null, the search falls back to the object named
            // ApplicationRoot.
            var rootGameObject = screenRequest == null ?
                GameObject.Find ("ApplicationRoot") :
                screenRequest.RootGameObject;

            if (rootGameObject == null)
                return;
            // An open expanding picker is collapsed instead of running the screen's handler, so
            // that press does not also navigate.
            if (HandleExpanderView (rootGameObject))
                return;

            // Only the first handler found under the root is used.
            var bbHandler = rootGameObject.GetComponentInChildren<AndroidBackButtonHandler> ();

            if (bbHandler == null)
                return;

            HandleBackButtonHandler (bbHandler);
        }

        /// <summary>
        /// Asks for confirmation before leaving. It offers to concede when the settings button view
        /// allows it, and otherwise offers to exit by minimizing. Nothing is shown if
        /// ApplicationRoot or its ShowSettingsButtonView is missing.
        /// </summary>
        void PromptConcedeDialog ()
        {
            GameObject rootGameObject = GameObject.Find ("ApplicationRoot");
            if (rootGameObject == null)
                return;
            ShowSettingsButtonView showSettingsView = rootGameObject.GetComponentInChildren<ShowSettingsButtonView> ();
            if (showSettingsView == null)
                return;

            // The exit prompt is the default. It is replaced by the concede prompt when
            // GetCanConcede is true, so Yes then dispatches ConcedeSignal instead of minimizing.
            var messageBoxParams = BuildMessageBoxParams (MinimizeApp, "EXIT_CONFIRM_MESSAGE", "WantToExitConfirmScreen");

            if (showSettingsView.GetCanConcede ())
			{
                messageBoxParams = BuildMessageBoxParams (HandleMessageBoxYes, "CONCEDE_CONFIRM_MESSAGE", "MatchConcedeConfirmScreen");
			}

            ShowGenericYesNoMessageBoxSignal.Dispatch (messageBoxParams);
        }

        /// <summary>
        /// Both prompts share the Yes/No texts, a No action that does nothing and the Busy
        /// presence. Only the Yes action, message key and box name differ.
        /// </summary>
        GenericYesNoMessageBoxParameters BuildMessageBoxParams (Action handleMessageBoxYes, string messageText, string messageBoxName)
        {
            var messageBox = new GenericYesNoMessageBoxParameters { 
                MessageText = messageText,
                YesButtonText = "BUTTON_TEXT_YES",
                NoButtonText = "BUTTON_TEXT_NO",
                OnYesButtonTapped = handleMessageBoxYes,
                OnNoButtonTapped = NullDelegate,
                MessageBoxName = messageBoxName,
                Presence = HeroesPresenceKey.Busy
            };
            return messageBox;
        }

        void HandleMessageBoxYes ()
        {
            ConcedeSignal.Dispatch ();

            return;
        }

        /// <summary>
        /// Passed as the No action, so tapping No closes the box without further effect.
        /// </summary>
        void NullDelegate ()
        {
        }

        /// <summary>
        /// Returns true only when a picker exists under the root and is expanded. In that case it
        /// is collapsed and the press is consumed.
        /// </summary>
        bool HandleExpanderView (GameObject rootGameObject)
        {
            var expanderView = rootGameObject.GetComponentInChildren<ExpandingPickerView> ();

            if (expanderView == null)
                return false;

            if (!expanderView.GetIsExpanded ())
                return false;

            expanderView.Collapse ();
            return true;
        }

        /// <summary>
        /// Looks the object up by name on every press. Returns false when the object or its handler
        /// is absent, which lets the chain continue.
        /// </summary>
        bool HandleDraperClient ()
        {
            GameObject rootGameObject = GameObject.Find ("Draper Client");
            if (rootGameObject != null) {
                var bbHandler = rootGameObject.GetComponentInChildren<AndroidBackButtonHandler> ();
                if (bbHandler != null) {
                    HandleBackButtonHandler (bbHandler);
                    return true;
                }
            }
            return false;
        }

        void HandleBackButtonHandler (AndroidBackButtonHandler bbHandler)
        {
            // The handler's own callback runs first, whatever behaviour it selects below.
            bbHandler.OnBackButtonPressed.Invoke ();
            switch (bbHandler.BackButtonBehaviour) {
            case BackButtonBehaviour.MinimizeApp:
                MinimizeApp ();
                break;
            // ClosePopUp and GoToPreviousScreen both pop one screen from the loader.
            case BackButtonBehaviour.ClosePopUp:
                ScreenLoader.PopScreen ();
                break;
            case BackButtonBehaviour.GoToPreviousScreen:
                ScreenLoader.PopScreen ();
                break;

            case BackButtonBehaviour.PromptDeleteDialog:
                {
                    break;
                }
            // Pops back to the screen named on the handler.
            case BackButtonBehaviour.PopToScreenName:
                ScreenLoader.PopToScreen (bbHandler.ScreenName);
                break;

            case BackButtonBehaviour.ConcedeGame:
                PromptConcedeDialog ();
                break;
            }
        }

        void MinimizeApp ()
        {
            MinimizeAndroidAppSignal.Dispatch ();
        }
    }

    /// <summary>
    /// Broadcast once per detected press, after the handler chain has run.
    /// </summary>
    public class BackButtonSignal : Signal
    {
    }
}
