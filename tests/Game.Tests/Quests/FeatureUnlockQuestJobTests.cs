using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Quests;
using strange.extensions.signal.impl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Quests
{
    [Collection("Engine")]
    public class FeatureUnlockQuestJobTests
    {
        private class GamePlayedSignal : Signal { }

        [Fact]
        public void GamesPlayedCompleteTheUnlockQuestWhoseTurnInUnlocksTheFeatureAndQueuesTheNext()
        {
            using (var context = QuestJobContext.Create())
            {
                context.commandBinder.Bind<GamePlayedSignal>().To<ProgressFeatureUnlockQuestsCommand>();
                var quests = context.Get<QuestProvider>();
                var unlocks = context.Get<FeatureUnlockUtils>();
                Assert.True(context.SyncQuests());
                Assert.Contains("F_UnlockMulligan", quests.GetActiveQuests());
                Assert.DoesNotContain("F_UnlockZombieHQ", quests.GetActiveQuests());

                for (int game = 0; game < 2; game++)
                {
                    context.Get<UserService>().Tag(UserTag.CompletedCasualGames, 1);
                    context.Get<GamePlayedSignal>().Dispatch();
                }
                context.Get<TurnInPendingQuestsSignal>().Dispatch();

                Assert.True(context.RunUntil(() => unlocks.IsMulliganUnlocked()));
                Assert.DoesNotContain("F_UnlockMulligan", quests.GetActiveQuests());
                Assert.Contains("F_UnlockZombieHQ", quests.GetActiveQuests());
                Assert.Empty(unlocks.GetFeatureUnlockAvailableQuests().FindAll(id => id == "F_UnlockMulligan"));
            }
        }

        [Fact]
        public void UnlockToastShowsTheQuestsMessage()
        {
            using (var context = QuestJobContext.Create())
            {
                context.Get<ShowFeatureUnlockToastScreenSignal>().Dispatch(new ToastArguments { Id = "F_UnlockMulligan", PrefabName = "FeatureUnlockToastScreen", PushScreenInsteadOfReplace = true });

                FeatureUnlockToastScreenView toast = null;
                Assert.True(context.RunUntil(() => (toast = Object.FindObjectOfType<FeatureUnlockToastScreenView>()) != null));
                Assert.Equal("Mulligan unlocked! You can now redraw your opening hand.", toast.MessageText.text);
                bool dismissed = false;
                context.Get<FeatureUnlockToastScreenDismissedSignal>().AddListener(() => dismissed = true);
                toast.OnContinueButtonClicked();
                Assert.True(dismissed);
            }
        }
    }
}
