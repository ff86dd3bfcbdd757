using strange.extensions.command.api;
using strange.extensions.injector.api;
using BravoNor.Application;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Registers the inventory services, persisters, signals and commands.
    /// </summary>
    public class InventoryBinder : MvcsContextBinder
    {
        public InventoryBinder()
        {
        }

        public static InventoryBinder GetInstance()
        {
            return new InventoryBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            // The live inventory and the pending delta are separate singletons, so the delta holds
            // only the changes not yet synced.
            injectionBinder.Bind<PlayerInventoryHolder>()
                .To<PlayerInventoryHolderImpl>().ToSingleton().CrossContext();

            injectionBinder.Bind<PlayerInventoryDeltaHolder>()
                .To<PlayerInventoryDeltaHolderImpl>().ToSingleton().CrossContext();

            injectionBinder.Bind<PlayerInventoryService>()
                .To<RemotePlayerInventoryService>().ToSingleton().CrossContext();

            injectionBinder.Bind<SilverCardsInfoProvider>()
                .To<SilverCardsInfoProviderImpl>().ToSingleton().CrossContext();

            injectionBinder.Bind<PlayerCardsInfoProvider>()
                .To<InventoryBasedPlayerCardsInfoProvider>().ToSingleton().CrossContext();

            // Bindings with no To map the type to itself as a shared singleton.
            injectionBinder.Bind<CardSetCollectedCounterPlaceholderReplacer>()
                .ToSingleton().CrossContext();

            injectionBinder.Bind<LocalPlayerInventoryPersister>()
                .ToSingleton().CrossContext();

            injectionBinder.Bind<LocalPlayerInventoryDeltaPersister>()
                .ToSingleton().CrossContext();

            injectionBinder.Bind<LocalPlayerInventorySyncPersister>()
                .ToSingleton().CrossContext();

            injectionBinder.Bind<Core.Data.PlayerInventoryDtoTranslator>()
                .ToSingleton().CrossContext();

            // Inventory signals are shared singletons so that dispatches from any context reach
            // the commands bound below.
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
            injectionBinder.Bind<AddUnownedInitialCardsForHeroSignal>()
                .ToSingleton().CrossContext();
        }

        /// <summary>
        /// Each signal below runs exactly one command when dispatched.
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
            commandBinder.Bind<SpendSilverInLocalPlayerInventorySignal>()
                .To<SpendSilverInLocalPlayerInventoryCommand>();
            // Every inventory change triggers a check of quest progress.
            commandBinder.Bind<PlayerInventoryModifiedSignal>()
                .To<CheckQuestInventoryCommand>();
            commandBinder.Bind<AddUnownedInitialCardsForHeroSignal>()
                .To<AddUnownedInitialCardsForHeroCommand>();
        }
    }
}
