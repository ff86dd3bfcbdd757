/*
 * Command that opens the persistent store on a requested tab, or only switches the tab if the
 * store is already visible. It records the top screen as the entry source. When the store is
 * neither visible nor loading, it configures the loadable screen with the store prefab, tutorial
 * prefabs if needed, HUD settings and an entry source. It then sets the model's loading and
 * waiting flags and loads the screen over, or in place of, the current one.
 */
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.UI;

namespace BravoNor.Store
{
    public class ShowStoreCommand : HeroesCommand
    {
        public ShowStoreCommand()
        {

        }

        [Inject]
        public Common.ScreenLoader ScreenLoader { private get; set;}

        [Inject]
        public StoreTab StoreTab { private get; set; }

        [Inject]
        public StoreTutorialModel StoreTutorialModel { private get; set; }

        [Inject]
        public StoreLoadableScreen Screen { private get; set; }

        [Inject]
        public PersistentStoreModel PersistentStoreModel { private get; set; }

        [Inject]
        public ShowStoreTabSignal ShowStoreTabSignal { private get; set; }

        [Inject]
        public LocalDataStore.LocalDataProvider LocalDataProvider { private get; set; }

        public override void Execute()
        {
            var backScreen = ScreenLoader.GetTopScreen().Name;
            // This is stored before the branches, so even a tab switch on an open store updates
            // the entry source.
            LocalDataProvider.GetLocalData().StoreEntrySource = backScreen;

            // A visible store only switches tabs. If the store is still loading, the request is
            // dropped, requested tab included.
            if (PersistentStoreModel.PersistentStoreVisible)
            {
                ShowStoreTabSignal.Dispatch(StoreTab);
            }
            else if (!PersistentStoreModel.IsLoading)
            {

                Screen.DefaultStoreTab = StoreTab;
                Screen.PrefabPaths.Add("Prefabs/UI/Store/PersistentStore");
                TryAddStoreTutorial(Screen);
                Screen.Name = "PersistentStore";
                Screen.ScreenConfig = new Common.ScreenConfig()
                {
                    HudConfig = new TopHudConfig()
                    {
                        ShowChatIcon = false,
                        ShowGemCount = true,
                        ShowSilverCount = true,
                        ShowQuestsMarker = false,
                        ShowSettingsButton = false
                    },
                    UseFade = true,
                    Presence = Social.HeroesPresenceKey.Store,
                };

                Screen.ScreenEntrySource = new UIBehaviorEntrySourceDecider().GetEntrySource(backScreen);

                PersistentStoreModel.IsLoading = true;
                // The mediator resets IsLoading on register, and the silver-pack command waits for
                // IsWaitingForOffers to become false.
                PersistentStoreModel.IsWaitingForOffers = true;
                
                if (backScreen == "LandingScreenStoreTutorial")
                {
                    // cover the current screen so we don't go back "into" the tutorial
                    ScreenLoader.ReplaceScreenAsync(Screen);
                }
                else
                {
                    ScreenLoader.OverlayScreenAsync(Screen);
                }
            }
        }

        private void TryAddStoreTutorial(StoreLoadableScreen screen)
        {
            if(StoreTutorialModel.ShouldShowStoreTutorial())
            {
                // When the tutorial is shown it forces the Packs tab, overriding the tab requested
                // just before this call.
                screen.DefaultStoreTab = StoreTab.Packs;
                screen.PrefabPaths.Add("Prefabs/FTUE/CrazyDave");
                screen.PrefabPaths.Add("Prefabs/FTUE/StoreTutorial");
            }
        }
    }
}
