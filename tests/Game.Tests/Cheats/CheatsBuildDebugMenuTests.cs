/*
 * Drives the debug menu through a full app run as a cheats build. The test swaps in a DefineReader
 * whose IsCheatsEnabled returns true, starts the app with a DebugCanvasRoot, puts a
 * DebugMenuComponent under ApplicationRoot, and opens and closes the menu with swipes and named
 * button presses. It checks that a quest cheat raises a user tag and the item's label. It then
 * enters a match through the continue button, applies "Zero My Deck" and ends a turn. The finally
 * block resets the reader so later tests in the "Engine" collection don't see a cheats build.
 */
using System.Linq;
using System.Reflection;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Cheats
{
    [Collection("Engine")]
    public class CheatsBuildDebugMenuTests
    {
        // A cheats build: the test's own DefineReader, which this build never has.
        private class CheatsDefines : DefineReader
        {
            public override bool IsCheatsEnabled()
            {
                return true;
            }
        }

        // A swipe across the screen, as a user opens or closes the menu after its half-second cooldown.
        private static void Swipe(AppHost app)
        {
            // A condition that never holds makes RunUntil simply run 40 frames, so back-to-back
            // swipes are spaced by the menu's cooldown.
            app.RunUntil(() => false, 40);
            // Began at x 50 and Ended at x 1900 on the same y, each in its own frame, give an
            // 1850-pixel horizontal drag.
            Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(50, 500) });
            EngineLoop.RunFrame();
            Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(1900, 500) });
            EngineLoop.RunFrame();
            // Clearing the touches keeps the Ended touch from being read again on later frames.
            Input.SetTouches();
        }

        /// <summary>
        /// Waits up to RunUntil's default frame limit for a Button whose object name equals item,
        /// failing with item as the message. It invokes onClick directly and returns the button's
        /// object so its label can be read later.
        /// </summary>
        private static GameObject Press(AppHost app, string item)
        {
            Button button = null;
            Assert.True(app.RunUntil(() => (button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == item)) != null), item);
            button.onClick.Invoke();
            return button.gameObject;
        }

        [Fact]
        public void TheDebugMenuRunsAQuestCheatAndAnInGameCheatInAMatch()
        {
            // The non-public static Instance field is replaced through reflection, so code reading
            // the reader through that field sees the cheats build.
            FieldInfo defines = typeof(DefineReader).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static);
            defines.SetValue(null, new CheatsDefines());
            try
            {
                using (var app = new AppHost(() => new GameObject("DebugCanvasRoot").AddComponent<DebugCanvasRoot>()))
                {
                    var menu = new GameObject("DebugMenu");
                    menu.transform.SetParent(GameObject.Find("ApplicationRoot").transform);
                    menu.AddComponent<DebugMenuComponent>();
                    ScreenLoader screens = app.Get<ScreenLoader>();
                    // The menu is only used once a screen is on top.
                    Assert.True(app.RunUntil(() => screens.GetTopScreen() != null));

                    Swipe(app);
                    Press(app, "Menu Item: Quests");
                    GameObject games = Press(app, "Menu Item: Plant Games");
                    Press(app, "Detail button: +5");
                    Assert.Equal(5, app.Get<UserService>().GetTagValue(UserTag.QUEST_INFO_TICKER_PLANT));
                    Assert.Equal("Plant Games:\n 5", games.GetComponentInChildren<TextMeshProUGUI>().text);
                    Swipe(app);

                    // The continue button is given again on every frame until the game screen is
                    // on top, which covers frames where the button isn't ready yet.
                    Assert.True(app.RunUntil(() =>
                    {
                        Host.AppStart.Give(new System.Collections.Generic.KeyValuePair<string, string>("ContinueButton", null));
                        return screens.GetTopScreen().Name == ShowGameCommand.GAME_SCREEN_NAME;
                    }));
                    GameView board = null;
                    // The board counts as ready once five lanes exist.
                    Assert.True(app.RunUntil(() => (board = Object.FindObjectOfType<GameView>()) != null && board.Lanes.Count == 5));
                    Assert.True(app.Give("TapArea"));
                    Assert.True(app.RunUntil(() => board.LocalPlayer.GetSun() == 1 && board.LocalHand.GetCards().Count == 4));

                    Swipe(app);
                    Press(app, "Menu Item: Game");
                    Press(app, "Menu Item: Zero My Deck");
                    Swipe(app);
                    Assert.True(app.Give("EndTurnButton"));
                    // Ending the turn raises sun from 1 to 2, within up to 3000 frames. The hand
                    // staying at 4 cards shows that no card was drawn after the deck cheat.
                    Assert.True(app.RunUntil(() => board.LocalPlayer.GetSun() == 2 && board.EndTurnButton.interactable, 3000));
                    Assert.Equal(4, board.LocalHand.GetCards().Count);
                }
            }
            finally
            {
                // Runs even when an assertion fails, so the cheats reader never outlives this
                // test.
                defines.SetValue(null, null);
            }
        }
    }
}
