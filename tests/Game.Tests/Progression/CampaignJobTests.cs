using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.ProgressionScreen;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Progression
{
    [Collection("Engine")]
    public class CampaignJobTests
    {
        // From the landing screen, the plant campaign's maps: page to the next map and back (the arrows' art calls the
        // view's handlers), then the first battle picked on the map starts its game with the faction's deck.
        [Fact]
        public void MapScreenPagesThroughMapsAndStartsThePickedBattle()
        {
            using (var app = AppHost.StartReturningPlayer())
            {
                string deckId = app.GiveDeck("Penelopea");
                // As the landing screen's campaign button does.
                app.Get<ShowProgressionScreenSignal>().Dispatch(FactionType.Plants);
                ProgressionScreenView view = null;
                Assert.True(app.RunUntil(() => (view = Object.FindObjectOfType<ProgressionScreenView>()) != null && !view.IsTransitioning
                    && GameObject.Find("Campaign_Plant_001_1") != null));
                Assert.True(view.NextButton.activeSelf);
                Assert.False(view.PreviousButton.activeSelf);
                Assert.False(GameObject.Find("Campaign_Plant_001_2").GetComponent<Button>().interactable);

                view.HandleSelectNextPressed();
                Assert.True(app.RunUntil(() => !view.IsTransitioning && GameObject.Find("Campaign_Plant_001_1") == null));
                Assert.NotNull(GameObject.Find("Campaign_Plant_002_1"));
                Assert.False(view.NextButton.activeSelf);
                view.HandleSelectPreviousPressed();
                Assert.True(app.RunUntil(() => !view.IsTransitioning && GameObject.Find("Campaign_Plant_002_1") == null));

                Assert.True(app.Give("Campaign_Plant_001_1"));
                Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen()?.Name == ShowGameCommand.GAME_SCREEN_NAME));
                GameConfig config = app.Get<GameConfig>();
                Assert.Equal("Campaign_Plant_001_1", config.ProgressionNode.NodeId);
                Assert.Equal(deckId, config.PlayerSelectionData.DeckId);
            }
        }
    }
}
