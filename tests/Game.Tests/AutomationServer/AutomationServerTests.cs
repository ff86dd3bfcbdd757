/*
 * Drives the app's automation server as an outside tool would, over a TCP connection to loopback
 * port 1337 that carries one JSON object per line. Ask runs engine frames while it waits, so the
 * app keeps running between a request and its reply. The tests then check those replies against
 * the app's own state, read through AppHost. The last test needs no running app and checks the
 * JSON timing wrapper on its own.
 */
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using BravoNor.AutomationServer;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Store;
using Game.Tests.Progression;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests.AutomationServer
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, which these need because they
    /// share the static engine loop and the fixed port 1337.
    /// </summary>
    [Collection("Engine")]
    public class AutomationServerTests
    {
        /// <summary>
        /// Writes one request line, then polls the pending read between engine frames instead of
        /// blocking, so the app can run while it answers. It gives up after 300 frames (at least
        /// 1.5 s of 5 ms sleeps) and fails with the request in the message; a reply that is not
        /// JSON makes Parse throw.
        /// </summary>
        private static JObject Ask(StreamWriter writer, StreamReader reader, string request)
        {
            writer.WriteLine(request);
            Task<string> reply = reader.ReadLineAsync();
            for (int frame = 0; frame < 300 && !reply.IsCompleted; frame++)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(5);
            }
            Assert.True(reply.IsCompleted, "no reply to " + request);
            return JObject.Parse(reply.Result);
        }

        [Fact]
        public void AToolOnLoopbackTapsThroughThePrologueReadsTheScreenTimingsAndQuitsTheApp()
        {
            using (AppHost app = new AppHost())
            {
                ScreenLoader screens = app.Get<ScreenLoader>();
                Assert.True(app.RunUntil(() => screens.GetTopScreen() != null));

                using (var client = new TcpClient("127.0.0.1", 1337))
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true })
                {
                    Assert.True((bool)Ask(writer, reader, "{\"RequestType\":\"KeepAlive\"}")["Success"]);
                    // An unknown path answers Success false, not an error reply, and the
                    // connection stays usable for the next request.
                    Assert.False((bool)Ask(writer, reader, "{\"RequestType\":\"Tap\",\"Path\":\"NoSuchButton\"}")["Success"]);
                    Assert.True((bool)Ask(writer, reader, "{\"RequestType\":\"Tap\",\"Path\":\"ContinueButton\"}")["Success"]);
                    // The Game screen must be reached before the timings are read, because
                    // Assert.Single expects the one entry this transition records.
                    Assert.True(app.RunUntil(() => screens.GetTopScreen().Name == "Game"));
                    Assert.Single(Ask(writer, reader, "{\"RequestType\":\"GetLoadTimeList\"}")["Timings"]["Transition/PrologueNarrative"]);
                    Assert.Equal(app.Get<IdentityProvider>().GetIdentity(), (string)Ask(writer, reader, "{\"RequestType\":\"GetUserId\"}")["UserId"]);
                    Assert.Equal(new[] { "CptBrainz", "Penelopea" }, Ask(writer, reader, "{\"RequestType\":\"GetUnlockedHeroes\"}")["Heroes"].Values<string>().OrderBy(id => id));
                    Assert.Contains("Science Zombie", Ask(writer, reader, "{\"RequestType\":\"GetCardList\"}")["Cards"].Select(card => (string)card["Name"]));
                    // Screenshot and a line that is not JSON both get a reply whose RequestType is
                    // Error, and the connection still serves the Quit that follows.
                    Assert.Equal("Error", (string)Ask(writer, reader, "{\"RequestType\":\"Screenshot\"}")["RequestType"]);
                    Assert.Equal("Error", (string)Ask(writer, reader, "not json")["RequestType"]);
                    Assert.True((bool)Ask(writer, reader, "{\"RequestType\":\"Quit\"}")["Success"]);
                }

                // After Quit the port refuses connections, even though the AppHost is still inside
                // its using block.
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", 1337));
            }
        }

        // A tool starts a campaign battle that the AI plays for the player, with the faction's deck; an unknown node starts nothing.
        [Fact]
        public void AToolStartsABattleThatTheAiPlaysForThePlayer()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            using (var client = new TcpClient("127.0.0.1", 1337))
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true })
            {
                string deckId = app.GiveDeck("Penelopea");
                Assert.False((bool)Ask(writer, reader, "{\"RequestType\":\"StartGame\",\"ProgressionId\":\"Campaign_Plant_001\",\"NodeId\":\"NoSuchNode\"}")["Success"]);
                Assert.True((bool)Ask(writer, reader, "{\"RequestType\":\"StartGame\",\"ProgressionId\":\"Campaign_Plant_001\",\"NodeId\":\"Campaign_Plant_001_1\",\"SkipHeroSelectScreen\":true}")["Success"]);
                GameConfig config = app.Get<GameConfig>();
                // Reaching Game uses RunUntil's default of 900 frames. The match below gets 6000
                // because both AI sides must play it to the end, and RunUntil keeps going until
                // both that many frames and that many frame steps of real time have passed.
                Assert.True(app.RunUntil(() => app.TopScreen() == "Game"));
                // One tuple compare checks the node, the deck GiveDeck returned and the AI flag
                // together, and a failure shows all three.
                Assert.Equal(("Campaign_Plant_001_1", deckId, true), (config.ProgressionNode.NodeId, config.PlayerSelectionData.DeckId, config.LocalPlayerIsAI));
                // No one clicks: both sides play until the match ends.
                Assert.True(app.RunUntil(() => Object.FindObjectOfType<BravoNor.GameOver.GameWonLossView>() != null, 6000));
            }
        }

        // A tool reads the names of the store's offers (a choice offer is named by its first pack) and scrolls a tab's offers.
        [Fact]
        public void AToolNamesTheStoresOffersAndScrollsThem()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            {
                // Opened as the HUD's store button does.
                app.Get<ShowStoreSignal>().Dispatch(StoreTab.Default);
                // The store is ready only when it is visible and no longer waiting for its offers.
                PersistentStoreModel store = app.Get<PersistentStoreModel>();
                Assert.True(app.RunUntil(() => store.PersistentStoreVisible && !store.IsWaitingForOffers));
                // Single both finds the gold pack by its AutomationId and fails if it is shown
                // twice or not at all. Its y is taken before the tool connects, as the baseline
                // for the scroll below.
                Transform gold = Object.FindObjectsOfType<AutomationFindable>().Single(o => o.AutomationId == "StoreOfferPack_com.bravonor.heroes.gold_pack").transform;
                float top = gold.position.y;

                using (var client = new TcpClient("127.0.0.1", 1337))
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true })
                {
                    JToken offers = Ask(writer, reader, "{\"RequestType\":\"GetOffers\"}")["Offers"];
                    Assert.Equal(new[] { "Gold Pack", "1 Pack", "Silver Pack" }, offers["packs"].Values<string>());
                    Assert.Equal(new[] { "100 Gems", "550 Gems", "1,200 Gems" }, offers["gems"].Values<string>());
                    Assert.Equal(new[] { "Starter Bundle" }, offers["featured"].Values<string>());
                    // Scrolling the packs tab to position 0 must move the gold pack up from its
                    // baseline.
                    Assert.True((bool)Ask(writer, reader, "{\"RequestType\":\"Scroll\",\"Path\":\"PacksTab\",\"Position\":0}")["Success"]);
                }
                Assert.True(gold.position.y > top);
                // Any exception logged during the launch fails the test, even when every step
                // above passed.
                Assert.Empty(app.Exceptions);
            }
        }

        [Fact]
        public void TimedJsonCallsAreRecordedOnceEachUnderTheTypeTheyHandled()
        {
            var data = new AutomationServerData();
            var json = new TimedJsonClassSerializationWrapper
            {
                TimeRecorder = new AutomationTimeRecorderImpl { AutomationServerData = data }
            };

            // One round trip feeds Serialize's output into Deserialize, so each runs once.
            // Assert.Single then fails if a call was timed twice or not at all.
            json.Deserialize<LocalData>(json.Serialize(new LocalData()));

            Assert.Single(data.Timings["Json/Serialize/LocalData"]);
            Assert.Single(data.Timings["Json/Deserialize/LocalData"]);
        }
    }
}
