using System.Collections.Generic;
using System.Linq;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Quests;
using UnityEngine;
using Xunit;

namespace Game.Tests.Quests
{
    [Collection("Engine")]
    public class LinearQuestJobTests
    {
        private static LinearQuestProgression.LinearQuestMapping2 Step(string questId)
        {
            return new LinearQuestProgression.LinearQuestMapping2 { QuestList = new List<QuestComponent> { new GameObject(questId).AddComponent<QuestComponent>() } };
        }

        [Fact]
        public void TurningInAStepsQuestAdvancesTheLinearProgressionAndTheCheatSetsIt()
        {
            using (var context = QuestJobContext.Create())
            {
                var progression = ScriptableObject.CreateInstance<LinearQuestProgression>();
                progression.LegacyQuests = new List<LinearQuestProgression.LinearQuestMapping>();
                progression.Quests2 = new List<LinearQuestProgression.LinearQuestMapping2> { Step("Q_ReachRank1"), Step("Q_WinGames") };
                context.Get<HeroesQuestSettings>().SetActiveLocalQuestProgression(progression);
                var utils = context.Get<QuestProgressUtils>();
                Assert.True(context.SyncQuests());
                Assert.Equal(QuestType.LinearProgression, context.Get<ClientQuestHolder>().Quests.Single(q => q.Id == "Q_ReachRank1").QuestType);
                Assert.Equal(0, utils.GetLinearQuestProgress());

                bool redeemed = false;
                context.Get<QuestRedemptionCompletedSignal>().AddListener(() => redeemed = true);
                context.Get<CheatCompleteQuestSignal>().Dispatch("Q_ReachRank1");
                Assert.True(context.RunUntil(() => redeemed));
                Assert.Equal(1, utils.GetLinearQuestProgress());

                context.Get<DebugSetQuestLinearProgressionSignal>().Dispatch(2);
                Assert.Equal(-1, utils.GetLinearQuestProgress());
                context.Get<DebugSetQuestLinearProgressionSignal>().Dispatch(0);
                Assert.Equal(0, utils.GetLinearQuestProgress());
            }
        }
    }
}
