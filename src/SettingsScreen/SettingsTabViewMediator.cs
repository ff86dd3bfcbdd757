/*
 * Mediator that sets up the settings tab once, on registration, from game state: the in-game flag,
 * whether the player can concede, and whether the accounts button is visible. Nothing is evaluated
 * again later.
 */
namespace BravoNor.SettingsScreen
{
    using Application;
    using AgeGate;
    using Common;
    using Game;
    using strange.extensions.command.api;
    using strange.extensions.mediation.impl;
    using UI;

    public class SettingsTabViewMediator : Mediator
    {
        [Inject]
        public GameConfig GameConfig { get; set; }
        
        [Inject]
        public GameConfigUtils GameConfigUtils { get; set; }

        [Inject]
        public SettingsTabView View { get; set; }

        [Inject]
        public AgeValidationService AgeValidationService { get; set; }

        [Inject]
        public SettingsScreenModel SettingsScreenModel { get; set; }

        public override void OnRegister()
        {
            this.View.SetForInGame(this.GameConfig.IsGameInProgress);  
            this.View.SetForConcede(this.GameConfigUtils.CanConcede());
            // The button shows only when the model flag is set and the age check passes;
            // ShowSettingsButtonView sets that flag when it opens settings over LandingScreen.
            this.View.SetAccountsInfoButtonVisible(SettingsScreenModel.ShowIdentitySettingsButton && AgeValidationService.IsAgeCompliant());
        }
    }
}
