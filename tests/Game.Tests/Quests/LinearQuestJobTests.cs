/*
 * Builds a two-step linear quest progression in memory and makes it the active local progression.
 * After a sync, the first step's quest loads as a linear-progression quest. Completing it with the
 * cheat moves progress from 0 to 1, and the debug signal sets progress directly. Step wraps one
 * quest id as a mapping holding a single QuestComponent on a new GameObject of that name.
 */
using System.Collections.Generic;
using System.Linq;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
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

        // The player finishes the competitive onboarding under a linear progression; the next sync loads its step.
        [Fact]
        public void TurningInAStepsQuestAdvancesTheLinearProgressionAndTheCheatSetsIt()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            {
                var progression = ScriptableObject.CreateInstance<LinearQuestProgression>();
                progression.LegacyQuests = new List<LinearQuestProgression.LinearQuestMapping>();
                progression.Quests2 = new List<LinearQuestProgression.LinearQuestMapping2> { Step("Q_ReachRank1"), Step("Q_WinGames") };
                app.Get<HeroesQuestSettings>().SetActiveLocalQuestProgression(progression);
                var utils = app.Get<QuestProgressUtils>();
                app.Get<UserService>().Tag(UserTag.Competitve_Onboarding_Complete);
                Assert.True(app.Sync<SyncQuestsSignal>());
                Assert.Equal(QuestType.LinearProgression, app.Get<ClientQuestHolder>().Quests.Single(q => q.Id == "Q_ReachRank1").QuestType);
                Assert.Equal(0, utils.GetLinearQuestProgress());

                bool redeemed = false;
                app.Get<QuestRedemptionCompletedSignal>().AddListener(() => redeemed = true);
                app.Get<CheatCompleteQuestSignal>().Dispatch("Q_ReachRank1");
                // Progress is read only after the redemption signal, because the step advances as
                // the quest is redeemed.
                Assert.True(app.RunUntil(() => redeemed));
                Assert.Equal(1, utils.GetLinearQuestProgress());

                app.Get<DebugSetQuestLinearProgressionSignal>().Dispatch(2);
                // With only two steps (indices 0 and 1), setting the progression to 2 reads back
                // as -1; setting it to 0 restores the first step.
                Assert.Equal(-1, utils.GetLinearQuestProgress());
                app.Get<DebugSetQuestLinearProgressionSignal>().Dispatch(0);
                Assert.Equal(0, utils.GetLinearQuestProgress());
            }
        }
    }
}
