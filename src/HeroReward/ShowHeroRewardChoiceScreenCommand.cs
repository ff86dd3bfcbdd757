/*
 * Overlays the hero reward choice screen and hands the injected config to its view. A listener on
 * a new PrefabInstantiatedSignal finds HeroRewardChoiceView on the instance and sets its Config.
 * The view reads Config after its Start, so it must be set by then.
 */
using BravoNor.Application;
using BravoNor.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.HeroReward
{
    public class ShowHeroRewardChoiceScreenCommand : HeroesCommand
    {
        [Inject]
        public HeroRewardChoiceConfig Config { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.Name = "HeroRewardChoice";
            Screen.PrefabPaths.Add("Prefabs/UI/HeroReward/HeroRewardChoice");
            // A fresh signal replaces any listeners the injected screen's signal already had.
            Screen.PrefabInstantiatedSignal = new Signal<string, GameObject>();
            Screen.PrefabInstantiatedSignal.AddListener((path, instance) =>
            {
                HeroRewardChoiceView view = instance.GetComponent<HeroRewardChoiceView>();
                if (view != null)
                {
                    view.Config = Config;
                }
            });
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }
}
