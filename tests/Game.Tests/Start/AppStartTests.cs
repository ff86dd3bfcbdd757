/*
 * Checks start-up through the log and the screen loader. The first test collects the name of each
 * command the debug log reports as finished, and compares the start-up steps among them with the
 * expected order. It then taps a new player through the prologue into the first match. The second
 * test checks that a returning player lands on the landing screen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BravoNor.Common;
using UnityEngine;
using Xunit;

namespace Game.Tests.Start
{
    [Collection("Engine")]
    public class AppStartTests
    {
        /// <summary>
        /// The expected order of the start-up commands. Finished commands not in this list are
        /// filtered out before comparing.
        /// </summary>
        private static readonly string[] Steps =
        {
            "DebugGlobalExceptionHandlerCommand", "WaitForGatsCommand", "EnforceMinimumAppVersionCommand",
            "LoadPackArtMapCommand", "InitializeCopernicusCommand",
            "UpdateIdentityCommand", "InitializeUIBehaviorTrackersCommand", "StartSocialServiceCommand",
            "StartAssetBundleDownloadProcessCommand", "ShowAssetBundleDownloadProgressCommand", "LoadAssetBundleVersionMapCommand",
            "CheckForManifestUpdatesCommand", "LoadUnityManifestFromServerCommand", "LoadAssetPathsManifestCommand",
            "WaitForAssetBundleDownloadCompleteCommand", "CopyFtueStreamingAudioCommand", "HideInitScreenCommand"
        };

        [Fact]
        public void StartSignalRunsEachStartUpStepInOrderThenThePrologueLeadsIntoTheFirstMatch()
        {
            List<string> finished = new List<string>();
            UnityEngine.Application.LogCallback log = (text, stack, type) =>
            {
                // Captures the command name from the debug line logged when a command finishes.
                Match step = Regex.Match(text, @"\[COMMANDS\]\[DEBUG\] (\w+) finished");
                if (step.Success)
                {
                    finished.Add(step.Groups[1].Value);
                }
            };
            // Added before the host starts, so even the first start-up step's log line is caught.
            UnityEngine.Application.logMessageReceived += log;
            try
            {
                using (AppHost app = new AppHost())
                {
                    ScreenLoader screens = app.Get<ScreenLoader>();
                    // A new player's first screen after the init screen is the prologue.
                    Assert.True(app.RunUntil(() => screens.GetTopScreen() != null));
                    Assert.Equal("PrologueNarrative", screens.GetTopScreen().Name);
                    // Tapping through the prologue leads a new player into the first-time-user match.
                    Assert.True(app.RunUntil(() =>
                    {
                        // Each poll taps the continue button until the top screen is the game.
                        Host.AppStart.Give(new KeyValuePair<string, string>("ContinueButton", null));
                        return screens.GetTopScreen().Name == "Game";
                    }));
                    // Distinct keeps only each step's first finish, so a step that finishes again
                    // later does not break the order.
                    Assert.Equal(Steps, finished.Where(Steps.Contains).Distinct());
                    Assert.Null(GameObject.Find("InitScreen(Clone)"));
                }
            }
            finally
            {
                // Removed even when an assert fails, because logMessageReceived is a static event
                // that outlives the test.
                UnityEngine.Application.logMessageReceived -= log;
            }
        }
    
        [Fact]
        public void AReturningPlayerWhoFinishedTheFirstMatchLandsOnTheLandingScreen()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            {
                Assert.Equal("LandingScreen", app.Get<ScreenLoader>().GetTopScreen().Name);
            }
        }
    }
}
