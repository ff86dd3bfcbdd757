/*
 * Registers the content-delivery services and command chains with the StrangeIoC injector and
 * command binder. BindInjections maps each interface or class to a concrete type, mostly as a
 * cross-context singleton, and picks the URI creator and the asset path provider from
 * AssetBundlePrefs flags at the moment it runs. BindCommands wires
 * StartAssetBundleDownloadProcessSignal to the setup commands followed by the manifest download
 * commands, and RetryManifestDownloadSignal to the manifest download commands alone. The manifest
 * chain ends by dispatching ManifestDownloadCompleteSignal, which in turn starts
 * DownloadFtueGroupCommand.
 */
using strange.extensions.injector.api;
using strange.extensions.command.api;

using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Multiplayer;
using BravoNor.CopernicusEvents;
using BravoNor.MapEditor;

namespace BravoNor.ContentDelivery
{
    public class ContentDeliveryBinder : MvcsContextBinder
    {
        /// <summary>
        /// The new modifier hides the base GetInstance; each call builds a fresh binder instead of
        /// returning a shared one.
        /// </summary>
        public static new ContentDeliveryBinder GetInstance()
        {
            return new ContentDeliveryBinder();
        }
        
        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<ResourceTracker>().ToSingleton().CrossContext();

            injectionBinder.Bind<ResourceCache>().To<HeroesResourceCache>().ToSingleton().CrossContext();

            // Bound under a name, so only injection points that ask for the ResourceLoader name
            // receive this instance.
            injectionBinder.Bind<ResourceInstantiator>()
                .To<UnityResourceInstantiator>()
                .ToSingleton()
                .ToName(AppContext.AppRootBindingNames.ResourceLoader)
                .CrossContext();

            // With downloads disabled, the manifests are read from the app's own streaming assets.
            if (!AssetBundlePrefs.DisableAssetBundleDownload)
            {
                // The prefs are read once, when BindInjections runs; changing them afterwards does
                // not change which creator is already bound.
                if (AssetBundlePrefs.UseCustomAssetBundleDownloadServer)
                {
                    injectionBinder.Bind<AssetBundleUriCreatorInterface>().To<CustomAssetBundleUriProvider>().ToSingleton().CrossContext();
                }
                else
                {
                    injectionBinder.Bind<AssetBundleUriCreatorInterface>().To<GatsHttpAssetBundleUriCreator>().ToSingleton().CrossContext();
                }
            }
            else
            {
                injectionBinder.Bind<AssetBundleUriCreatorInterface>().To<StreamingAssetsUriCreator>().ToSingleton().CrossContext();
            }
            injectionBinder.Bind<ResourceLoader>().To<IdInterpreterLoader>().ToSingleton().CrossContext();
            injectionBinder.Bind<CardAssetUnloader>().ToSingleton().CrossContext();
            injectionBinder.Bind<HeroAssetUnloader>().ToSingleton().CrossContext();
            injectionBinder.Bind<BoardAssetUnloader>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleManager>().ToSingleton().CrossContext();
            injectionBinder.Bind<UnityResourceLoader>().ToSingleton().CrossContext();
            injectionBinder.Bind<Common.AssetBundles.BytesLoader>().To<Common.AssetBundles.ResourceBytesLoader>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleCacheInterface>().To<UnityAssetBundleCache>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleHeap>().ToSingleton().CrossContext();

            // With SimulateBundles set, asset paths come from AssetDatabasePathProvider instead of
            // AssetBundlePathProvider.
            if (AssetBundlePrefs.SimulateBundles)
            {
                injectionBinder.Bind<AssetPathProviderInterface>().To<AssetDatabasePathProvider>().ToSingleton().CrossContext();
            }
            else
            {
                injectionBinder.Bind<AssetPathProviderInterface>().To<AssetBundlePathProvider>().ToSingleton().CrossContext();
            }

