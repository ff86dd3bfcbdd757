/*
 * Settings tab view with setters that toggle its option groups. Out-of-game options are hidden
 * while a game runs, in-game options show only when conceding is allowed, and the accounts
 * button's state is passed through.
 */
namespace BravoNor.SettingsScreen
{
    using strange.extensions.mediation.impl;
    using UI;
    using UnityEngine;

    public class SettingsTabView : View 
    {    
        public GameObject InGameOptions;
        public GameObject OutOfGameOptions;
        public GameObject AndriodOnlyOptions;
        public AccountInfoButtonView AccountsInfoButton;

        public void SetForInGame(bool isInGame)
        {
            this.OutOfGameOptions.SetActive(!isInGame);
        }

        public void SetForConcede(bool showConcede)
        {
            this.InGameOptions.SetActive(showConcede);
        }

        public void SetAccountsInfoButtonVisible(bool isVisible)
        {
            AccountsInfoButton.SetButtonState(isVisible);
        }
    }
}
