using BravoNor.Common;
using BravoNor.Quests;
using UnityEngine;
using Xunit;

namespace Game.Tests.Quests
{
    [Collection("Engine")]
    public class QuestScreenJobTests
    {
        [Fact]
        public void QuestScreenOpensOverTheCurrentScreenAndARandomQuestCanBeRefreshedOnce()
        {
            using (var context = QuestJobContext.Create())
            {
                bool visible = false;
                context.Get<QuestScreenIsVisibleSignal>().AddListener(() => visible = true);
                Assert.True(context.SyncQuests());

                context.Get<ShowQuestScreenSignal>().Dispatch();

                Assert.True(context.RunUntil(() => visible));
                Assert.NotNull(Object.FindObjectOfType<QuestScreenView>());
                var quests = context.Get<QuestProvider>();
                Assert.False(quests.CanRefresh("Q_ReachRank1"));
                quests.DebugCheatAssignQuest("R_CraftCards");
                Assert.True(context.RunUntil(() => quests.IsActive("R_CraftCards")));
                Assert.True(quests.CanRefresh("R_CraftCards"));

                quests.RefreshQuest("R_CraftCards");

                Assert.True(context.RunUntil(() => quests.IsActive("Q_WinGames")));
                Assert.False(quests.IsActive("R_CraftCards"));
                Assert.False(quests.CanRefresh("Q_WinGames"));
            }
        }

        [Fact]
        public void QuestScreenIsComingSoonWhileQuestsAreDisabled()
        {
            using (var context = QuestJobContext.Create())
            {
                var settings = context.Get<HeroesQuestSettings>();
                settings.SetQuestsEnabled(false);
                try
                {
                    context.Get<ShowQuestScreenSignal>().Dispatch();

                    Assert.True(context.RunUntil(() => GameObject.Find("ComingSoon") != null));
                    Assert.Null(Object.FindObjectOfType<QuestScreenView>());
                }
                finally
                {
                    settings.SetQuestsEnabled(true);
                }
            }
        }
    }
}
