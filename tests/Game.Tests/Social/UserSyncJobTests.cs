using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.NetworkRequest;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("Engine")]
    public class UserSyncJobTests : IDisposable
    {
        private readonly string Data = Path.Combine(Path.GetTempPath(), "user-sync-" + Guid.NewGuid().ToString("N"));
        private readonly GameServer.Server Server;

        public UserSyncJobTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new GameServer.Server(port, Host.AppStart.FindAssets());
            Server.Start();
            Environment.SetEnvironmentVariable(ServerEnvironment.SERVER_URL_VARIABLE, Server.Url);
        }

        public void Dispose()
        {
            Server.Dispose();
            Environment.SetEnvironmentVariable(ServerEnvironment.SERVER_URL_VARIABLE, null);
            Directory.Delete(Data, true);
        }

        [Fact]
        public void ChangesMadeBeforeAndDuringASyncReachTheServerAndItsUserBecomesTheLocalOne()
        {
            var context = SocialJobContext.Create(Data);
            var user = context.Get<UserService>();
            var coordinator = context.Get<ISyncCoordinator>();
            ServerSyncResults results = null;
            context.Get<SyncDataCompleteSignal>().AddListener(r => results = r);
            Server.Player.User["TagCounters"]["PlantSessions"] = 4;

            user.Tag(UserTag.TotalPvpGames, 3);
            user.SetDate(NamedDates.DateOfLastPvP, new DateTime(2020, 5, 1, 0, 0, 0, DateTimeKind.Utc));
            coordinator.RequestSyncLevel(SyncDataType.User, SyncLevelRequired.Force);
            coordinator.SyncData();
            user.Tag(UserTag.TotalPvpGames, 2);
            Assert.True(context.RunUntil(() => results != null));

            Assert.Equal(SyncStatus.Succeeded, results.SyncResults[SyncDataType.User]);
            Assert.Equal(5, (int)Server.Player.User["TagCounters"]["TotalPvpGames"]);
            Assert.Equal(1588291200L, (long)Server.Player.User["NamedDates"]["NamedDates"]["DateOfLastPvP"]);
            Assert.Equal(4, user.GetTagValue(UserTag.PlantSessions));
            Assert.Equal(5, user.GetTagValue(UserTag.TotalPvpGames));
            Assert.False(context.Get<UserDeltaHolder>().NeedsSync());
        }
    }
}
