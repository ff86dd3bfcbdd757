using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using BravoNor;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Multiplayer.Networking;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;
using BravoNor.NetworkRequest;
using BravoNor.Progression;
using BravoNor.Quests;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Game.Tests.Quests
{
    // A root context applying the application, content delivery, identity, inventory and quest binders as the app
    // context does, with the game server stand-in on a free loopback port; its start signal runs the identity,
    // inventory and quest start-up commands. The player has finished onboarding, so quests load.
    internal sealed class QuestJobContext : BaseContext, IDisposable
    {
        internal class StartSignal : Signal { }

        private string Data;

        public GameServer.Server Server { get; private set; }

        private QuestJobContext(MonoBehaviour view) : base(view, true) { }

        public static QuestJobContext Create()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string assets = FindAssets();
            var server = new GameServer.Server(port, assets);
            server.Start();
            Environment.SetEnvironmentVariable(ServerEnvironment.SERVER_URL_VARIABLE, server.Url);
            EngineLoop.Reset();
            var root = new GameObject("ApplicationRoot");
            var view = root.AddComponent<ContextView>();
            string data = Path.Combine(Path.GetTempPath(), "quests-" + Guid.NewGuid().ToString("N"));
            EngineLoop.Configure(assets, data);
            var context = new QuestJobContext(view) { Server = server, Data = data };
            view.context = context;
            context.Get<UserService>().Tag(UserTag.Competitve_Onboarding_Complete, 1);
            return context;
        }

        private static string FindAssets()
        {
            for (var dir = new DirectoryInfo(System.AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string assets = Path.Combine(dir.FullName, "src", "Assets");
                if (Directory.Exists(assets))
                {
                    return assets;
                }
            }
            throw new DirectoryNotFoundException("src/Assets");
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

        // Syncs the quests with the server as the server sync set does and waits for the answer.
        public bool SyncQuests()
        {
            bool? done = null;
            Get<SyncQuestsSignal>().Dispatch(new Request(success => done = success) { LevelRequired = BravoNor.Engine.Utilities.SyncLevelRequired.Force });
            return RunUntil(() => done.HasValue) && done.Value;
        }

        // The campaign's progression is not part of these jobs: only the completed game count, from the user's tags.
        private class CompletedGames : ProgressionUtility
        {
            [Inject]
            public UserService UserService { private get; set; }

            public int GetCompletedGameCount()
            {
                return UserService.GetTagValue(UserTag.CompletedCampaignGames) + UserService.GetTagValue(UserTag.CompletedCasualGames);
            }

            public void Init() { throw new NotSupportedException(); }
            public IEnumerable<string> GetPlantProgressionNames() { throw new NotSupportedException(); }
            public IEnumerable<string> GetZombieProgressionNames() { throw new NotSupportedException(); }
            public bool InFtueProgression() { throw new NotSupportedException(); }
            public bool InZombieFtue() { throw new NotSupportedException(); }
            public bool InPlantProgression(string progressionName) { throw new NotSupportedException(); }
            public List<ProgressionNode> GetProgressionNodesForProgressionName(string progressionName) { throw new NotSupportedException(); }
            public void SetGameConfigWithFtueProgression() { throw new NotSupportedException(); }
            public void SetGameConfigForNextZombieProgression() { throw new NotSupportedException(); }
            public void SetGameConfigForNextPlantProgression() { throw new NotSupportedException(); }
            public ProgressionNode GetCurrentZombieProgressionNode() { throw new NotSupportedException(); }
            public ProgressionNode GetCurrentPlantProgressionNode() { throw new NotSupportedException(); }
            public PlantFtueProgress GetPlantFtueProgress() { throw new NotSupportedException(); }
            public bool HasCompletedPlantFtue() { throw new NotSupportedException(); }
            public bool HasAccessToLandingScreen() { throw new NotSupportedException(); }
            public bool HasNextBattleInCurrentProgression() { throw new NotSupportedException(); }
            public List<ProgressionNode> GetAllProgressionNodes() { throw new NotSupportedException(); }
            public ProgressionNode GetFirstPostFTUENode() { throw new NotSupportedException(); }
            public int GetAlmanacUnlockCount() { throw new NotSupportedException(); }
            public int GetPvEWonGameCount() { throw new NotSupportedException(); }
            public ProgressionNode GetNextProgressionNode(ProgressionNode progressionNode) { throw new NotSupportedException(); }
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
            BravoNor.ContentDelivery.ContentDeliveryBinder.GetInstance().Bind(this);
            injectionBinder.Bind<LocalDataProvider>().To<JsonLocalDataProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<ServerEnvironment>().ToSingleton().CrossContext();
            injectionBinder.Bind<HttpFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<WebRequestFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<WebRequestProcessor>().ToSingleton().CrossContext();
            injectionBinder.Bind<GatsFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<GatsClientInterface>().To<HeroesGatsClient>().ToSingleton().CrossContext();
            injectionBinder.Bind<HeroDataService>().To<JsonHeroDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Draper.DraperAttributesBuilderInterface>().To<BravoNor.Draper.GatsDraperAttributesBuilder>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Core.Utilities.CardDataProvider>().To<BravoNor.Core.Utilities.CardDataMapper>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameConfig>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.MatchType>().ToSingleton().CrossContext();
            injectionBinder.Bind<FeatureTogglesInterface>().To<FeatureToggles>().ToSingleton().CrossContext();
            injectionBinder.Bind<FeatureTogglesLoadedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NimbleNetwork>().To<NimbleNetworkWrapper>().ToSingleton().CrossContext();
            injectionBinder.Bind<TextFileLoader>().To<FileSystemTextFileLoader>().CrossContext();
            injectionBinder.Bind<BravoNor.AutomationServer.AutomationServerData>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.AutomationServer.AutomationTimeRecorder>().To<BravoNor.AutomationServer.AutomationTimeRecorderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<ObjectLifecycleManager>().To<UnityObjectLifecycleManager>().ToSingleton().CrossContext();
            injectionBinder.Bind<ResourceInstantiator>().To<UnityResourceInstantiator>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameObjectInstantiator>().To<SimpleUnityGameObjectInstantiator>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenLoader>().To<BravoNor.Screens.Common.HeroesScreenLoader>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenTransitionFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenTransitionQueue>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenTransitionViewFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<PrefabListLoadableScreen>().To<PrefabListLoadableScreen>().CrossContext();
            injectionBinder.Bind<AddScreenToLayerSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SetFadeStateSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenLoadedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ApplyTopHudConfigSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GenericSoundSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AchievementManager>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.CopernicusEvents.FunnelProgressPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.CopernicusEvents.SendCopernicusQuestEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.CopernicusEvents.SendCopernicusFuQuestEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.CopernicusEvents.SendCopernicusGameCurrencyEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ProgressionUtility>().To<CompletedGames>().ToSingleton().CrossContext();
            new IdentityBinder().Bind(this);
            new InventoryBinder().Bind(this);
            QuestsBinder.GetInstance().Bind(this);
            commandBinder.Bind<StartSignal>().InSequence()
                .To<AddUnityResourceLoaderInterpreterCommand>()
                .To<CopyLocalizedStringsCommand>()
                .To<InitializeLocalizedStringsCommand>()
                .To<UpdateIdentityCommand>()
                .To<LoadLocalPlayerInventoryCommand>()
                .To<InitializeNewPlayerInventoryCommand>()
                .To<LoadLocalQuestProgressCommand>()
                .To<LoadQuestSettingsCommand>()
                .To<LoadQuestAchievementMappingCommand>()
                .To<InitializeFeatureTogglesCommand>()
                .To<InitFeatureUnlockUtilsCommand>();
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
