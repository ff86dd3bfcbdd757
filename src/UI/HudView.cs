/*
 * Holds the top HUD's chat icon, gem and silver counters, quest button and settings button. It
 * also records that the application is quitting, so the mediator can skip applying configs from
 * then on.
 */
using strange.extensions.mediation.impl;
using BravoNor.Common;
using BravoNor.Quests;
using BravoNor.Social;
using BravoNor.SettingsScreen;
using UnityEngine;

namespace BravoNor.UI
{
    public class HudView : View
    {
        public ChatHudIconView ChatIconView;
        public GemCounterView GemCounterView;
        public SilverCounterView SilverCounterView;
        public QuestButtonView QuestButtonView;
        public ShowSettingsButtonView SettingsButton;

        public bool IsQuitting { get; set; }

        private void OnApplicationQuit()
        {
            IsQuitting = true;
        }
    }
}
