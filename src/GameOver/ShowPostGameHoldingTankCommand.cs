/*
 * Command that builds a "PostGameHoldingTank" screen from the EmptyOverlay prefab with no fade, a
 * hidden HUD and Busy presence, then asks the loader to pop to the "Game" screen and replace it
 * with this one.
 */
using System;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Social;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    public class ShowPostGameHoldingTankCommand : HeroesCommand
    {
        [Inject]
        public Action OnShownAction { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.Name = "PostGameHoldingTank";
            Screen.ScreenConfig = new ScreenConfig
                {
                    UseFade = false,
                    HudConfig = BravoNor.UI.TopHudConfig.HiddenConfig,
                    Presence = HeroesPresenceKey.Busy
                };
            Screen.PrefabPaths.Add("Prefabs/UI/EmptyOverlay");

            // A fresh Signal per execution means the injected OnShownAction is the only listener
            // added to this screen's OnVisibleSignal.
            Screen.OnVisibleSignal = new Signal();
            Screen.OnVisibleSignal.AddListener(OnShownAction);

            ScreenLoader.PopToScreenThenReplaceAndMaintainAsync("Game", Screen);
        }
    }
}
