/*
 * Checks start-up screens and error paths. The landing signal replaces every stacked screen with
 * the landing screen. Pack loading and out-of-disk failures reach the error log and the fatal
 * error view. Message boxes close before their callbacks run. LoadPacksSignal and
 * MissingArtMapPaths let a test run only the two pack loading commands, with an art map path of
 * its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using BravoNor;
using BravoNor.Application;
using BravoNor.AutomationServer;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.LandingScreen;
using BravoNor.Multiplayer.Config;
using BravoNor.Screens.Common;
using BravoNor.SplashScreen;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Start
{
    [Collection("Engine")]
    public class StartScreensTests
    {
        private class LoadPacksSignal : Signal { }

        private class MissingArtMapPaths : FilePaths
        {
            /// <summary>
            /// The art map path the error test binds. Loading from it is expected to log the art
            /// map failure.
            /// </summary>
            public override string GetPackArtMapPath() { return "Data/NoSuchPackArtMap"; }
        }

        [Fact]
        public void TheLandingSignalReplacesEveryScreenWithTheLandingScreen()
        {
            using (AppHost app = new AppHost())
            {
                ScreenLoader loader = app.Get<ScreenLoader>();
                Assert.True(app.RunUntil(() => loader.GetTopScreen() != null));
                // The roots are kept so the test can check later that the landing signal destroyed
                // them, since a destroyed Unity object compares equal to null.
                GameObject prologueRoot = loader.GetTopScreen().RootGameObject;
                // A settings screen is overlaid on the prologue, so two screens are stacked when
                // the landing signal fires.
                var settings = app.Get<PrefabListLoadableScreen>();
                settings.Name = "SettingsScreen";
                loader.OverlayScreenAsync(settings);
                Assert.True(app.RunUntil(() => loader.GetTopScreen().Name == "SettingsScreen"));
                GameObject settingsRoot = loader.GetTopScreen().RootGameObject;

                app.Get<LoadAssetsAndShowLandingScreenSignal>().Dispatch();
                Assert.True(app.RunUntil(() => loader.GetTopScreen().Name == "LandingScreen"));

                Assert.True(app.RunUntil(() => prologueRoot == null && settingsRoot == null));
                // Only one layer of the screen grid is still active.
                Assert.Equal(1, loader.GetScreenGrid().GetNumberOfActiveLayers());
                BuildView build = null;
                Assert.True(app.RunUntil(() => (build = loader.GetTopScreen().RootGameObject.GetComponentInChildren<BuildView>()) != null));
                // The landing screen's build text begins with the application version.
                Assert.StartsWith(UnityEngine.Application.version, build.BuildText.text);
            }
        }

        [Fact]
        public void StartUpFailuresReachTheErrorViews()
        {
            using (AppHost app = new AppHost())
            {
                var logged = new List<string>();
                UnityEngine.Application.LogCallback record = (message, stack, type) => { if (type == LogType.Error) logged.Add(message); };
                UnityEngine.Application.logMessageReceived += record;
                try
                {
                    // FilePaths is rebound before the sequence runs, so the art map command reads
                    // the replaced path.
                    app.Context.injectionBinder.Bind<FilePaths>().To<MissingArtMapPaths>().ToSingleton();
                    app.Context.injectionBinder.Bind<LoadPacksSignal>().ToSingleton();
                    // In sequence, pack data loads first and the art map second, and the only
                    // error logged is the art map's.
                    app.Context.commandBinder.Bind<LoadPacksSignal>().InSequence().To<LoadPackDataCommand>().To<LoadPackArtMapCommand>();
                    app.Get<LoadPacksSignal>().Dispatch();
                    Assert.Equal(new[] { "Failed to load PackArtMap." }, logged);

                    // Passing true lets GetComponentInChildren find inactive objects, and the
                    // fatal error view stays inactive until the out-of-disk signal shows it.
                    GameObject fatalErrorScreen = ((GameObject)app.Context.contextView).GetComponentInChildren<FatalErrorView>(true).gameObject;
                    Assert.False(fatalErrorScreen.activeSelf);
                    app.Get<FatalOutOfDiskErrorSignal>().Dispatch();
                    Assert.True(fatalErrorScreen.activeSelf);
                }
                finally
                {
                    UnityEngine.Application.logMessageReceived -= record;
                }
            }
        }

        [Fact]
        public void MessageBoxesCloseBeforeRunningTheChosenAction()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            {
                ScreenLoader loader = app.Get<ScreenLoader>();
                string answer = null;
                app.Get<ShowGenericYesNoMessageBoxSignal>().Dispatch(new GenericYesNoMessageBoxParameters
                {
                    MessageText = "EXIT_CONFIRM_MESSAGE",
                    OnYesButtonTapped = () => answer = "yes:" + loader.GetTopScreen().Name,
                    OnNoButtonTapped = () => answer = "no"
                });
                Assert.True(app.RunUntil(() => loader.GetTopScreen().Name == "GenericYesNoMessageBox"));
                Assert.True(app.Give("YesButton"));
                Assert.True(app.RunUntil(() => answer != null));
                Assert.Equal("yes:LandingScreen", answer);

                bool dismissed = false;
                app.Get<ShowGenericErrorMessageBoxSignal>().Dispatch(new GenericErrorMessageBoxParameters
                {
                    MessageText = "NO_SUCH_KEY",
                    OnDialogDismissed = () => dismissed = loader.GetTopScreen().Name == "LandingScreen"
                });
                Assert.True(app.RunUntil(() => loader.GetTopScreen().Name == ScreenName.GENERIC_ERROR_MSG_BOX));
                Assert.True(app.Give("ErrorOkButton"));
                Assert.True(app.RunUntil(() => dismissed));
            }
        }
    }
}
