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
