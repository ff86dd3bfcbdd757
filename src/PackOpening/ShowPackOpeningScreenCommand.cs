/*
 * Shows the pack opening overlay over the current screen and passes the injected
 * PackOpeningScreenConfig to the overlay's view as its prefab is instantiated.
 */
using BravoNor.Application;
using BravoNor.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.PackOpening
{
    public class ShowPackOpeningScreenCommand : HeroesCommand
    {
        public const string SCREEN_NAME = "PackOpening";

        [Inject]
        public PackOpeningScreenConfig Config { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.Name = SCREEN_NAME;
            Screen.PrefabPaths.Add("Prefabs/UI/PackOpening/PackOpeningOverlay");
            // The overlay gets its packs before it registers with the context.
            Screen.PrefabInstantiatedSignal = new Signal<string, GameObject>();
            Screen.PrefabInstantiatedSignal.AddListener((path, instance) =>
            {
                PackOpeningOverlayView view = instance.GetComponent<PackOpeningOverlayView>();
                // Other prefabs instantiated for the screen get no config.
                if (view != null)
                {
                    view.Config = Config;
                }
            });
            // Overlaying keeps the screen underneath; the overlay mediator pops the overlay when
            // done.
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }
}
