/*
 * Mediator that fills the settings screen when it registers: the in-game flag, the player identity
 * and the bundle version. It also turns off touch detection while the screen is registered. A
 * close-screen signal is handled by finding a PopScreensButtonView among the screen's children and
 * pressing it, so closing reuses that button's behaviour.
 */
namespace BravoNor.SettingsScreen
{
    using Application;
    using strange.extensions.mediation.impl;
    using UI;

    public class SettingsScreenViewMediator : Mediator
    {
        [Inject]
        public Game.GameConfig GameConfig { get; set; }
        
        [Inject]
        public Identity.IdentityProvider IdentityProvider { get; set; }

        [Inject]
        public SettingsScreenView View { get; set; }
        
        [Inject]
        public CloseSettingsScreenSignal CloseSettingsScreenSignal { get; set; }

        [Inject]
        public InputNotifierState InputNotifierState { get; set; }
        

        public override void OnRegister()
        {
            this.View.SetForInGame(this.GameConfig.IsGameInProgress);
            this.View.SetPlayerIdText(this.IdentityProvider.GetIdentity());
            this.View.SetBuildVersionText(CurrentBundleVersion.Version);

            this.CloseSettingsScreenSignal.AddListener(this.HandleCloseScreen);

            // OnRemove sets this back to true, and the two must stay paired, or touch detection
            // stays off after the screen is gone.
            InputNotifierState.AllowTouchDetection = false;
        }

        public override void OnRemove()
        {
            this.CloseSettingsScreenSignal.RemoveListener(this.HandleCloseScreen);
            InputNotifierState.AllowTouchDetection = true;
        }

        private void HandleCloseScreen()
        {
            // Unity's null check also catches a game object that is already destroyed, so a late
            // signal does nothing.
            if (this.gameObject == null)
            {
                return;
            }

            var popButton = this.gameObject.GetComponentInChildren<Game.PopScreensButtonView>();
            if (popButton != null)
            {
                popButton.HandleButtonPressed();
            }
        }
    }
}
