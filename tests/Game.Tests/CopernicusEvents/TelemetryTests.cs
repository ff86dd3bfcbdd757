using System.Collections.Generic;
using System.Linq;
using BravoNor;
using BravoNor.AgeGate;
using BravoNor.Application;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Progression;
using BravoNor.Utilities;
using LanroNix.Cheats;
using LanroNix.Utilities;
using Lanronix.Copernicus;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.CopernicusEvents
{
    [Collection("Engine")]
    public class TelemetryTests
    {
        private class KeepingCopernicusFactory : CopernicusFactory
        {
            public readonly List<ICopernicus> Created = new List<ICopernicus>();

            public override ICopernicus CreateCopernicus(MonoBehaviour parent, IThrottleProvider throttleProvider, string metricsServiceUrl, string product, string platform, string productVersion, string metricsVersion, string deviceId, ILog logger, bool sharingEnabled, IPersistor persistor, SamplingKeyProvider samplingKeyProvider)
            {
                ICopernicus copernicus = base.CreateCopernicus(parent, throttleProvider, metricsServiceUrl, product, platform, productVersion, metricsVersion, deviceId, logger, sharingEnabled, persistor, samplingKeyProvider);
                Created.Add(copernicus);
                return copernicus;
            }
        }

        private class StartTelemetrySignal : Signal
        {
        }

        // The telemetry services and start-up commands as the app context binds them, with the
        // Copernicus full-throttle cheat on so no metric waits for the GATS sampling config.
        private class TelemetryContext : BaseContext
        {
            public TelemetryContext(MonoBehaviour view) : base(view, true) { }

            protected override Signal GetStartSignal()
            {
                return injectionBinder.GetInstance<StartTelemetrySignal>();
            }

            protected override void mapBindings()
            {
                base.mapBindings();
                ApplicationBinder.GetInstance().Bind(this);
                injectionBinder.Bind<LocalDataProvider>().To<JsonLocalDataProvider>().ToSingleton();
                injectionBinder.Bind<ServerEnvironment>().ToSingleton();
                injectionBinder.Bind<HttpFactory>().ToSingleton();
                injectionBinder.Bind<NimbleNetwork>().To<NimbleNetworkWrapper>().ToSingleton();
                injectionBinder.Bind<DebugConfig>().ToValue(new CheatsConfig { CopernicusFullThrottle = true });
                injectionBinder.Bind<SamplingKeyProvider>().ToSingleton();
                injectionBinder.Bind<CopernicusFactory>().ToValue(new KeepingCopernicusFactory());
                injectionBinder.Bind<CopernicusClient>().To<HeroesCopernicusClient>().ToSingleton();
                injectionBinder.Bind<HeroesCopernicusComponent>().ToValue(contextView.AddComponent<HeroesCopernicusComponent>());
                injectionBinder.Bind<AgeValidationService>().ToSingleton();
                commandBinder.Bind<StartTelemetrySignal>().InSequence().Once()
                    .To<InitializeCopernicusCommand>()
                    .To<SendCopernicusSessionStartFromAppLaunchCommand>();
                commandBinder.Bind<SendCopernicusSessionStartEventSignal>().To<SendCopernicusSessionStartEventCommand>();
            }
        }

        private static void WithTelemetry(bool usageSharing, System.Action<TelemetryContext, KeepingCopernicusFactory> test)
        {
            System.Environment.SetEnvironmentVariable(ServerEnvironment.SERVER_URL_VARIABLE, "http://127.0.0.1:5180/");
            var root = new GameObject("ApplicationRoot");
            var contextView = root.AddComponent<ContextView>();
            var binder = new InjectionBinder();
            binder.Bind<FilePaths>().ToSingleton();
            binder.Bind<FileSystem>().To<FileSystemImpl>().ToSingleton();
            binder.Bind<JsonClassDeserializationWrapper>().ToSingleton();
            binder.Bind<LocalDataProvider>().To<JsonLocalDataProvider>().ToSingleton();
            var localData = binder.GetInstance<LocalDataProvider>();
            localData.ResetAndPersistLocalData();
            localData.GetLocalData().EnableUsageSharing = usageSharing;
            localData.PersistLocalData();
            var context = new TelemetryContext(contextView);
            contextView.context = context;
            try
            {
                EngineLoop.RunFrame();
                test(context, (KeepingCopernicusFactory)context.injectionBinder.GetInstance<CopernicusFactory>());
            }
            finally
            {
                Object.DestroyImmediate(root);
                EngineLoop.RunFrame();
            }
        }

        [Fact]
        public void AppLaunchSessionStartReachesTheTelemetryServiceThroughTheClient()
        {
            WithTelemetry(true, (context, factory) =>
            {
                var copernicus = Assert.IsType<Copernicus>(Assert.Single(factory.Created));
                CopernicusMetric sessionStart = Assert.Single(copernicus.Delivered);
                Assert.Equal("SessionStart", sessionStart.MetricsType);
                Assert.Equal("Standard", sessionStart.Payload["LaunchType"]);
                Assert.Equal(context.injectionBinder.GetInstance<SessionInfoProvider>().GetSessionID(), sessionStart.Payload["SessionID"]);
                Assert.True(sessionStart.Payload.ContainsKey("Age"));
            });
        }

        [Fact]
        public void WithUsageSharingOffNothingReachesTheService()
        {
            WithTelemetry(false, (context, factory) =>
            {
                Assert.IsType<NullCopernicus>(Assert.Single(factory.Created));
                Assert.True(context.injectionBinder.GetInstance<CopernicusClient>().IsInitialized());
            });
        }

        private class Clock : TimeProvider
        {
            public float Now;
            public float GetUnscaledTime() { return Now; }
            public float GetRealTimeSinceStartup() { return Now; }
        }

        private class FixedStore : PlayerDataStoreLocator
        {
            public override string GetBasePath() { return "/PlayerData/funnel-test/"; }
        }

        private static (FunnelProgressTracker, List<CopernicusFunnelEvent>) Funnel(Clock clock)
        {
            var binder = new InjectionBinder();
            binder.Bind<TimeProvider>().ToValue(clock);
            binder.Bind<Stopwatch>().To<Stopwatch>();
            binder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton();
            binder.Bind<FilePaths>().ToSingleton();
            binder.Bind<FileSystem>().To<FileSystemImpl>().ToSingleton();
            binder.Bind<ISerializationPlatform>().To<JsonSerializationPlatform>().ToSingleton();
            binder.Bind<PlayerDataStoreLocator>().ToValue(new FixedStore()).ToInject(false);
            binder.Bind<FunnelProgressPersister>().ToSingleton();
            binder.Bind<SendCopernicusFunnelEventSignal>().ToSingleton();
            binder.Bind<FunnelProgressTracker>().ToSingleton();
            var sent = new List<CopernicusFunnelEvent>();
            binder.GetInstance<SendCopernicusFunnelEventSignal>().AddListener(sent.Add);
            return (binder.GetInstance<FunnelProgressTracker>(), sent);
        }

        [Fact]
        public void FunnelStepsAreReportedOnceInOrderWithTheTimeSpentInTheApp()
        {
            var clock = new Clock();
            var (tracker, sent) = Funnel(clock);
            tracker.ResetProgress();

            clock.Now = 10f;
            tracker.CompleteEvent(CopernicusFunnelEventsVersionThree.FirstComicStart);
            tracker.CompleteEvent(CopernicusFunnelEventsVersionThree.FirstComicStart);
            tracker.CompleteEvent(CopernicusFunnelEventsVersionThree.AgeGatePop);
            clock.Now = 13f;
            tracker.HandleFocusLost();
            clock.Now = 100f;
            tracker.HandleFocusGained();
            clock.Now = 101f;
            tracker.CompleteEvent(CopernicusFunnelEventsVersionThree.FirstComicClose, 2);

            Assert.Equal(new[] { CopernicusFunnelEventsVersionThree.FirstComicStart, CopernicusFunnelEventsVersionThree.FirstComicClose },
                sent.Select(e => e.FunnelEvent));
            Assert.Equal((10000, 4000, 2), (sent[0].TimeToComplete, sent[1].TimeToComplete, sent[1].EventSubtype));

            var (nextRunTracker, nextRunSent) = Funnel(clock);
            nextRunTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.FirstComicClose);
            Assert.Empty(nextRunSent);
        }
    }
}
