/*
 * Runs the client's networking classes against an in-process test Server on a loopback port. The
 * constructor writes a default config asset, picks a free port and starts the server. It then
 * points ServerEnvironment at the server through an environment variable and binds the request,
 * auth, inventory and config services into one binder; Dispose stops the server, clears the
 * variable and deletes the files. Each test sends a request, pumps EngineLoop frames until its
 * callback fires, then checks the callback's result and the server's player state.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Core.Data;
using BravoNor.Core.Dtos;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Identity;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Utilities;
using GameServer;
using LanroNix.Utilities;
using Newtonsoft.Json.Linq;
using strange.extensions.injector.impl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Network
{
    [Collection("Engine")]
    public class ServerRequestTests : IDisposable
    {
        /// <summary>
        /// Supplies the same fixed auth token for every request.
        /// </summary>
        private class Token : AuthTokenProvider
        {
            public string GetCurrentAuthToken() { return "test-player"; }
        }

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own asset folder under
        /// the temp path.
        /// </summary>
        private readonly string Assets = Path.Combine(Path.GetTempPath(), "server-assets-" + Guid.NewGuid().ToString("N"));
        private readonly Server Server;
        private readonly InjectionBinder Binder = new InjectionBinder();

        public ServerRequestTests()
        {
            Directory.CreateDirectory(Path.Combine(Assets, "Resources"));
            // The Gats test expects this 120 after its refresh, in place of the 100 it writes
            // locally.
            File.WriteAllText(Path.Combine(Assets, "Resources", "defaultAndroidGatsConfig.json"), "{\"properties\":{\"SilverPackCost\":120}}");
            // Binding to port 0 lets the OS choose a free port; the port is read and released so
            // the server can listen on it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new Server(port, Assets);
            Server.Start();
            // Set before anything resolves ServerEnvironment from the binder.
            Environment.SetEnvironmentVariable(ServerEnvironment.SERVER_URL_VARIABLE, Server.Url);

            Binder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton();
            Binder.Bind<IRoutineRunner>().To<RoutineRunner>().ToSingleton();
            Binder.Bind<IActionRouter>().To<MainThreadActionRouter>().ToSingleton();
            Binder.Bind<DefineReader>().ToValue(DefineReader.GetInstance());
            Binder.Bind<BuildInfoProvider>().To<UnityBuildInfoProvider>().ToSingleton();
            Binder.Bind<AuthTokenProvider>().ToValue(new Token());
            Binder.Bind<ServerEnvironment>().ToSingleton();
            Binder.Bind<HttpFactory>().ToSingleton();
            Binder.Bind<WebRequestFactory>().ToSingleton();
            Binder.Bind<WebRequestProcessor>().ToSingleton();
            Binder.Bind<FilePaths>().ToSingleton();
            Binder.Bind<GatsFactory>().ToSingleton();
            Binder.Bind<GatsClientInterface>().To<HeroesGatsClient>().ToSingleton();
            Binder.Bind<GatsKeyProvider>().To<GatsKeyProviderComponent>().ToSingleton();
            Binder.Bind<TimerFactory>().To<UtcTimerFactory>().ToSingleton();
            Binder.Bind<GatsAvailableSignal>().ToSingleton();
            Binder.Bind<GatsInitializer>().ToSingleton();
            Binder.Bind<PlayerInventoryDtoTranslator>().ToSingleton();
            Binder.Bind<RemotePlayerInventoryService>().ToSingleton();
            // The router is initialized once, before any test sends a request.
            Binder.GetInstance<IActionRouter>().Initialize();
        }

        public void Dispose()
        {
            Server.Dispose();
            Environment.SetEnvironmentVariable(ServerEnvironment.SERVER_URL_VARIABLE, null);
            Directory.Delete(Assets, true);
        }

        /// <summary>
        /// Runs engine frames with 2 ms sleeps until the condition holds or 10 seconds pass; the
        /// final assert fails the test on timeout.
        /// </summary>
        private static void RunFramesUntil(Func<bool> done)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed < TimeSpan.FromSeconds(10))
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(2);
            }
            Assert.True(done());
        }

        [Fact]
        public void MarkingPacksOpenedClearsThePacksTheServerHolds()
        {
            // Seeds the server's player with one unopened pack, which the call must clear.
            Server.Player.Inventory["unopenedPacks"] = new JArray(new JObject { ["PackTypeId"] = "basic" });
            // Stays null until the callback reports success or failure.
            bool? result = null;

            Binder.GetInstance<RemotePlayerInventoryService>().MarkPacksOpened(success => result = success);
            RunFramesUntil(() => result.HasValue);

            Assert.True(result);
            Assert.Empty((JArray)Server.Player.Inventory["unopenedPacks"]);
        }

        [Fact]
        public void JsonAnswerIsParsedIntoTheDtoAndAResentBatchIsAppliedOnce()
        {
            var factory = Binder.GetInstance<WebRequestFactory>();
            var delta = new PlayerInventoryDto { sparks = 40 };
            delta.cards[7] = 2;
            PlayerInventoryDto held = null;
            // Both sends carry the same batch id, so the answer after the second send must still
            // show the delta applied once: 40 sparks and 2 of card 7.
            for (int i = 0; i < 2; i++)
            {
                // Cleared each time so that each wait sees that send's own answer.
                held = null;
                var request = factory.CreateSerializedJsonPostRequest<PlayerInventoryDto, PlayerInventoryDto>(
                    Binder.GetInstance<ServerEnvironment>().GetBasePersistenceUrl() + "v1/inventory/sync", delta, answer => held = answer, error => { });
                request.HeaderProviders.Add(new BravoNor.NetworkRequest.BatchIdentifierWebRequestHeaderProvider("batch-1"));
                factory.AddAuthTokenHeaders(request);
                factory.AddVersionsHeaders(request);
                Binder.GetInstance<WebRequestProcessor>().Process(request);
                RunFramesUntil(() => held != null);
            }

            Assert.Equal(40, held.sparks);
            Assert.Equal(2, held.cards[7]);
        }

        [Fact]
        public void RefusedCashPurchaseReachesTheErrorCallbackAndGrantsNothing()
        {
            var factory = Binder.GetInstance<WebRequestFactory>();
            string url = Binder.GetInstance<ServerEnvironment>().GetBasePersistenceUrl() + "v1/inventory/commitCashPurchase";
            ServerErrorResponseDto error = null;
            // The error callback must receive READ_VERIFY, status 402 and the requested URL, while
            // the server's gem count and purchase counts stay empty.
            var request = factory.CreateSerializedJsonPostRequest<JObject, JObject>(url, new JObject { ["PlatformSku"] = "gems_1000" }, answer => { }, e => error = e);
            factory.AddAuthTokenHeaders(request);
            Binder.GetInstance<WebRequestProcessor>().Process(request);
            RunFramesUntil(() => error != null);

            Assert.Equal(ServerErrorResponseDto.ErrorCodes.READ_VERIFY, error.ErrorCode);
            Assert.Equal(402, error.StatusCode);
            Assert.Equal(url, error.RequestedUrl);
            Assert.Equal(0, (int)Server.Player.Inventory["gemsPurchased"]);
            Assert.Empty((JObject)Server.Player.PurchaseHistory["ProductPurchaseCounts"]);
        }

        [Fact]
        public void RequestWithoutAnswerIsRetriedThenFailsWithStatusZero()
        {
            // A free port is found and released again, so nothing listens at the URL and the
            // connection fails.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string deadUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/persistence/v1/ping";
            probe.Stop();
            ServerErrorResponseDto error = null;
            var request = Binder.GetInstance<WebRequestFactory>().CreateStringGetRequest(deadUrl, text => { }, e => error = e);
            // One retry with no wait keeps the test short; with no HTTP answer at all, the error
            // carries status 0.
            request.DontUseUnity = true;
            request.RetryCount = 1;
            request.RetryWaitTimeSeconds = 0f;
            Binder.GetInstance<WebRequestProcessor>().Process(request);
            RunFramesUntil(() => error != null);

            Assert.Equal(0, error.StatusCode);
            Assert.Equal(deadUrl, error.RequestedUrl);
        }

        [Fact]
        public void GatsStartsFromTheDefaultFileAndRefreshesFromTheServer()
        {
            var gats = Binder.GetInstance<GatsClientInterface>();
            // The local file holds 100; right after InitializeGats that value is read, and once
            // the initializer completes, the server's 120 replaces it both in memory and in the
            // file.
            File.WriteAllText(gats.GetLocalFilePath(), "{\"properties\":{\"SilverPackCost\":100}}");
            var initializer = Binder.GetInstance<GatsInitializer>();
            bool refreshed = false;
            gats.RefreshSignal.AddListener(() => refreshed = true);

            initializer.InitializeGats();
            Assert.Equal(100, gats.GetIntegerProperty("SilverPackCost", 0));
            RunFramesUntil(initializer.IsComplete);

            Assert.True(refreshed);
            Assert.Equal(120, gats.GetIntegerProperty("SilverPackCost", 0));
            // The environment property lookup must give 45, the default passed in.
            Assert.Equal(45, gats.GetEnvironmentIntegerProperty("PvpInactivityTime", 45));
            Assert.Contains("120", File.ReadAllText(gats.GetLocalFilePath()));
        }
    }
}
