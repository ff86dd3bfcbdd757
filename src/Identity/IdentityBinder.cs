/*
 * Registers the identity, user, server-sync and identity-reconciliation services and signals with
 * the injector, and maps their signals to commands. BindInjections picks the editor or Nimble
 * identity finder, then binds everything else the same way on every platform. Nearly every binding
 * is a cross-context singleton, so all contexts share one instance. BindCommands wires each signal
 * to the commands run when it is dispatched. Several "online required" signals first hide the
 * network request spinner and then show their message, so the spinner never stays over that
 * message.
 */
using BravoNor.Application;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Identity;
using BravoNor.NetworkRequest;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.Identity
{
    public class IdentityBinder : MvcsContextBinder
    {
        public IdentityBinder()
        {
        }

        /// <summary>
        /// Returns a fresh binder on every call; nothing is cached, so two calls give two separate
        /// instances.
        /// </summary>
        public static IdentityBinder GetInstance()
        {
            return new IdentityBinder();
        }

        /// <summary>
        /// Only the identity finder binding depends on the platform check; every other binding
        /// below is made the same way in the editor and on devices.
        /// </summary>
        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            //identity
            // The finder is picked by platform, as ApplicationBinder picks its platform bridge: the
            // editor has no Nimble identity and gets the editor finder.
            if (DefineReader.GetInstance().IsEditor())
            {
                // One UnityEditorIdentityFinderService singleton answers both
                // IdentityFinderService and AuthTokenProvider, so the auth token comes from the
                // same object that finds the identity.
                injectionBinder.Bind<IdentityFinderService>()
                    .Bind<AuthTokenProvider>()
                    .To<UnityEditorIdentityFinderService>().ToSingleton().CrossContext();
                injectionBinder.Bind<UnityEditorIdentityGenerator>().ToSingleton().CrossContext();
                injectionBinder.Bind<UnityEditorIdentityPersister>().ToSingleton().CrossContext();
                // Bound by value: the GameObject and its component are created right here, while
                // bindings are being made, and that one component is what every injection
                // receives.
                injectionBinder.Bind<UnityEditorIdentityProviderComponent>().ToValue(
                    new GameObject("UnityEditorIdentityProvider").AddComponent<UnityEditorIdentityProviderComponent>()).CrossContext();
            }
            else
            {
                injectionBinder.Bind<IdentityFinderService>()
                    .Bind<AuthTokenProvider>()
                    .To<NimbleIdentityFinderService>().ToSingleton().CrossContext();
            }
            // Both interfaces resolve to the one IdentityProvider instance, so code asking for
            // AuthedIdentityProvider sees the same identity state as code asking for
            // IdentityProvider.
            injectionBinder.Bind<IdentityProvider>()
                .Bind<AuthedIdentityProvider>()
                .To<IdentityProvider>().ToSingleton().CrossContext();
            // Conflict management and conflict resolution share one NimbleIdentityConflictManager
            // on every platform, the editor included.
            injectionBinder.Bind<IdentityConflictManager>()
                .Bind<IdentityConflictResolver>()
                .To<NimbleIdentityConflictManager>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerDataStoreLocator>()
                .To<PlayerDataStoreLocator>().ToSingleton().CrossContext();
            injectionBinder.Bind<ISerializationPlatform>().To<JsonSerializationPlatform>().ToSingleton().CrossContext();

            //user
            injectionBinder.Bind<UserService>().To<LocalUserService>().ToSingleton().CrossContext();
            injectionBinder.Bind<UserPersister>().To<UserPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<UserSyncPersister>().To<UserSyncPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<UserDeltaPersister>().To<UserDeltaPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<UserDeltaHolder>().To<UserDeltaHolder>().ToSingleton().CrossContext();
            injectionBinder.Bind<UserMigrationUtil>().ToSingleton().CrossContext();

            //user - legacy code upgrade for migration
            injectionBinder.Bind<NimbleNexus>().To<NimbleNexusWrapper>();

            //server sync
            injectionBinder.Bind<ISyncCoordinator>().To<ServerSyncCoordinator>().ToSingleton().CrossContext();
            // Signals are bound to their own type as singletons, so whoever dispatches and every
            // listener hold the same signal instance.
            injectionBinder.Bind<ServerSyncSet>().To<ServerSyncSet>().ToSingleton().CrossContext();
            injectionBinder.Bind<SyncDataCompleteSignal>().To<SyncDataCompleteSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PeriodicServerDataSyncer>().To<PeriodicServerDataSyncer>().ToSingleton().CrossContext();
            injectionBinder.Bind<OnlineRequiredForServerSyncSignal>().To<OnlineRequiredForServerSyncSignal>().ToSingleton().CrossContext();
            // These two spinner signals are bound for injection here but get no command in this
            // binder.
            injectionBinder.Bind<ShowScreenBlockingNetworkRequestSpinnerSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<HideScreenBlockingNetworkRequestSpinnerSignal>().ToSingleton().CrossContext();

            //server sync - sync driver signals
            injectionBinder.Bind<SyncUserSignal>().To<SyncUserSignal>().ToSingleton().CrossContext();
            // The sync driver signals bound here get their commands in BindCommands below.
            injectionBinder.Bind<SyncPlayerInventorySignal>().To<SyncPlayerInventorySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SyncPvPSignal>().To<SyncPvPSignal>().ToSingleton().CrossContext();

            //server sync - sync driven signals
            injectionBinder.Bind<SyncDecksSignal>().To<SyncDecksSignal>().ToSingleton().CrossContext();
            // The driven signals get no command in this binder; SyncDecksSignal's command is bound
            // in InventoryBinder.
            injectionBinder.Bind<SyncPurchaseHistorySignal>().To<SyncPurchaseHistorySignal>().ToSingleton().CrossContext();

            //identity reconciliation
            injectionBinder.Bind<OnLookUpDataForIdentityReconciliationCompletedSignal>().To<OnLookUpDataForIdentityReconciliationCompletedSignal>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// Where a signal is bound to two commands, they run in the order bound. NewUserSignal is
        /// dispatched by InitializeNewPlayerInventoryCommand when the inventory has no cards. It
        /// runs the new-user inventory setup and then the PvE Elo setup.
        /// </summary>
        public override void BindCommands(ICommandBinder commandBinder)
        {
            //sync driver signals
            commandBinder.Bind<SyncPlayerInventorySignal>().To<BravoNor.Inventory.SyncPlayerInventoryCommand>();
            commandBinder.Bind<SyncPvPSignal>().To<BravoNor.PVP.SyncPvpDataCommand>();
            commandBinder.Bind<SyncUserSignal>().To<SyncUserCommand>();

            //server sync
            commandBinder.Bind<ShowOnlineRequiredForServerSyncMessageSignal>()
                    .To<BravoNor.NetworkRequest.HideNetworkRequestSpinnerCommand>()
                    .To<ShowOnlineRequiredForServerSyncMessageCommand>();
            // Hiding the message has no spinner step; only showing it hides the spinner first.
            commandBinder.Bind<HideOnlineRequiredForServerSyncMessageSignal>().To<HideOnlineRequiredForServerSyncMessageCommand>();

            //identity
            commandBinder.Bind<OnlineRequiredForIdentitySignal>()
                    .To<BravoNor.NetworkRequest.HideNetworkRequestSpinnerCommand>()
                    .To<ShowOnlineRequiredForIdentityScreenCommand>();
            // Hides the network request spinner before the reconciliation screen is shown, as the
            // identity signal above does.
            commandBinder.Bind<OnlineRequiredForIdentityReconciliationSignal>()
                    .To<BravoNor.NetworkRequest.HideNetworkRequestSpinnerCommand>()
                    .To<ShowOnlineRequiredForIdentityReconciliationCommand>();
            // Social features use the same hide-spinner-then-show pair, with commands from the
            // Social namespace.
            commandBinder.Bind<BravoNor.Social.OnlineRequiredForSocialFeaturesSignal>()
                    .To<BravoNor.NetworkRequest.HideNetworkRequestSpinnerCommand>()
                    .To<BravoNor.Social.ShowOnlineRequiredForSocialFeaturesCommand>();

            // identity service commands
            commandBinder.Bind<TryFindIdentitySignal>().To<TryFindIdentityCommand>();
            commandBinder.Bind<IdentityChangedSignal>().To<IdentityChangedCommand>();

            //new user
            commandBinder.Bind<NewUserSignal>()
                    .To<BravoNor.Inventory.InitializeNewUserInventoryCommand>()
                    .To<BravoNor.Inventory.InitializePveEloCommand>();

            //identity reconciliation
            commandBinder.Bind<LookUpDataForIdentityReconciliationSignal>().To<LookUpDataForIdentityReconciliationCommand>();
        }
    }
}
