using System.Linq;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Progression;
using BravoNor.ProgressionScreen;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Progression
{
    [Collection("Engine")]
    public class CampaignJobTests
    {
        // The plant campaign's maps: page to the next map and back, then Play starts the current battle.
        [Fact]
        public void MapScreenPagesThroughMapsAndPlaysTheCurrentBattle()
        {
            using (var app = ProgressionJobContext.Create())
            {
                string deckId = app.GiveDeck("Penelopea");
                app.Get<ShowProgressionScreenSignal>().Dispatch(FactionType.Plants);
                ProgressionScreenView view = null;
                Assert.True(app.RunUntil(() => (view = Object.FindObjectOfType<ProgressionScreenView>()) != null && !view.IsTransitioning
                    && GameObject.Find("Campaign_Plant_001_1") != null));
                Assert.True(view.NextButton.activeSelf);
                Assert.False(view.PreviousButton.activeSelf);
                Assert.True(GameObject.Find("Campaign_Plant_001_1").GetComponent<Button>().interactable);
                Assert.False(GameObject.Find("Campaign_Plant_001_2").GetComponent<Button>().interactable);

                view.HandleSelectNextPressed();
                Assert.True(app.RunUntil(() => !view.IsTransitioning && GameObject.Find("Campaign_Plant_001_1") == null));
                Assert.NotNull(GameObject.Find("Campaign_Plant_002_1"));
                Assert.False(view.NextButton.activeSelf);
                view.HandleSelectPreviousPressed();
                Assert.True(app.RunUntil(() => !view.IsTransitioning && GameObject.Find("Campaign_Plant_002_1") == null));

                view.HandlePlayPressed();
                Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen()?.Name == ShowGameCommand.GAME_SCREEN_NAME));
                GameConfig config = app.Get<GameConfig>();
                Assert.Equal("Campaign_Plant_001_1", config.ProgressionNode.NodeId);
                Assert.Equal(deckId, config.PlayerSelectionData.DeckId);
            }
        }
    }
}
