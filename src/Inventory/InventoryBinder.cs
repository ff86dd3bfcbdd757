/*
 * Registers the inventory, deck and collection-screen services, persisters and signals with the
 * injector, and maps inventory and screen signals to commands. BindInjections binds the inventory
 * holders, remote service and info providers, then calls BindDecks and BindScreens for the rest.
 * The full inventory and its pending delta live in two separate cross-context singletons, each
 * with its own persister. Inventory-changing signals are shared signal singletons, and
 * BindCommands hooks each to its command, so dispatching one from any context runs that command.
 */
using strange.extensions.command.api;
using strange.extensions.injector.api;
using BravoNor.Application;
using BravoNor.CardInspection;
using BravoNor.CollectionScreen;
using BravoNor.Common;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Services;
using BravoNor.DeckEditor;
using BravoNor.DeckEditor.Ftue;
using BravoNor.Decks;
using BravoNor.Game;
using BravoNor.HeroSelect;
using BravoNor.Identity;
using BravoNor.Tutorial;
using BravoNor.UI.DeckEditor;

namespace BravoNor.Inventory
{
    public class InventoryBinder : MvcsContextBinder
    {
        public InventoryBinder()
        {
        }

        /// <summary>
        /// Returns a fresh binder on every call; nothing is cached.
        /// </summary>
        public static InventoryBinder GetInstance()
        {
            return new InventoryBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            // Holds the full inventory. The delta holder below is a separate singleton of a
            // subclass, so the two never share an inventory object.
            injectionBinder.Bind<PlayerInventoryHolder>()
                .To<PlayerInventoryHolderImpl>().ToSingleton().CrossContext();

            // Holds only the changes not yet synced; PlayerInventoryDeltaHolderImpl.NeedsSync
            // reads it.
            injectionBinder.Bind<PlayerInventoryDeltaHolder>()
                .To<PlayerInventoryDeltaHolderImpl>().ToSingleton().CrossContext();

            // Every PlayerInventoryService consumer goes through RemotePlayerInventoryService; no
            // local implementation is bound here.
            injectionBinder.Bind<PlayerInventoryService>()
                .To<RemotePlayerInventoryService>().ToSingleton().CrossContext();

            // SilverCardsInfoProviderImpl takes its silver-set counts from the
            // PlayerCardsInfoProvider binding just below.
            injectionBinder.Bind<SilverCardsInfoProvider>()
                .To<SilverCardsInfoProviderImpl>().ToSingleton().CrossContext();

            // One InventoryBasedPlayerCardsInfoProvider serves every context, so its per-set card
            // cache is filled once and then shared.
            injectionBinder.Bind<PlayerCardsInfoProvider>()
                .To<InventoryBasedPlayerCardsInfoProvider>().ToSingleton().CrossContext();

            injectionBinder.Bind<CardSetCollectedCounterPlaceholderReplacer>()
                .ToSingleton().CrossContext();

            // The three inventory persisters differ only in file name, giving separate stored
            // copies for the full inventory, the pending delta and a sync in progress.
            injectionBinder.Bind<LocalPlayerInventoryPersister>()
                .ToSingleton().CrossContext();

            injectionBinder.Bind<LocalPlayerInventoryDeltaPersister>()
                .ToSingleton().CrossContext();

            injectionBinder.Bind<LocalPlayerInventorySyncPersister>()
                .ToSingleton().CrossContext();

            injectionBinder.Bind<Core.Data.PlayerInventoryDtoTranslator>()
                .ToSingleton().CrossContext();

            // Bound without To, each signal resolves to its own type as one shared instance, which
            // BindCommands hooks to a command.
            injectionBinder.Bind<AddCardsToLocalPlayerInventorySignal>()
                .ToSingleton().CrossContext();
            injectionBinder.Bind<AddCardsToLocalPlayerInventoryWithoutSettingDeltaSignal>()
                .ToSingleton().CrossContext();
            injectionBinder.Bind<AddHeroesToLocalPlayerInventorySignal>()
                .ToSingleton().CrossContext();
            injectionBinder.Bind<AddSilverToLocalPlayerInventorySignal>()
                .ToSingleton().CrossContext();
            injectionBinder.Bind<SpendSilverInLocalPlayerInventorySignal>()
                .ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerInventoryModifiedSignal>()
                .ToSingleton().CrossContext();
            injectionBinder.Bind<UnopenedPackCountChangedSignal>()
                .ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Common.AnimateGemIncreaseSignal>()
                .ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Common.AnimateSilverIncreaseSignal>()
                .ToSingleton().CrossContext();
            // Dispatched once per starting hero by InitializeNewUserInventoryCommand.
            injectionBinder.Bind<AddUnownedInitialCardsForHeroSignal>()
                .ToSingleton().CrossContext();

            // An inventory authored on a scene object reaches its holder view through this proxy.
            injectionBinder.Bind<AuthorableInventoryProxy>()
                .ToSingleton().CrossContext();
            injectionBinder.Bind<UnlockedHeroesSelector>()
                .To<InventoryBasedUnlockedHeroesSelector>().ToSingleton().CrossContext();

            // Deck and screen bindings go to helpers that take the same binder and bind the same
            // way.
            BindDecks(injectionBinder);
            BindScreens(injectionBinder);
        }

