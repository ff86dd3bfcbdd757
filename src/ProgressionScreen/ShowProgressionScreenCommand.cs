/*
 * Picks the faction's most recent valid deck, then asks the screen loader to swap in the
 * progression screen prefab. Loading is asynchronous, so the command keeps itself alive across the
 * load. It is let go only after the instantiated prefab has been given its deck widget and a
 * deck-selection refresh has been dispatched.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.ProgressionScreen
{
    /// <summary>
    /// Shows the campaign maps of a faction with its most recent valid deck chosen for play. The
    /// screen's deck widget is made once the screen's prefab is there.
    /// </summary>
    public class ShowProgressionScreenCommand : HeroesCommand
    {
        public const string PREFAB_PATH = "Prefabs/UI/ProgressionScreen";

        [Inject]
        public FactionType Faction { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public SelectedDeckProvider SelectedDeckProvider { private get; set; }

        [Inject]
        public DeckWidgetFactory DeckWidgetFactory { private get; set; }

        [Inject]
        public RefreshDeckSelectionSignal RefreshDeckSelectionSignal { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            // Release is called only in HandlePrefabInstantiated, so the command lives until the
            // prefab has been instantiated.
            Retain();
            // The deck is chosen into the shared player selection data before the screen exists.
            SelectedDeckProvider.SelectMostRecentValidDeck(GameConfig.PlayerSelectionData, Faction);

            Screen.Name = Faction == FactionType.Plants ? ScreenName.PLANT_PROGRESSION : ScreenName.ZOMBIE_PROGRESSION;
            Screen.PrefabPaths.Add(PREFAB_PATH);
            Screen.ScreenConfig = new ScreenConfig { HudConfig = TopHudConfig.VisibleConfig };
            // A new signal is made on each run, so AddOnce ties this command's handler to this one
            // load.
            Screen.PrefabInstantiatedSignal = new strange.extensions.signal.impl.Signal<string, GameObject>();
            Screen.PrefabInstantiatedSignal.AddOnce(HandlePrefabInstantiated);
            ScreenLoader.ReplaceScreenAsync(Screen);
        }

        private void HandlePrefabInstantiated(string prefabPath, GameObject instance)
        {
            // The prefab root is expected to carry a ProgressionScreenView. The widget is created
            // before the refresh is dispatched.
            instance.GetComponent<ProgressionScreenView>().CreateDeckWidget(DeckWidgetFactory);
            RefreshDeckSelectionSignal.Dispatch();
            Release();
        }
    }
}
