using System.Linq;
using BravoNor.Quests;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests.Quests
{
    [Collection("Engine")]
    public class QuestSyncTests
    {
        [Fact]
        public void SyncLoadsTheServersQuestsAndTheAvailableFeatureUnlockQuest()
        {
            using (var context = QuestJobContext.Create())
            {
                Assert.True(context.SyncQuests());

                var active = context.Get<QuestProvider>().GetActiveQuests();
                Assert.Contains("F_UnlockMulligan", active);
                Assert.Equal(((JArray)context.Server.Player.Quests).Select(q => (string)q["Id"]), active.Where(id => !id.StartsWith("F_")));
                Assert.Single(context.Server.Player.Quests);
            }
        }
    }
}
