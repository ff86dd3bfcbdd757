/*
 * Wires the first-launch login prompt to the social service. A Login tap hides the buttons and
 * opens the identity settings screen. The buttons come back only when a login status arrives that
 * ends the attempt without a restart. A Play tap pops the prompt and then runs the callback the
 * view holds as its context. Every listener added in OnRegister is removed in OnRemove, so the
 * shared login-status signal stops reaching a removed view.
 */
using System;
using BravoNor.Common;
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Login opens the account screen and hides the buttons until the login ends; Play closes the
    /// prompt and goes on.
    /// </summary>
    public class InitialLoginPromptMediator : Mediator
    {
        [Inject]
        public InitialLoginPromptView View { private get; set; }

        [Inject]
        public SocialService SocialService { private get; set; }

        [Inject]
        public SocialLoginStatusChangedSignal SocialLoginStatusChangedSignal { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        public override void OnRegister()
        {
            View.OnLoginTappedSignal.AddListener(HandleLoginTapped);
            View.OnPlayTappedSignal.AddListener(HandlePlayTapped);
            SocialLoginStatusChangedSignal.AddListener(HandleLoginStatusChanged);
        }

        public override void OnRemove()
        {
            View.OnLoginTappedSignal.RemoveListener(HandleLoginTapped);
            View.OnPlayTappedSignal.RemoveListener(HandlePlayTapped);
            SocialLoginStatusChangedSignal.RemoveListener(HandleLoginStatusChanged);
        }

        private void HandleLoginTapped()
        {
            // Hiding the buttons first keeps Login and Play from being tapped again while the
            // account screen is up.
            View.SetButtonVisibility(false);
            SocialService.ShowIdentitySettingsScreen(true);
        }

        /// <summary>
        /// A login that failed or found nothing to reconcile gives the choice back.
        /// </summary>
        private void HandleLoginStatusChanged(SocialLoginStatus status)
        {
            // Any other status leaves the buttons hidden.
            if (status == SocialLoginStatus.ExternalAuthenticatorFailedOrClosed
                || status == SocialLoginStatus.UserLoggedInNoConflictsFound
                || status == SocialLoginStatus.ConflictResolvedNoRestartNeeded)
            {
                View.SetButtonVisibility(true);
            }
        }

        private void HandlePlayTapped()
        {
            Action onPlay = View.GetContext();
            ScreenLoader.PopScreen();
            // With a null context the prompt just closes and nothing else runs.
            if (onPlay != null)
            {
                onPlay();
            }
        }
    }
}
