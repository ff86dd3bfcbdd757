/*
 * Overlays the error message box over a fade. Execute fills the injected screen with its name,
 * prefab path and config, then asks the ScreenLoader to load it asynchronously. When the prefab is
 * instantiated, the box's view gets the parameters and the translated message text.
 */
using BravoNor.Application;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Common
{
    public class ShowGenericErrorMessageBoxCommand : HeroesCommand
    {
        public const string PREFAB_PATH = "Prefabs/UI/GenericErrorMessageBox";

        [Inject]
        public GenericErrorMessageBoxParameters Parameters { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        public override void Execute()
        {
            Screen.Name = ScreenName.GENERIC_ERROR_MSG_BOX;
            Screen.PrefabPaths.Add(PREFAB_PATH);
            Screen.ScreenConfig = new ScreenConfig { UseFade = true };
            // The signal is replaced before the handler is added, so this command's handler is its
            // only listener when the prefab is instantiated.
            Screen.PrefabInstantiatedSignal = new Signal<string, GameObject>();
            Screen.PrefabInstantiatedSignal.AddListener(HandlePrefabInstantiated);
            ScreenLoader.OverlayScreenAsync(Screen);
        }

        private void HandlePrefabInstantiated(string path, GameObject instance)
        {
            instance.GetComponent<GenericErrorMessageBoxView>().SetParameters(Parameters, LocalizationMapper.TranslateString(Parameters.MessageText));
        }
    }
}
