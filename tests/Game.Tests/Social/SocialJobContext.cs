using BravoNor;
using BravoNor.AgeGate;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.PushNotifications;
using BravoNor.Swrve;
using BravoNor.Utilities;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Game.Tests.Social
{
    // A root context applying the identity and notification binders as the app context does, the inventory's
    // injections and the commands that set up a new player's inventory, on the infrastructure the app binds for
    // them; its start signal runs the identity and new-player start-up steps.
    internal class SocialJobContext : BaseContext
    {
        internal class StartSignal : Signal { }

        public SocialJobContext(MonoBehaviour view) : base(view, true) { }

        // Starts the engine on the project's assets and the given player data folder, then the context.
        public static SocialJobContext Create(string persistentData)
        {
            EngineLoop.Reset();
            EngineLoop.Configure(Host.AppStart.FindAssets(), persistentData);
            var root = new GameObject("ApplicationRoot");
            var view = root.AddComponent<ContextView>();
            var context = new SocialJobContext(view);
            view.context = context;
            return context;
        }

        public bool RunUntil(System.Func<bool> done)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed < System.TimeSpan.FromSeconds(10))
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(1);
            }
            return done();
        }

        // Runs one command as a signal bound to it would.
        public void Run<T>() where T : Command
        {
            var signal = new Signal();
            commandBinder.Bind(signal).To<T>();
            signal.Dispatch();
        }

        public T Get<T>()
        {
            return injectionBinder.GetInstance<T>();
        }

        protected override Signal GetStartSignal()
        {
            return injectionBinder.GetInstance<StartSignal>();
        }

        protected override void mapBindings()
        {
            injectionBinder.Bind<ContextAddedSignal>().ToSingleton();
            injectionBinder.Bind<ContextRemovedSignal>().ToSingleton();
            injectionBinder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton();
            injectionBinder.Bind<IRoutineRunner>().To<RoutineRunner>().ToSingleton();
            injectionBinder.Bind<IActionRouter>().To<MainThreadActionRouter>().ToSingleton();
            injectionBinder.Bind<FilePaths>().ToSingleton();
            injectionBinder.Bind<FileSystem>().To<FileSystemImpl>().ToSingleton();
            injectionBinder.Bind<JsonClassDeserializationWrapper>().ToSingleton();
            injectionBinder.Bind<DateTimeFactory>().To<SystemDateTimeFactory>().ToSingleton();
            injectionBinder.Bind<GuidGenerator>().ToSingleton();
            injectionBinder.Bind<LocalDataProvider>().To<JsonLocalDataProvider>().ToSingleton();
            injectionBinder.Bind<DefineReader>().ToValue(DefineReader.GetInstance());
            injectionBinder.Bind<BuildInfoProvider>().To<UnityBuildInfoProvider>().ToSingleton();
            injectionBinder.Bind<ServerEnvironment>().ToSingleton();
            injectionBinder.Bind<HttpFactory>().ToSingleton();
            injectionBinder.Bind<WebRequestFactory>().ToSingleton();
            injectionBinder.Bind<WebRequestProcessor>().ToSingleton();
            injectionBinder.Bind<GatsFactory>().ToSingleton();
            injectionBinder.Bind<GatsClientInterface>().To<HeroesGatsClient>().ToSingleton();
            injectionBinder.Bind<HeroDataService>().To<JsonHeroDataService>().ToSingleton();
            injectionBinder.Bind<CardDataProvider>().To<CardDataMapper>().ToSingleton();
            injectionBinder.Bind<AgeValidationService>().ToSingleton();
            injectionBinder.Bind<NimbleNetwork>().To<NimbleNetworkWrapper>().ToSingleton();
            injectionBinder.Bind<IHeroesSwrveComponent>().To<HeroesSwrveComponent>().ToSingleton();
            injectionBinder.Bind<IHeroesSwrveClient>().To<HeroesSwrveClient>().ToSingleton();
            commandBinder.Bind<UpdateSwrveCampaignsSignal>().To<UpdateSwrveCampaignsCommand>();
            new IdentityBinder().Bind(this);
            new InventoryBinder().BindInjections(injectionBinder);
            commandBinder.Bind<AddHeroesToLocalPlayerInventorySignal>().To<AddHeroesToLocalPlayerInventoryCommand>();
            commandBinder.Bind<AddUnownedInitialCardsForHeroSignal>().To<AddUnownedInitialCardsForHeroCommand>();
            commandBinder.Bind<AddCardsToLocalPlayerInventorySignal>().To<AddCardsToLocalPlayerInventoryCommand>();
            new NotificationsBinder().Bind(this);
            injectionBinder.Bind<SyncQuestsSignal>().ToSingleton();
            commandBinder.Bind<StartSignal>().InSequence().To<UpdateIdentityCommand>().To<LoadLocalPlayerInventoryCommand>()
                .To<InitializeNewPlayerInventoryCommand>();
        }
    }
}
