using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using BravoNor;
using BravoNor.AgeGate;
using BravoNor.Application;
using BravoNor.AutomationServer;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Draper;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.GameOver;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.PushNotifications;
using BravoNor.Screens.Common;
using BravoNor.Store;
using BravoNor.Swrve;
using BravoNor.UI;
using BravoNor.Utilities;
using LanroNix.DraperClient;
using Newtonsoft.Json.Linq;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Game.Tests.Store
{
    // A root context applying the store binder with the identity, inventory and screen parts the app context binds
    // around it, against the game server stand-in on a free loopback port; its start signal sets up the player.
    internal class StoreJobContext : BaseContext, IDisposable
    {
        internal class StartSignal : Signal { }

        private class FrameTimeRecorder : AutomationTimeRecorder
        {
            public void RecordTransitionTime(ScreenRequest request, float startTime) { }
            public void RecordTime(string name, float startTime) { }
            public void RecordTimingStep(TimingStep step) { }
            public float GetCurrentTime() { return Time.time; }
        }

        // The ad service as it is configured for this game: each placement answers the ads in
        // StreamingAssets/Draper/<placement>.json, one ad per element.
        private class ConfiguredAdsDraperClient : HeroesDraperClient
        {
            public void GetAds(string placementName, Action<bool, Queue<DraperNativeUnityAd>> onCompletion, int timeoutInSeconds)
            {
                string file = Path.Combine(Application.streamingAssetsPath, "Draper", placementName + ".json");
                onCompletion(true, new Queue<DraperNativeUnityAd>(JArray.Parse(File.ReadAllText(file))
                    .Select(ad => new DraperNativeUnityAd(ad.ToString(Newtonsoft.Json.Formatting.None), null))));
            }

            public void Load(string placementName, Action<bool> onLoaded) { onLoaded(false); }

            public void ShowInterstitial(ShowCompletedDelegate onFinished) { onFinished(false); }
        }

        private string Data;

        public GameServer.Server Server { get; private set; }

        public StoreJobContext(MonoBehaviour view) : base(view, true) { }

        public static StoreJobContext Create(GameOverFlowCoordinator gameOverFlowCoordinator = null, [CallerFilePath] string file = "")
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string assets = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "../../../src/Assets"));
            var server = new GameServer.Server(port, assets);
            server.Start();
            Environment.SetEnvironmentVariable(ServerEnvironment.SERVER_URL_VARIABLE, server.Url);
            EngineLoop.Reset();
            string data = Path.Combine(Path.GetTempPath(), "store-" + Guid.NewGuid().ToString("N"));
            EngineLoop.Configure(assets, data);
            var root = new GameObject("ApplicationRoot");
            var view = root.AddComponent<ContextView>();
            var context = new StoreJobContext(view) { Server = server, Data = data };
            if (gameOverFlowCoordinator != null)
            {
                context.injectionBinder.Bind<GameOverFlowCoordinator>().ToValue(gameOverFlowCoordinator);
            }
            view.context = context;
            context.injectionBinder.GetInstance<AddUnityResourceLoaderInterpreterCommand>().Execute();
            // The screen the player buys from: purchases and pack opening come and go above it.
            var landingScreen = context.Get<PrefabListLoadableScreen>();
            landingScreen.Name = "LandingScreen";
            context.Get<ScreenLoader>().OverlayScreenBlocking(landingScreen);
            context.RunUntil(() => context.Get<PlayerInventoryHolder>().HasLocalPlayerInventory());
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

        public string TopScreen()
        {
            return Get<ScreenLoader>().GetTopScreen().Name;
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            Server.Dispose();
            Environment.SetEnvironmentVariable(ServerEnvironment.SERVER_URL_VARIABLE, null);
            Directory.Delete(Data, true);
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
            injectionBinder.Bind<LocalDataProvider>().To<JsonLocalDataProvider>().ToSingleton();
            injectionBinder.Bind<ServerEnvironment>().ToSingleton();
            injectionBinder.Bind<HttpFactory>().ToSingleton();
            injectionBinder.Bind<WebRequestFactory>().ToSingleton();
            injectionBinder.Bind<WebRequestProcessor>().ToSingleton();
            injectionBinder.Bind<HeroDataService>().To<JsonHeroDataService>().ToSingleton();
            injectionBinder.Bind<CardDataProvider>().To<CardDataMapper>().ToSingleton();
            injectionBinder.Bind<FeatureTogglesInterface>().To<FeatureToggles>().ToSingleton();
            injectionBinder.Bind<FeatureTogglesLoadedSignal>().ToSingleton();
            injectionBinder.Bind<DebugConfig>().To<NoCheatsConfig>().ToSingleton();
            injectionBinder.Bind<NimbleNetwork>().To<NimbleNetworkWrapper>().ToSingleton();
            injectionBinder.Bind<AgeValidationService>().ToSingleton();
            injectionBinder.Bind<IHeroesSwrveComponent>().To<HeroesSwrveComponent>().ToSingleton();
            injectionBinder.Bind<IHeroesSwrveClient>().To<HeroesSwrveClient>().ToSingleton();
            commandBinder.Bind<UpdateSwrveCampaignsSignal>().To<UpdateSwrveCampaignsCommand>();
            injectionBinder.Bind<HeroesDraperClient>().To<ConfiguredAdsDraperClient>().ToSingleton();
            injectionBinder.Bind<AutomationTimeRecorder>().ToValue(new FrameTimeRecorder());
            injectionBinder.Bind<UnityResourceLoader>().ToSingleton();
            injectionBinder.Bind<ResourceLoader>().To<IdInterpreterLoader>().ToSingleton();
            injectionBinder.Bind<ResourceInstantiator>().To<UnityResourceInstantiator>().ToSingleton();
            injectionBinder.Bind<ScreenTransitionViewFactory>().ToSingleton();
            injectionBinder.Bind<ScreenTransitionFactory>().ToSingleton();
            injectionBinder.Bind<ScreenTransitionQueue>().ToSingleton();
            injectionBinder.Bind<ScreenLoader>().To<HeroesScreenLoader>().ToSingleton();
            injectionBinder.Bind<GenericSoundSignal>().ToSingleton();
            injectionBinder.Bind<ApplyTopHudConfigSignal>().ToSingleton();
            injectionBinder.Bind<AddScreenToLayerSignal>().ToSingleton();
            injectionBinder.Bind<SetFadeStateSignal>().ToSingleton();
            injectionBinder.Bind<ScreenLoadedSignal>().ToSingleton();
            injectionBinder.Bind<PrefabListLoadableScreen>().To<PrefabListLoadableScreen>();
            injectionBinder.Bind<AddUnityResourceLoaderInterpreterCommand>().To<AddUnityResourceLoaderInterpreterCommand>();
            injectionBinder.Bind<ShowGenericErrorMessageBoxSignal>().ToSingleton();
            injectionBinder.Bind<GameConfig>().ToSingleton();
            injectionBinder.Bind<BravoNor.CopernicusEvents.SendCopernicusGameCurrencyEventSignal>().ToSingleton();
            new IdentityBinder().Bind(this);
            new InventoryBinder().Bind(this);
            // Quest progress checks on inventory changes belong to the quests context, not applied here.
            commandBinder.Unbind<PlayerInventoryModifiedSignal>();
            new NotificationsBinder().Bind(this);
            new StoreBinder().Bind(this);
            injectionBinder.Bind<SyncQuestsSignal>().ToSingleton();
            commandBinder.Bind<StartSignal>().InSequence().To<UpdateIdentityCommand>().To<LoadLocalPlayerInventoryCommand>()
                .To<InitializeNewPlayerInventoryCommand>();
        }
    }
}
