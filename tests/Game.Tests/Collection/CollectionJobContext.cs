using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using BravoNor;
using BravoNor.Application;
using BravoNor.AutomationServer;
using BravoNor.Screens.Common;
using BravoNor.UI;
using BravoNor.CardInspection;
using BravoNor.Cheats;
using BravoNor.CollectionScreen;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Crafting;
using BravoNor.DeckEditor;
using BravoNor.Decks;
using BravoNor.Draper;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.HeadQuarters;
using BravoNor.HeroSelect;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.LandingScreen;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Progression;
using BravoNor.Quests;
using BravoNor.Store;
using BravoNor.Tutorial;
using BravoNor.Utilities;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Game.Tests.Collection
{
    // A root context applying the application, identity, inventory, quest, store and crafting binders, the root
    // bindings these jobs use and the mediators of this area, as the app context does, with the game server stand-in
    // on a free loopback port. Its start signal runs the localisation, toggle, identity, inventory, deck and quest
    // start-up commands, then seeds a new player.
    internal sealed class CollectionJobContext : BaseContext, IDisposable
    {
        internal class StartSignal : Signal { }

        private string Data;

        public GameServer.Server Server { get; private set; }

        private CollectionJobContext(MonoBehaviour view) : base(view, true) { }

        public static CollectionJobContext Create()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string assets = CollectionTestAssets.ShippedAssets();
            var server = new GameServer.Server(port, assets);
            server.Start();
            Environment.SetEnvironmentVariable(ServerEnvironment.SERVER_URL_VARIABLE, server.Url);
            EngineLoop.Reset();
            string data = Path.Combine(Path.GetTempPath(), "collection-" + Guid.NewGuid().ToString("N"));
            EngineLoop.Configure(assets, data);
            var root = new GameObject("ApplicationRoot");
            var view = root.AddComponent<ContextView>();
            var context = new CollectionJobContext(view) { Server = server, Data = data };
            view.context = context;
            return context;
        }

        public T Get<T>()
        {
            return injectionBinder.GetInstance<T>();
        }

        public bool RunUntil(Func<bool> condition, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(1);
            }
            return condition();
        }

        // Dispatches a sync signal as the server sync set does and waits for its outcome.
        public bool Sync(Signal<SyncRequest> syncSignal)
        {
            bool? done = null;
            syncSignal.Dispatch(new Request(success => done = success) { LevelRequired = SyncLevelRequired.Force });
            return RunUntil(() => done.HasValue) && done.Value;
        }

        // Instantiates a prefab under the context view, where its views are mediated.
        public T Show<T>(string prefabPath) where T : UnityEngine.Component
        {
            return Get<ResourceInstantiator>().InstantiatePrefab<T>(prefabPath, ((GameObject)contextView));
        }

        private class Request : SyncRequest
        {
            private readonly Action<bool> Done;

            public Request(Action<bool> done)
            {
                Done = done;
            }

            public override void OnCompletion(bool success)
            {
                Done(success);
            }
        }

        protected override Signal GetStartSignal()
        {
            return injectionBinder.GetInstance<StartSignal>();
        }

        protected override void mapBindings()
        {
            injectionBinder.Bind<ContextAddedSignal>().ToSingleton();
            injectionBinder.Bind<ContextRemovedSignal>().ToSingleton();
            ApplicationBinder.GetInstance().Bind(this);
            injectionBinder.Bind<LocalDataProvider>().To<JsonLocalDataProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<NimbleNetwork>().To<NimbleNetworkWrapper>().ToSingleton().CrossContext();
            injectionBinder.Bind<FeatureTogglesInterface>().To<FeatureToggles>().ToSingleton().CrossContext();
            injectionBinder.Bind<FeatureTogglesLoadedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ServerEnvironment>().ToSingleton().CrossContext();
            injectionBinder.Bind<HttpFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<WebRequestFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<WebRequestProcessor>().ToSingleton().CrossContext();
            injectionBinder.Bind<CardDataProvider>().To<CardDataMapper>().ToSingleton().CrossContext();
            injectionBinder.Bind<HeroDataService>().To<JsonHeroDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameConfig>().ToSingleton().CrossContext();
            injectionBinder.Bind<ProgressionUtility>().To<ProgressionUtilityImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvEProgressTracker>().To<LocalPvEProgressTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalPvEProgressPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<ProgressionDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<DebugConfig>().To<NoCheatsConfig>().ToSingleton().CrossContext();
            injectionBinder.Bind<DraperAttributesBuilderInterface>().To<GatsDraperAttributesBuilder>().ToSingleton().CrossContext();
            injectionBinder.Bind<AchievementManager>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.MatchType>().ToSingleton().CrossContext();
            injectionBinder.Bind<FunnelProgressPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendCopernicusQuestEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendCopernicusFuQuestEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TextFileLoader>().To<FileSystemTextFileLoader>().CrossContext();
            injectionBinder.Bind<FatalErrorSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ResourceLoader>().To<UnityResourceLoader>().ToSingleton().CrossContext();
            injectionBinder.Bind<ResourceInstantiator>().To<UnityResourceInstantiator>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameObjectInstantiator>().To<SimpleUnityGameObjectInstantiator>().ToSingleton().CrossContext();
            injectionBinder.Bind<AutomationServerData>().ToSingleton().CrossContext();
            injectionBinder.Bind<AutomationTimeRecorder>().To<AutomationTimeRecorderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenLoader>().To<HeroesScreenLoader>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenTransitionFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenTransitionQueue>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenTransitionViewFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<PrefabListLoadableScreen>().To<PrefabListLoadableScreen>().CrossContext();
            injectionBinder.Bind<AddScreenToLayerSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SetFadeStateSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenLoadedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ApplyTopHudConfigSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GenericSoundSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendCopernicusGameCurrencyEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowLandingScreenSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendCopernicusCraftingEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UIBehaviorTransitionEndSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TutorialOverlayedSignal>().ToSingleton().CrossContext();
            new IdentityBinder().Bind(this);
            new InventoryBinder().Bind(this);
            QuestsBinder.GetInstance().Bind(this);
            StoreBinder.GetInstance().Bind(this);
            CraftingBinder.GetInstance().Bind(this);
            // The mediators of this area; the inspection panel's own mediator, which loads the card's art, is left out.
            mediationBinder.Bind<CardInspectionOverlayView>().To<CardInspectionOverlayViewMediator>();
            mediationBinder.Bind<HeroDescriptionScreenView>().To<HeroDescriptionScreenViewMediator>();
            mediationBinder.Bind<CardColorDescriptionScreenView>().To<CardColorDescriptionScreenViewMediator>();
            mediationBinder.Bind<CollectionScreenView>().To<CollectionScreenViewMediator>();
            mediationBinder.Bind<DeckNameScreenView>().To<DeckNameScreenViewMediator>();
            mediationBinder.Bind<DeckEditorInstantiatingView>().To<DeckEditorInstantiatingViewMediator>();
            commandBinder.Bind<StartSignal>().InSequence()
                .To<CopyLocalizedStringsCommand>()
                .To<InitializeLocalizedStringsCommand>()
                .To<InitializeFeatureTogglesCommand>()
                .To<UpdateIdentityCommand>()
                .To<LoadLocalPlayerInventoryCommand>()
                .To<LoadLocalDecksCommand>()
                .To<LoadLocalQuestProgressCommand>()
                .To<LoadQuestSettingsCommand>()
                .To<InitFeatureUnlockUtilsCommand>()
                .To<InitializeNewPlayerInventoryCommand>();
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            Server.Dispose();
            Environment.SetEnvironmentVariable(ServerEnvironment.SERVER_URL_VARIABLE, null);
            Directory.Delete(Data, true);
        }
    }
}
