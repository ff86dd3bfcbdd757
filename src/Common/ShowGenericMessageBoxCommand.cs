/*
 * The box's parameters reach its view only in the prefab-instantiated callback, after the
 * asynchronous overlay has created the prefab. They are handed over as they are, with no text
 * translated here.
 */
using BravoNor.Application;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// Overlays the one-button message box; ShowBackground fades the screens behind it.
    /// </summary>
    public class ShowGenericMessageBoxCommand : HeroesCommand
    {
        public const string PREFAB_PATH = "Prefabs/UI/GenericMessageBox";

        [Inject]
        public GenericMessageBoxParameters Parameters { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.Name = ScreenName.GENERIC_MSG_BOX;
            Screen.PrefabPaths.Add(PREFAB_PATH);
            // Without ShowBackground, UseFade stays false and FadeAlpha stays null, so the screen
            // asks the loader for no fade.
            Screen.ScreenConfig = new ScreenConfig { UseFade = Parameters.ShowBackground };
            // The signal is replaced before the handler is added, so this handler is its only
            // listener.
            Screen.PrefabInstantiatedSignal = new Signal<string, GameObject>();
            Screen.PrefabInstantiatedSignal.AddListener(HandlePrefabInstantiated);
            ScreenLoader.OverlayScreenAsync(Screen);
        }

        private void HandlePrefabInstantiated(string path, GameObject instance)
        {
            instance.GetComponent<GenericMessageBoxView>().SetParameters(Parameters);
        }
    }
}
