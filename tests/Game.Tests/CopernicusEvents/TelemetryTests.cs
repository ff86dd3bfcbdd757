/*
 * Checks the telemetry rows the game emits by reading what the client's underlying Copernicus
 * object has collected, through Delivered, which the other test classes also use. Most tests drive
 * a full AppHost by dispatching the signal or calling the view handler a button would, run the
 * loop until the expected metric type appears, then assert fields of its payload. The last test
 * builds a FunnelProgressTracker in a bare InjectionBinder with a settable clock and a fixed
 * player-data path, so it can set the time exactly and start a second tracker over the same saved
 * progress.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.Progression;
using BravoNor.ProgressionScreen;
using BravoNor.Store;
using BravoNor.Utilities;
using Lanronix.Copernicus;
using strange.extensions.injector.impl;
using Xunit;

namespace Game.Tests.CopernicusEvents
{
    [Collection("Engine")]
    public class TelemetryTests
    {
        // What the telemetry stand-in behind the app's client has received.
        internal static List<CopernicusMetric> Delivered(AppHost app)
        {
            // Reads the private instance field Copernicus, declared on HeroesCopernicusClient, off
            // the app's CopernicusClient, so GetValue needs that object to be a
            // HeroesCopernicusClient. If the field holds anything but a Copernicus, a new empty
            // list comes back, and a wait on Delivered keeps failing instead of throwing. Each
            // call reads again, so a check sees whatever has arrived by then.
            object sdk = typeof(HeroesCopernicusClient).GetField("Copernicus", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app.Get<CopernicusClient>());
            return sdk is Copernicus copernicus ? copernicus.Delivered : new List<CopernicusMetric>();
        }

        [Fact]
        public void LaunchSendsTheSessionStartAndTheFunnelStepPastTheSplashThroughTheClient()
        {
            using (AppHost app = new AppHost())
            {
                // Waits for the funnel row, which comes after the session start; both must carry
                // the session ID that SessionInfoProvider reports.
                Assert.True(app.RunUntil(() => Delivered(app).Any(metric => metric.MetricsType == "Funnel")));

                // Taking index 0 relies on SessionStart being the very first row delivered at
                // launch.
                CopernicusMetric sessionStart = Delivered(app)[0], funnel = Delivered(app).First(metric => metric.MetricsType == "Funnel");
                string session = app.Get<SessionInfoProvider>().GetSessionID();
                Assert.Equal(("SessionStart", "Standard", session), (sessionStart.MetricsType, sessionStart.Payload["LaunchType"], sessionStart.Payload["SessionID"]));
                Assert.True(sessionStart.Payload.ContainsKey("Age"));
                Assert.Equal(("Funnel", "FirstComicClose", session), (funnel.MetricsType, funnel.Payload["EventName"], funnel.Payload["SessionID"]));
            }
        }

        [Fact]
        public void APingTheServerDoesNotAnswerIsReportedToTheErrorTable()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            {
                // With the server disposed before the ping, the request fails, and that failure is
                // what yields the ErrorLogging row.
                app.Server.Dispose();
                app.Get<BravoNor.Matchmaking.Pinger>().Ping();

                Assert.True(app.RunUntil(() => Delivered(app).Any(metric => metric.MetricsType == "ErrorLogging")));
                // Last rather than Single, so other error rows sent before the ping's do not fail
                // the test.
                CopernicusMetric error = Delivered(app).Last(metric => metric.MetricsType == "ErrorLogging");
                Assert.EndsWith("v1/ping", (string)error.Payload["URL"]);
            }
        }

        [Fact]
        public void LeavingTheStoreReportsWhereItWasOpenedFromAndHowItWasClosed()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            {
                ScreenLoader screens = app.Get<ScreenLoader>();
                bool loaded = false;
                // The flag is overwritten on every screen load, so it is true only while the
                // latest loaded screen is PersistentStore.
                app.Get<ScreenLoadedSignal>().AddListener(screen => loaded = screen.Name == "PersistentStore");
                // As the landing screen's store button does.
                app.Get<ShowStoreSignal>().Dispatch(StoreTab.Gems);
                Assert.True(app.RunUntil(() => loaded));

                // The close button's handler (the stand-in's prefab cannot wire the button to it).
                UnityEngine.Object.FindObjectOfType<PersistentStoreView>().OnCloseButtonClicked();

                Assert.True(app.RunUntil(() => Delivered(app).Any(m => m.MetricsType == "UIBehavior")));
                // Single also asserts that closing produced exactly one UIBehavior row; its
                // EntrySource is the screen the close returns to.
                CopernicusMetric row = Delivered(app).Single(m => m.MetricsType == "UIBehavior");
                Assert.Equal(("GemStore", "LandingScreen", "CloseButtonPressed"), (row.Payload["Type"], row.Payload["EntrySource"], row.Payload["Subtype"]));
                Assert.Equal("LandingScreen", screens.GetTopScreen().Name);
            }
        }

        // The app loses focus on the store and is closed there: the next launch reports the visit with the time spent.
        [Fact]
        public void AStoreVisitCutShortByClosingTheAppIsReportedOnTheNextLaunch()
        {
            AppHost first = AppHost.StartReturningPlayer();
            bool loaded = false;
            first.Get<ScreenLoadedSignal>().AddListener(screen => loaded = screen.Name == "PersistentStore");
            first.Get<ShowStoreSignal>().Dispatch(StoreTab.Gems);
            Assert.True(first.RunUntil(() => loaded));
            // A condition that never holds keeps the loop running up to the bound, so time passes
            // on the store before focus is lost and TimeEngaged comes out above zero.
            first.RunUntil(() => false, 30);
            UnityEngine.EngineLoop.Broadcast("OnApplicationFocus", false);

            using (AppHost app = first.Relaunch())
            {
                Assert.True(app.RunUntil(() => Delivered(app).Any(m => m.MetricsType == "UIBehavior")));
                CopernicusMetric row = Delivered(app).Single(m => m.MetricsType == "UIBehavior");
                // Subtype is null because no close button was pressed during that visit.
                Assert.Equal(("GemStore", "LandingScreen", null), (row.Payload["Type"], row.Payload["EntrySource"], row.Payload["Subtype"]));
                Assert.True((int)row.Payload["TimeEngaged"] > 0);
            }
        }

        [Fact]
        public void PlayOnTheCampaignMapOpensATransitionRowFromTheMap()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            {
                // As the landing screen's campaign button does, then the map's play button's handler.
                app.Get<ShowProgressionScreenSignal>().Dispatch(FactionType.Plants);
                Assert.True(app.RunUntil(() => UnityEngine.Object.FindObjectOfType<ProgressionMapViewMediator>() != null));
                UnityEngine.Object.FindObjectOfType<ProgressionScreenView>().HandlePlayPressed();

                Assert.True(app.RunUntil(() => Delivered(app).Any(m => m.MetricsType == "Transition")));
                CopernicusMetric row = Delivered(app).Single(m => m.MetricsType == "Transition");
                Assert.Equal(("Start", "Map", "Plants"), (row.Payload["Event"], row.Payload["StartingScreen"], row.Payload["Type"]));
            }
        }

        /// <summary>
        /// Both readings return Now, so the test moves unscaled and real time together by setting
        /// one field.
        /// </summary>
        private class Clock : TimeProvider
        {
            public float Now;
            public float GetUnscaledTime() { return Now; }
            public float GetRealTimeSinceStartup() { return Now; }
        }

        private class FixedStore : PlayerDataStoreLocator
        {
            /// <summary>
            /// A fixed base path lets a second tracker built by Funnel find the progress the first
            /// one saved.
            /// </summary>
            public override string GetBasePath() { return "/PlayerData/funnel-test/"; }
        }

        /// <summary>
        /// Each call builds a new binder, hence a new tracker and persister, and puts every funnel
        /// event the signal dispatches into the returned list; only the files under the fixed path
        /// carry state between calls.
        /// </summary>
        private static (FunnelProgressTracker, List<CopernicusFunnelEvent>) Funnel(Clock clock)
        {
            var binder = new InjectionBinder();
            binder.Bind<TimeProvider>().ToValue(clock);
            binder.Bind<Stopwatch>().To<Stopwatch>();
            binder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton();
            binder.Bind<FilePaths>().ToSingleton();
            binder.Bind<FileSystem>().To<FileSystemImpl>().ToSingleton();
            binder.Bind<ISerializationPlatform>().To<JsonSerializationPlatform>().ToSingleton();
            // ToInject(false) keeps the binder from injecting into the given FixedStore value.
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
            // Clears progress an earlier run may have left under the fixed path.
            tracker.ResetProgress();

            clock.Now = 10f;
            tracker.CompleteEvent(CopernicusFunnelEventsVersionThree.FirstComicStart);
            // The repeated FirstComicStart is not sent again, and AgeGatePop gets no row either,
            // as the asserted sequence shows.
            tracker.CompleteEvent(CopernicusFunnelEventsVersionThree.FirstComicStart);
            tracker.CompleteEvent(CopernicusFunnelEventsVersionThree.AgeGatePop);
            clock.Now = 13f;
            // Focus is away from 13 s to 100 s, and that span is left out of the time spent.
            tracker.HandleFocusLost();
            clock.Now = 100f;
            tracker.HandleFocusGained();
            clock.Now = 101f;
            tracker.CompleteEvent(CopernicusFunnelEventsVersionThree.FirstComicClose, 2);

            Assert.Equal(new[] { CopernicusFunnelEventsVersionThree.FirstComicStart, CopernicusFunnelEventsVersionThree.FirstComicClose },
                sent.Select(e => e.FunnelEvent));
            // Worked: FirstComicStart at 10 s gives 10000 ms; FirstComicClose counts 10 to 13 plus
            // 100 to 101, 4 s or 4000 ms, and its subtype 2 comes from the call's second argument.
            Assert.Equal((10000, 4000, 2), (sent[0].TimeToComplete, sent[1].TimeToComplete, sent[1].EventSubtype));

            var (nextRunTracker, nextRunSent) = Funnel(clock);
            // The new tracker reads the saved progress, where FirstComicClose is already done, so
            // nothing is sent.
            nextRunTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.FirstComicClose);
            Assert.Empty(nextRunSent);
        }
    }
}
