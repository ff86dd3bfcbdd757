using System;
using System.IO;
using System.Linq;
using BravoNor.Common;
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
    }
}
