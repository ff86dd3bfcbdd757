/*
 * Opens the quest screen as an overlay, or a ComingSoon screen when quests are disabled in the
 * settings. The chosen name sets both the screen name and its prefab path. A new signal placed on
 * the screen forwards its visibility to QuestScreenIsVisibleSignal, so listeners hear when either
 * screen becomes visible.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Social;
using BravoNor.UI;
using strange.extensions.signal.impl;

namespace BravoNor.Quests
{
    public class ShowQuestScreenCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public HeroesQuestSettings HeroesQuestSettings { private get; set; }

        [Inject]
        public QuestScreenIsVisibleSignal QuestScreenIsVisibleSignal { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            // Example: enabled gives the name QuestScreen and the prefab Prefabs/UI/QuestScreen;
            // disabled gives ComingSoon and Prefabs/UI/ComingSoon.
            var screenName = this.HeroesQuestSettings.IsQuestsEnabled() ? "QuestScreen" : "ComingSoon";
            var prefabPath = "Prefabs/UI/" + screenName;

            this.Screen.PrefabPaths.Add(prefabPath);

            this.Screen.Name = screenName;
            // The signal and its listener are set before the overlay request, so the listener is
            // in place when the screen reports that it is visible.
            this.Screen.OnVisibleSignal = new Signal();
            this.Screen.OnVisibleSignal.AddListener(HandleOnVisible);
            this.Screen.ScreenConfig = new ScreenConfig
                        {
                            HudConfig = new TopHudConfig
                            {
                                ShowChatIcon = false,
                                ShowSilverCount = true,
                                ShowGemCount = true,
                                DisallowInteraction = true
                            },
                            UseFade = true
                        };
            this.ScreenLoader.OverlayScreenAsync(Screen);
        }

        private void HandleOnVisible()
        {
            QuestScreenIsVisibleSignal.Dispatch();
        }
    }
}