        /// <summary>
        /// Lays out deck storage like the inventory, with a holder, a delta holder and three
        /// persisters, and adds deck building, validation and theme helpers.
        /// </summary>
        private static void BindDecks(IInjectionBinder injectionBinder)
        {
            // One provider keeps the pending deck changes for both of its interfaces.
            injectionBinder.Bind<PlayerDeckProvider>().Bind<CustomDeckListProvider>()
                .To<LocalPlayerDeckProvider>().ToSingleton().CrossContext();
            // DecksHolderImpl and DecksDeltaHolderImpl are separate singletons, like the inventory
            // and its delta.
            injectionBinder.Bind<DecksHolder>().To<DecksHolderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<DecksDeltaHolder>().To<DecksDeltaHolderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<ISyncDecksSanitizer>().To<SyncDecksSanitizer>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalPlayerDecksPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalPlayerDecksDeltaPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalPlayerDecksSyncPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<RecentDeckHelper>().ToSingleton().CrossContext();
            injectionBinder.Bind<DeckListConverter>().ToSingleton().CrossContext();
            injectionBinder.Bind<DeckEditorDeckValidator>().ToSingleton().CrossContext();
            injectionBinder.Bind<AutoDeckBuilder>().ToSingleton().CrossContext();
            injectionBinder.Bind<AffinityCalculator>().ToSingleton().CrossContext();
            injectionBinder.Bind<DeckThemeProvider>().ToSingleton().CrossContext();
            // DeckDataService resolves to the JSON implementation; ConfigurableDeckDataService on
            // the next line is a separate singleton of its own.
            injectionBinder.Bind<DeckDataService>().To<JsonDeckDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<ConfigurableDeckDataService>().ToSingleton().CrossContext();
            // Its command, EnsureDeckExistsForHeroCommand, is bound in BindCommands.
            injectionBinder.Bind<EnsureDeckExistsForHeroSignal>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// Screens, their data providers and the deck editor controllers are made anew for each
        /// use; the screens' services and signals are shared.
        /// </summary>
        private static void BindScreens(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<DeckEditorController>().To<DeckEditorController>();
            injectionBinder.Bind<DeckEditorFtueFromScriptController>().To<DeckEditorFtueFromScriptController>();
            injectionBinder.Bind<PlayerDeckDeckEditorDataProvider>().To<PlayerDeckDeckEditorDataProvider>();
            injectionBinder.Bind<FtueDeckEditorDataProvider>().To<FtueDeckEditorDataProvider>();
            injectionBinder.Bind<DeckEditorLoadableScreen>().To<DeckEditorLoadableScreen>();
            injectionBinder.Bind<CardInspectionOverlayLoadableScreen>().To<CardInspectionOverlayLoadableScreen>();
            injectionBinder.Bind<HeroDescriptionLoadableScreen>().To<HeroDescriptionLoadableScreen>();
            injectionBinder.Bind<CardColorDescriptionLoadableScreen>().To<CardColorDescriptionLoadableScreen>();
            injectionBinder.Bind<CardTextSearch>().ToSingleton().CrossContext();
            injectionBinder.Bind<ViewConfigurator>().ToSingleton().CrossContext();
            injectionBinder.Bind<KeywordAbilityInfoProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<DismissCardInspectionSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowCardInspectionOverlaySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowDeckEditorForPlayerDeckSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowDeckEditorSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowDeckEditorFtueSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowCollectionScreenSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowHeroDescriptionSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowCardColorDescriptionSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowTutorialSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<FinalizeHeroSelectionSignal>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// Each signal below runs exactly one command when dispatched, except an inventory change,
        /// which is also saved.
        /// </summary>
        public override void BindCommands(ICommandBinder commandBinder)
        {
            commandBinder.Bind<AddCardsToLocalPlayerInventorySignal>()
                .To<AddCardsToLocalPlayerInventoryCommand>();
            commandBinder.Bind<AddCardsToLocalPlayerInventoryWithoutSettingDeltaSignal>()
                .To<AddCardsToLocalPlayerInventoryWithoutSettingDeltaCommand>();
            commandBinder.Bind<AddHeroesToLocalPlayerInventorySignal>()
                .To<AddHeroesToLocalPlayerInventoryCommand>();
            commandBinder.Bind<AddSilverToLocalPlayerInventorySignal>()
                .To<AddSilverToLocalPlayerInventoryCommand>();
            // SpendSilverInLocalPlayerInventoryCommand receives the signal's int as its injected
            // amount.
            commandBinder.Bind<SpendSilverInLocalPlayerInventorySignal>()
                .To<SpendSilverInLocalPlayerInventoryCommand>();
            // CheckQuestInventoryCommand runs before the save. The save writes only when the
            // holder has an inventory marked dirty, so a change that was never marked is not
            // persisted here.
            commandBinder.Bind<PlayerInventoryModifiedSignal>()
                .To<CheckQuestInventoryCommand>()
                .To<SaveLocalPlayerInventoryCommand>();
            commandBinder.Bind<AddUnownedInitialCardsForHeroSignal>()
                .To<AddUnownedInitialCardsForHeroCommand>();

            // SyncDecksSignal is bound for injection in IdentityBinder; only its command is bound
            // here.
            commandBinder.Bind<SyncDecksSignal>().To<SyncDecksCommand>();
            commandBinder.Bind<EnsureDeckExistsForHeroSignal>().To<EnsureDeckExistsForHeroCommand>();
            commandBinder.Bind<ShowDeckEditorSignal>().To<ShowDeckEditorCommand>();
            commandBinder.Bind<ShowDeckEditorForPlayerDeckSignal>().To<ShowDeckEditorForPlayerDeckCommand>();
            commandBinder.Bind<ShowDeckEditorFtueSignal>().To<ShowDeckEditorFtueCommand>();
            commandBinder.Bind<ShowCollectionScreenSignal>().To<ShowCollectionScreenCommand>();
            commandBinder.Bind<ShowCardInspectionOverlaySignal>().To<ShowCardInspectionOverlayCommand>();
            commandBinder.Bind<ShowHeroDescriptionSignal>().To<ShowHeroDescriptionCommand>();
            commandBinder.Bind<ShowCardColorDescriptionSignal>().To<ShowCardColorDescriptionCommand>();
            commandBinder.Bind<ShowTutorialSignal>().To<ShowTutorialCommand>();
            commandBinder.Bind<FinalizeHeroSelectionSignal>().To<FinalizeHeroSelectionCommand>();
        }
    }
}
