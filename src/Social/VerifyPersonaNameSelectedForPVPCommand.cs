/*
 * Gates entry to PVP on the user having set a persona name. When the social service is
 * kill-switched, the check is skipped and PVP is validated directly. Otherwise the command checks
 * network connectivity and then shows either the validated signal or the name selector.
 */
using BravoNor.Application;
using BravoNor.PVP;
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class VerifyPersonaNameSelectedForPVPCommand : HeroesCommand
    {
        [Inject]
        public SocialService SocialService { private get; set; }

        [Inject]
        public ShowPersonaNameSelectorSignal ShowPersonaNameSelectorSignal { private get; set; }

        [Inject]
        public ShowPVPValidatedSignal ShowPVPValidatedSignal { private get; set; }

        public override void Execute()
        {
            if (!SocialService.IsKillSwitched())
            {
                // Retain keeps the command alive until one of the asynchronous connectivity
                // callbacks runs. Both callbacks call Release, so neither path leaves the command
                // retained.
                Retain();
                SocialService.CheckNetworkConnectivity(OnConnected, OnConnectionFailed);
            }
            else
            {
                ShowPVPValidatedSignal.Dispatch();
            }
        }

        private void OnConnected()
        {
            if (SocialService.HasPersonaNameBeenSetByUser())
            {
                ShowPVPValidatedSignal.Dispatch();
            }
            else
            {
                // Hands the validated signal to the selector instead of dispatching it here.
                ShowPersonaNameSelectorSignal.Dispatch(ShowPVPValidatedSignal);
            }
            
            this.Release();
        }

        private void OnConnectionFailed()
        {
            // On failure nothing is dispatched, so neither the selector nor the PVP screen
            // appears.
            this.Release();
        }
    }
}
