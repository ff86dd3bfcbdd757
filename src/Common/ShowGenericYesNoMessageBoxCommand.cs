/*
 * Execute fills the injected screen with a name, the yes/no prefab and a faded config that carries
 * the parameters' presence, then overlays it asynchronously. When the prefab is instantiated, the
 * view gets the parameters plus the translated message and button texts.
 */
using BravoNor.Application;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// Overlays the yes/no box over a fade, under the parameters' MessageBoxName when one is given.
    /// </summary>
    public class ShowGenericYesNoMessageBoxCommand : HeroesCommand
    {
        public const string PREFAB_PATH = "Prefabs/UI/GenericYesNoMessageBox";
        public const string DEFAULT_SCREEN_NAME = "GenericYesNoMessageBox";

        [Inject]
        public GenericYesNoMessageBoxParameters Parameters { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        public override void Execute()
        {
            // A null or empty MessageBoxName falls back to DEFAULT_SCREEN_NAME; for example, a
            // null name opens the box as the screen GenericYesNoMessageBox.
            Screen.Name = string.IsNullOrEmpty(Parameters.MessageBoxName) ? DEFAULT_SCREEN_NAME : Parameters.MessageBoxName;
            Screen.PrefabPaths.Add(PREFAB_PATH);
            // Presence is copied into the config, so the loader reports it while the box is up.
            Screen.ScreenConfig = new ScreenConfig { UseFade = true, Presence = Parameters.Presence };
            Screen.PrefabInstantiatedSignal = new Signal<string, GameObject>();
            Screen.PrefabInstantiatedSignal.AddListener(HandlePrefabInstantiated);
            ScreenLoader.OverlayScreenAsync(Screen);
        }

        private void HandlePrefabInstantiated(string path, GameObject instance)
        {
            // All three texts go through TranslateString at instantiation time, not when Execute
            // runs.
            instance.GetComponent<GenericYesNoMessageBoxView>().SetParameters(Parameters,
                LocalizationMapper.TranslateString(Parameters.MessageText),
                LocalizationMapper.TranslateString(Parameters.YesButtonText),
                LocalizationMapper.TranslateString(Parameters.NoButtonText));
        }
    }
}
