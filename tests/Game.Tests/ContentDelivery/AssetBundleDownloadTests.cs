using System;
using System.IO;
using System.Linq;
using BravoNor.Common;
using BravoNor.Common.AssetBundles;
using Game.Tests.CopernicusEvents;
using UnityEngine;
using Xunit;

namespace Game.Tests.ContentDelivery
{
    [Collection("Engine")]
    public class AssetBundleDownloadTests
    {
        [Fact]
        public void WithoutTheVersionMapTheStartStopsAtTheDownloadAndReportsTheFailure()
        {
            using (AppHost app = new AppHost())
            {
                // The content server answers nothing: its folder is not there.
                app.Server.ContentPath = Path.Combine(Path.GetTempPath(), "no-content-" + Guid.NewGuid().ToString("N"));
                Assert.True(app.RunUntil(() => TelemetryTests.Delivered(app).Any(m => m.MetricsType == "Patch" && (string)m.Payload["EventType"] == "Failure")));
                var failure = TelemetryTests.Delivered(app).Last(m => m.MetricsType == "Patch").Payload;
                Assert.EndsWith("/content/AssetVersionAssociations.txt", (string)failure["AssetBundlePath"]);
                // The sequence failed: the start waits on the init screen, no screen is shown.
                app.RunUntil(() => false, 30);
                Assert.Null(app.Get<ScreenLoader>().GetTopScreen());
                Assert.NotNull(GameObject.Find("InitScreen(Clone)"));
            }
        }

        // A developer has switched bundle downloads off (the AssetBundlePrefs switch): the start's update check reads the
        // manifests from the app's own streaming assets, which this build does not hold, and reports that as a failure.
        [Fact]
        public void WithDownloadsSwitchedOffTheManifestsAreLookedForInTheAppsStreamingAssets()
        {
            AppHost first = new AppHost();
            Assert.True(first.RunUntil(() => first.Get<ScreenLoader>().GetTopScreen() != null));
            PlayerPrefs.SetInt("AssetBundlePrefs.DisableAssetBundleDownload", 1);
            PlayerPrefs.Save();
            using (AppHost app = first.Relaunch())
            {
                Assert.True(app.RunUntil(() => TelemetryTests.Delivered(app).Any(m => m.MetricsType == "Patch" && (string)m.Payload["EventType"] == "Failure")));
                var failure = TelemetryTests.Delivered(app).Last(m => m.MetricsType == "Patch").Payload;
                Assert.EndsWith("/StreamingAssets/AssetBundles/manifest_version", (string)failure["AssetBundlePath"]);
                Assert.Empty(app.Exceptions);
            }
        }

        // A new player on a cellular connection: the start fetches the manifests as on WiFi, asks before the bundle
        // download uses mobile data, and goes on to the prologue once the player agrees.
        [Fact]
        public void OnACellularConnectionTheStartAsksBeforeTheDownloadAndGoesOnOnceAgreed()
        {
            NimbleBridge_Network.SetStatusByTest(NimbleBridge_Network.NimbleBridge_Network_Status.ReachableViaWWAN);
            try
            {
                using (AppHost app = new AppHost())
                {
                    Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen() != null));
                    var box = app.Shown<GenericMessageBoxView>("GenericMessageBox");
                    Assert.Equal("New game content needs to be downloaded. You are not on Wi-Fi, so this may use mobile data.", box.MessageText.text);
                    Assert.True(app.Give("MessageBoxButton"));
                    Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen()?.Name == "PrologueNarrative"));
                    Assert.Empty(app.Exceptions);
                }
            }
            finally
            {
                NimbleBridge_Network.SetStatusByTest(NimbleBridge_Network.NimbleBridge_Network_Status.ReachableViaWiFi);
            }
        }

        // A returning player taps the splash screen's Play (its mediator's signal) while the start's bundle download
        // still runs on a slow connection: the landing waits on the download screen until the download is done.
        [Fact]
        public void PlayDuringASlowDownloadShowsTheDownloadScreenUntilTheDownloadCompletes()
        {
            AppHost first = AppHost.StartReturningPlayer();
            first.Server.ContentDelay = TimeSpan.FromSeconds(0.3);
            using (AppHost app = first.Relaunch())
            {
                AssetBundleDownloader downloader = app.Get<AssetBundleDownloader>();
                ScreenLoader loader = app.Get<ScreenLoader>();
                Assert.True(app.RunUntil(downloader.RequestActive));
                app.Get<ShowWhateverIsAfterTheSplashScreenSignal>().Dispatch();
                Assert.True(app.RunUntil(() => loader.GetTopScreen() != null));
                Assert.Equal("ReusableDownloadScreen", app.TopScreen());
                Assert.True(app.RunUntil(() => app.TopScreen() != "ReusableDownloadScreen" || !downloader.RequestActive()));
                Assert.False(downloader.RequestActive());
                Assert.True(app.RunUntil(() => app.TopScreen() == "LandingScreen"));
                Assert.Empty(app.Exceptions);
            }
        }
    }
}