            injectionBinder.Bind<ManifestVersion>().ToSingleton().CrossContext();
            injectionBinder.Bind<Multiplayer.Config.AssetBundleInfoProvider>().To<Common.AssetBundles.UnityAssetBundleInfoProvider>().ToSingleton().CrossContext();

            // The signals are cross-context singletons, so a listener added in one context and a
            // dispatch made in another act on the same signal instance.
            injectionBinder.Bind<StartAssetBundleDownloadProcessSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<ManifestDownloadStartSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ManifestDownloadCompleteSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ManifestDownloadErrorSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<AssetBundleDownloadBeginSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleDownloadCompleteSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleDownloadFailedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleDownloadDebugInfoSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SignalMemorial>().ToSingleton().CrossContext();
            injectionBinder.Bind<AllAssetBundleDownloadsFinishedSignal>().ToSingleton().CrossContext();

            // The concrete StreamingAssetsUriCreator is bound to itself as well, so commands can
            // inject it directly even when the interface above maps to a server creator.
            injectionBinder.Bind<StreamingAssetsUriCreator>().To<StreamingAssetsUriCreator>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleDownloadManagerConfigurationProviderInterface>()
                           .To<GatsAssetBundleDownloadManagerConfigurationProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerPrefsInterface>().To<UnityPlayerPrefs>().ToSingleton().CrossContext();
            injectionBinder.Bind< Common.AssetBundles.AssetBundleDownloader >().ToSingleton().CrossContext();

            // These three have no ToSingleton, so each injection gets a new instance; each command
            // injected with ManifestUpdater therefore listens on its own CompleteSignal.
            injectionBinder.Bind<ManifestUpdater>().CrossContext();
            injectionBinder.Bind<UnityManifestLoader>().CrossContext();
            injectionBinder.Bind<AssetPathsManifestLoader>().CrossContext();
        }

        public override void BindCommands(ICommandBinder commandBinder)
        {
            // In a StrangeIoC sequence a command that calls Fail stops the commands after it, so a
            // failed setup or manifest step never reaches the completion dispatch.
            var downloadNodes = commandBinder.Bind<StartAssetBundleDownloadProcessSignal>().InSequence();
            BindSetupCommands(downloadNodes);
            BindManifestDownloadCommands(downloadNodes);

            // A retry runs only the manifest chain, so the setup commands run once per download
            // process and are not repeated.
            var retryManifestCommand = commandBinder.Bind<RetryManifestDownloadSignal>().InSequence();
            BindManifestDownloadCommands(retryManifestCommand);

            var onManifestDownloadComplete = commandBinder.Bind<ManifestDownloadCompleteSignal>().InSequence();
            // Runs once the manifest chain's last command dispatches
            // ManifestDownloadCompleteSignal.
            onManifestDownloadComplete.To<Application.DownloadFtueGroupCommand>();
        }

        private void BindSetupCommands(ICommandBinding binding)
        {
            binding
                .To<CopernicusEvents.InitializeCopernicusAssetBundleDownloadTrackerCommand>()
                .To< NetworkRequest.HideNetworkRequestSpinnerCommand>()
                .To< ShowAssetBundleDownloadProgressCommand>()
                .To< CreateSignalMemorialCommand>();
        }

        /// <summary>
        /// The order matters: the version map loads first, then CheckForManifestUpdatesCommand
        /// holds the sequence until the server version is checked and cached, and only after that
        /// are the Unity and asset-paths manifests loaded and completion signalled.
        /// </summary>
        private void BindManifestDownloadCommands(ICommandBinding binding)
        {
            binding
                .To< LoadAssetBundleVersionMapCommand>()
                .To< CheckForManifestUpdatesCommand>()
                .To< LoadUnityManifestFromServerCommand>()
                .To< LoadAssetPathsManifestCommand>()
                .To< DispatchSignalCommand<ManifestDownloadCompleteSignal> >();
        }
    }
}
