/*
 * Runs the Game Center login flow as a retained command, listening for login success or failure,
 * an identity conflict, and fetched data for identity reconciliation. Retain keeps the command
 * alive past OnExecute. Each outcome ends in Release: authenticated by Game Center, offline, login
 * failure, no conflict, or reconciliation data fetched. Handlers unregister the listeners they no
 * longer need before releasing.
 */
using BravoNor.Application;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Social;

namespace BravoNor.GameCenter
{
    public class StartGameCenterAuthenticationCommand : TimedCommand
    {
        [Inject] public SocialService HeroesSocialService { private get; set; }
        [Inject] public OnLookUpDataForIdentityReconciliationCompletedSignal OnLookUpDataForIdentityReconciliationSignal { private get; set; }

        protected override void OnExecute()
        {
            // Retain comes before any listener is added, so the command is already held if a
            // callback runs and releases during StartGameCenterLoginFlow.
            Retain();

            IxlaRiaLog.Log("StartGameCenterAuthenticationCommand Execute");
            HeroesSocialService.AddGameCenterLoginListeners(new System.Action(LoginToGameCenterSucceeded), new System.Action(LoginToGameCenterFailed));
            HeroesSocialService.AddIdentityConflictListener(new System.Action<bool>(OnIdentityConflict));
            OnLookUpDataForIdentityReconciliationSignal.AddListener(new System.Action<IdentityDataSet>(OnLookUpDataForIdentityReconciliationFetched));
            HeroesSocialService.StartGameCenterLoginFlow();
        }

        private void LoginToGameCenterSucceeded()
        {
            IxlaRiaLog.Log("StartGameCenterAuthenticationCommand LoginToGameCenterSucceeded");
            // Each removal wraps the method in a new delegate. C# delegates over the same target
            // and method compare equal, so this matches the ones added in OnExecute wherever
            // removal compares by equality.
            HeroesSocialService.RemoveGameCenterLoginListeners(new System.Action(LoginToGameCenterSucceeded), new System.Action(LoginToGameCenterFailed));
            // If login succeeded but Game Center did not authenticate the persona and the player
            // is online, the command stays retained and waits for the conflict or reconciliation
            // callbacks.
            if (HeroesSocialService.WasPersonaAuthenticatedByGameCenter)
            {
                IxlaRiaLog.Log("StartGameCenterAuthenticationCommand WasAuthenticatedByGameCenter");
                HeroesSocialService.RemoveIdentityConflictListener(new System.Action<bool>(OnIdentityConflict));
                OnLookUpDataForIdentityReconciliationSignal.RemoveListener(new System.Action<IdentityDataSet>(OnLookUpDataForIdentityReconciliationFetched));
                Release();
            }
            // We also need to release the command if the player is offline, because PersonaAuthenticatedByGameCenter will never become true.
            else if (HeroesSocialService.IsOffline())
            {
                ReleaseCommandAndCleanUpIfPlayerIsOffline();
            }
        }

        private void ReleaseCommandAndCleanUpIfPlayerIsOffline()
        {
            IxlaRiaLog.LogWarning("StartGameCenterAuthenticationCommand ReleaseCommandAndCleanUpIfPlayerIsOffline");
            HeroesSocialService.RemoveIdentityConflictListener(new System.Action<bool>(OnIdentityConflict));
            OnLookUpDataForIdentityReconciliationSignal.RemoveListener(new System.Action<IdentityDataSet>(OnLookUpDataForIdentityReconciliationFetched));
            Release();
        }

        /// <summary>
        /// Failure ends the flow, so every listener added in OnExecute is removed before Release.
        /// </summary>
        private void LoginToGameCenterFailed()
        {
            IxlaRiaLog.LogError("StartGameCenterAuthenticationCommand LoginToGameCenterFailed");
            HeroesSocialService.RemoveGameCenterLoginListeners(new System.Action(LoginToGameCenterSucceeded), new System.Action(LoginToGameCenterFailed));
            HeroesSocialService.RemoveIdentityConflictListener(new System.Action<bool>(OnIdentityConflict));
            OnLookUpDataForIdentityReconciliationSignal.RemoveListener(new System.Action<IdentityDataSet>(OnLookUpDataForIdentityReconciliationFetched));
            Release();
        }

        private void OnIdentityConflict(bool identityConflicted)
        {
            IxlaRiaLog.LogWarning("StartGameCenterAuthenticationCommand OnIdentityConflict: " + identityConflicted);
            HeroesSocialService.RemoveIdentityConflictListener(new System.Action<bool>(OnIdentityConflict));

            // A conflict keeps the command retained and allows the reconciliation screen; the
            // command is released when reconciliation data arrives. No conflict releases at once.
            if (identityConflicted)
            {
                HeroesSocialService.SetAllowIdentityReconciliationScreen(true);
            }
            else
            {
                Release();
            }
        }

        /// <summary>
        /// Fetched data ends the flow whether or not a conflict was reported first.
        /// </summary>
        private void OnLookUpDataForIdentityReconciliationFetched(IdentityDataSet identityDataSet)
        {
            IxlaRiaLog.Log("StartGameCenterAuthenticationCommand OnLookUpDataForIdentityReconciliationFetched: ");
            OnLookUpDataForIdentityReconciliationSignal.RemoveListener(new System.Action<IdentityDataSet>(OnLookUpDataForIdentityReconciliationFetched));
            Release();
        }
    }
}
