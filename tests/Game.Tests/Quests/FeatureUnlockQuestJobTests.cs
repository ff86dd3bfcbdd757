/*
 * Checks two parts of the mulligan unlock quest: completing it turns the feature on and drops the
 * quest from both the active and the available unlock lists, and its toast shows the quest's
 * message and reports being dismissed. Both tests begin from QuestApp.Start, so the start-up quest
 * sync has already run.
 */
using BravoNor.Quests;
using UnityEngine;
using Xunit;

namespace Game.Tests.Quests
{
    [Collection("Engine")]
    public class FeatureUnlockQuestJobTests
    {
        [Fact]
        public void TurningInTheUnlockQuestUnlocksTheFeatureAndDropsTheQuest()
        {
            using (AppHost app = QuestApp.Start())
            {
                var quests = app.Get<QuestProvider>();
                var unlocks = app.Get<FeatureUnlockUtils>();
                Assert.False(unlocks.IsMulliganUnlocked());

                app.Get<CheatCompleteQuestSignal>().Dispatch("F_UnlockMulligan");

                // The unlock arrives some frames after the cheat, so the check polls with RunUntil
                // instead of asserting at once.
                Assert.True(app.RunUntil(() => unlocks.IsMulliganUnlocked()));
                Assert.DoesNotContain("F_UnlockMulligan", quests.GetActiveQuests());
                Assert.DoesNotContain("F_UnlockMulligan", unlocks.GetFeatureUnlockAvailableQuests());
            }
        }

        // The quest rollup mediator dispatches the toast signal for a completed unlock quest.
        [Fact]
        public void UnlockToastShowsTheQuestsMessage()
        {
            using (AppHost app = QuestApp.Start())
            {
                app.Get<ShowFeatureUnlockToastScreenSignal>().Dispatch(new ToastArguments { Id = "F_UnlockMulligan", PrefabName = "FeatureUnlockToastScreen", PushScreenInsteadOfReplace = true });

                FeatureUnlockToastScreenView toast = null;
                Assert.True(app.RunUntil(() => (toast = Object.FindObjectOfType<FeatureUnlockToastScreenView>()) != null));
                Assert.Equal("Mulligan unlocked! You can now redraw your opening hand.", toast.MessageText.text);
                bool dismissed = false;
                app.Get<FeatureUnlockToastScreenDismissedSignal>().AddListener(() => dismissed = true);
                // The dismissed flag is read right after this call with no frames run, so the
                // dismissal signal must be dispatched within the continue handler itself.
                toast.OnContinueButtonClicked();
                Assert.True(dismissed);
            }
        }
    }
}
