using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.GameOver;
using BravoNor.Quests;
using BravoNor.Quests.HeroQuest;
using Game.Tests.Progression;
using UnityEngine;
using Xunit;

namespace Game.Tests.Quests
{
    [Collection("Engine")]
    public class QuestPopupJobTests
    {
        // The debug menu grants the chain's second step; the battle on the map is played by the AI (as the debug option to play
        // as the AI does), and with this shuffle it wins and deals the step's damage.
        [Fact]
        public void AWonMatchThatCompletesAHeroQuestShowsItsPopupThenTheNextBattle()
        {
            GameEngine.ShuffleSeed = 2;
            try
            {
                using (AppHost app = QuestApp.Start(QuestApp.TopHud))
                {
                    app.Get<DebugGrantHeroQuestSignal>().Dispatch(new HeroQuestInfo { HeroId = "Penelopea", QuestId = "HQ_Penelopea_2" });
                    Assert.True(app.RunUntil(() => app.Get<ClientQuestHolder>().GetActiveHeroQuest("Penelopea") == "HQ_Penelopea_2"));
                    app.Get<GameConfig>().CheatPlayAsAI = true;
                    app.StartFirstBattle();
                    Assert.True(app.RunUntil(() => Object.FindObjectOfType<GameWonLossView>()?.ResultText.text == "You won!", 20000));
                    ContinuePastTheRollup(app);

                    QuestPopupView popup = null;
                    Assert.True(app.RunUntil(() => (popup = Object.FindObjectOfType<QuestPopupView>())?.HeroQuestPanel != null));
                    var panel = (HeroQuestPanelProgressView)popup.HeroQuestPanel;
                    Assert.Equal(new[] { "Quest Complete", "Penelopea", "Petal Power", "Deal 10 damage with Penelopea" },
                        new[] { popup.TitleLabel.GetComponent<TMPro.TextMeshProUGUI>().text, panel.HeroNameText.text, panel.StepInfoView.TitleLabel.text, panel.StepInfoView.DescriptionLabel.text });
                    // A tap (the popup's art-wired input) collects the rewards, and another dismisses it.
                    Assert.True(app.RunUntil(() => { popup.OnInput(); return popup == null; }));
                    Assert.True(app.RunUntil(() => NextBattleIsPlayed(app)));
                    Assert.Empty(app.Exceptions);
                }
            }
            finally
            {
                GameEngine.ShuffleSeed = null;
            }
        }

        // The chain's first step is issued at the start; a battle that does not move it shows it as a new quest after the
        // roll-up, and the popup goes by itself.
        [Fact]
        public void ANewHeroQuestsPopupGoesByItselfAfterTheMatch()
        {
            using (AppHost app = QuestApp.Start())
            {
                app.StartFirstBattle();
                app.EndMatch(true);
                ContinuePastTheRollup(app);

                QuestPopupView popup = app.Shown<QuestPopupView>("QuestPopupsScreen");
                Assert.Equal(new[] { "New Quest", "Blooming Start", "0 / 3" },
                    new[] { popup.TitleLabel.GetComponent<TMPro.TextMeshProUGUI>().text, popup.Panel.TitleText.text, popup.Panel.ProgressText.text });
                Assert.True(app.RunUntil(() => NextBattleIsPlayed(app)));
                Assert.Empty(app.Exceptions);
            }
        }

        // The won battle's result, its rewards collected, and the roll-up's continue, as the player taps through them.
        private static void ContinuePastTheRollup(AppHost app)
        {
            Assert.True(app.Give("ContinueButton"));
            Assert.True(app.Give("CollectButton"));
            Assert.True(app.RunUntil(() => app.TopScreen() == "QuestRollupScreen"));
            Assert.True(app.Give("ContinueButton"));
        }

        private static bool NextBattleIsPlayed(AppHost app)
        {
            return app.Get<GameConfig>().ProgressionNode.NodeId == "Campaign_Plant_001_2" && app.TopScreen() == ShowGameCommand.GAME_SCREEN_NAME;
        }
    }
}
