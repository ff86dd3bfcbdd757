/*
 * A command that builds the superpower stack overlay request, with its prefab, a name used later
 * to pop it, the view data and a darker fade. It then overlays the screen with the blocking call
 * instead of the async one.
 */
using BravoNor.Application;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.UI
{
    public class ShowSuperpowerStackScreenCommand : HeroesCommand
    {
        [Inject] public SuperpowerStackViewData Data { private get; set; }
        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public SuperpowerStackScreenRequest Screen { private get; set; }

        public override void Execute()
        {
            Screen.PrefabPaths.Add("Prefabs/UI/SuperpowerStackScreen");
            Screen.Name = "SuperpowerStack";
            Screen.Data = Data;
            // A new ScreenConfig replaces any existing one, so only the fade settings given here
            // apply.
            Screen.ScreenConfig = new ScreenConfig
            {
                UseFade = true,
                FadeAlpha = ScreenConfig.DarkerFadeAlpha,
            };
            ScreenLoader.OverlayScreenBlocking(Screen);
        }
    }
}
