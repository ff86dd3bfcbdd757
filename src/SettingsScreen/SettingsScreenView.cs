/*
 * Settings screen view that switches between a settings tab and a help tab. It hides the
 * non-settings tab buttons during a game and fills the player id and build version labels.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.SettingsScreen
{
    public class SettingsScreenView : View
    {
        public TextMeshProUGUI PlayerIdText;

        public TextMeshProUGUI BuildVersionText;

        public GameObject SettingsTab;

        public GameObject HelpTab;

        public List<GameObject> NotSettingsTabButtons;

        private List<GameObject> Tabs;

        protected override void Awake()
        {
            // The tab list is built in Awake from the two inspector references, then the settings
            // tab is shown so the screen opens on it.
            Tabs = new List<GameObject>
            {
                SettingsTab,
                HelpTab,
            };
            OnSettingsButtonTapped();
        }

        public void OnSettingsButtonTapped()
        {
            ShowOnlyTab(SettingsTab);
        }

        public void OnHelpButtonTapped()
        {
            ShowOnlyTab(HelpTab);
        }

        private void ShowOnlyTab(GameObject activeTab)
        {
            foreach (var tab in Tabs)
            {
                // A tab stays active only if it is the one requested, so the other tab is hidden.
                tab.SetActive(activeTab == tab);
            }
        }

        public void SetForInGame(bool isInGame)
        {
            foreach (var tabButton in NotSettingsTabButtons)
            {
                // True hides every listed button and false shows them all.
                tabButton.SetActive(!isInGame);
            }
        }

        public void SetPlayerIdText(string id)
        {
            // For example, id abc shows as "Player ID: abc".
            PlayerIdText.text = "Player ID: " + id;
        }

        public void SetBuildVersionText(string version)
        {
            // For example, version 1.2 shows as "v 1.2".
            BuildVersionText.text = "v " + version;
        }
    }
}
