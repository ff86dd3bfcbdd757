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
        private class FrameTimeRecorder : AutomationTimeRecorder
        {
            public void RecordTransitionTime(ScreenRequest request, float startTime) { }
            public void RecordTime(string name, float startTime) { }
            public void RecordTimingStep(TimingStep step) { }
            public float GetCurrentTime() { return Time.time; }
        }

        private class StartSignal : Signal { }

        private class LoadPacksSignal : Signal { }

        private class MissingArtMapPaths : FilePaths
        {
            public override string GetPackArtMapPath() { return "Data/NoSuchPackArtMap"; }
        }

        // The screen system, the start's views and commands, bound as the app context binds them.
        private class StartContext : BaseContext
        {
            public StartContext(MonoBehaviour view) : base(view, true) { }

            protected override Signal GetStartSignal()
            {
                return injectionBinder.GetInstance<StartSignal>();
            }

            protected override void mapBindings()
            {
                injectionBinder.Bind<ContextAddedSignal>().ToSingleton();
                injectionBinder.Bind<ContextRemovedSignal>().ToSingleton();
                injectionBinder.Bind<FatalErrorSignal>().ToSingleton();
                injectionBinder.Bind<FatalOutOfDiskErrorSignal>().ToSingleton();
                injectionBinder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton();
                injectionBinder.Bind<IRoutineRunner>().To<RoutineRunner>().ToSingleton();
                injectionBinder.Bind<AutomationTimeRecorder>().ToValue(new FrameTimeRecorder());
                injectionBinder.Bind<ObjectLifecycleManager>().To<UnityObjectLifecycleManager>().ToSingleton();
                injectionBinder.Bind<UnityResourceLoader>().ToSingleton();
                injectionBinder.Bind<ResourceLoader>().To<IdInterpreterLoader>().ToSingleton();
                injectionBinder.Bind<ResourceInstantiator>().To<UnityResourceInstantiator>().ToSingleton();
                injectionBinder.Bind<ScreenTransitionViewFactory>().ToSingleton();
                injectionBinder.Bind<ScreenTransitionFactory>().ToSingleton();
                injectionBinder.Bind<ScreenTransitionQueue>().ToSingleton();
                injectionBinder.Bind<ScreenLoader>().To<HeroesScreenLoader>().ToSingleton();
                injectionBinder.Bind<GenericSoundSignal>().ToSingleton();
                injectionBinder.Bind<ApplyTopHudConfigSignal>().ToSingleton();
                injectionBinder.Bind<AddScreenToLayerSignal>().ToSingleton();
                injectionBinder.Bind<SetFadeStateSignal>().ToSingleton();
                injectionBinder.Bind<ScreenLoadedSignal>().ToSingleton();
                injectionBinder.Bind<PrefabListLoadableScreen>().To<PrefabListLoadableScreen>();
                injectionBinder.Bind<DefineReader>().ToValue(DefineReader.GetInstance());
                injectionBinder.Bind<BuildInfoProvider>().To<UnityBuildInfoProvider>().ToSingleton();
                injectionBinder.Bind<FileSystem>().To<FileSystemImpl>().ToSingleton();
                injectionBinder.Bind<LocalizedStringReader>().To<AssetBundleLocalizedStringReader>();
                injectionBinder.Bind<LocalizationMapper>().ToSingleton();
                injectionBinder.Bind<FilePaths>().To<MissingArtMapPaths>().ToSingleton();
                injectionBinder.Bind<StringLoader>().To<ResourceStringLoader>().ToSingleton();
                injectionBinder.Bind<JsonClassDeserializationWrapper>().ToSingleton();
                injectionBinder.Bind<PackDataModel>().ToSingleton();
                commandBinder.Bind<StartSignal>().To<AddUnityResourceLoaderInterpreterCommand>();
                commandBinder.Bind<LoadPacksSignal>().InSequence().To<LoadPackDataCommand>().To<LoadPackArtMapCommand>();
                commandBinder.Bind<LoadAssetsAndShowLandingScreenSignal>().To<ShowLandingScreenCommand>();
                commandBinder.Bind<ShowGenericYesNoMessageBoxSignal>().To<ShowGenericYesNoMessageBoxCommand>();
                commandBinder.Bind<ShowGenericErrorMessageBoxSignal>().To<ShowGenericErrorMessageBoxCommand>();
                commandBinder.Bind<HideGenericErrorMessageSignal>().To<HideGenericErrorMessageCommand>();
                mediationBinder.Bind<BuildView>().To<BuildViewMediator>();
                mediationBinder.Bind<ApplicationErrorView>().To<ApplicationErrorViewMediator>();
                mediationBinder.Bind<FatalErrorView>().To<FatalErrorViewMediator>();
                CommonMediationBindingsForTheStart(mediationBinder);
            }

            private static void CommonMediationBindingsForTheStart(strange.extensions.mediation.api.IMediationBinder binder)
            {
                binder.Bind<GenericYesNoMessageBoxView>().To<GenericYesNoMessageBoxViewMediator>();
                binder.Bind<GenericErrorMessageBoxView>().To<GenericErrorMessageBoxViewMediator>();
            }
        }

        private static string ShippedAssets([CallerFilePath] string file = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "../../../src/Assets"));
        }

        private static void WithStart(Action<StartContext, ScreenLoader> test)
        {
            string assets = UnityEngine.Application.dataPath, persistent = UnityEngine.Application.persistentDataPath;
            EngineLoop.Configure(ShippedAssets(), persistent);
            var root = new GameObject("ApplicationRoot");
            var contextView = root.AddComponent<ContextView>();
            var context = new StartContext(contextView);
            contextView.context = context;
            try
            {
                test(context, context.injectionBinder.GetInstance<ScreenLoader>());
            }
            finally
            {
                Object.DestroyImmediate(root);
                Object.DestroyImmediate(GameObject.Find("RoutineRunner"));
                EngineLoop.Configure(assets, persistent);
            }
        }

        private static void Click(string objectName)
        {
            ExecuteEvents.Execute(GameObject.Find(objectName), new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        }

        [Fact]
        public void TheLandingSignalReplacesEveryScreenWithTheLandingScreen()
        {
            WithStart((context, loader) =>
            {
                var prologue = context.injectionBinder.GetInstance<PrefabListLoadableScreen>();
                prologue.Name = "PrologueNarrative";
                loader.ReplaceScreenAsync(prologue);
                EngineLoop.RunFrames(5);
                GameObject prologueRoot = loader.GetTopScreen().RootGameObject;
                var settings = context.injectionBinder.GetInstance<PrefabListLoadableScreen>();
                settings.Name = "SettingsScreen";
                loader.OverlayScreenAsync(settings);
                EngineLoop.RunFrames(5);
                GameObject settingsRoot = loader.GetTopScreen().RootGameObject;

                context.injectionBinder.GetInstance<LoadAssetsAndShowLandingScreenSignal>().Dispatch();
                EngineLoop.RunFrames(10);

                Assert.Equal("LandingScreen", loader.GetTopScreen().Name);
                Assert.True(prologueRoot == null && settingsRoot == null);
                Assert.Equal(1, loader.GetScreenGrid().GetNumberOfActiveLayers());
                var build = loader.GetTopScreen().RootGameObject.GetComponentInChildren<BuildView>();
                Assert.StartsWith(UnityEngine.Application.version, build.BuildText.text);
            });
        }

        [Fact]
        public void StartUpFailuresReachTheErrorViews()
        {
            WithStart((context, loader) =>
            {
                var errorView = new GameObject("ApplicationError").AddComponent<ApplicationErrorView>();
                var fatalView = new GameObject("FatalError").AddComponent<FatalErrorView>();
                fatalView.gameObject.SetActive(false);
                var logged = new List<string>();
                UnityEngine.Application.LogCallback record = (message, stack, type) => { if (type == LogType.Error) logged.Add(message); };
                UnityEngine.Application.logMessageReceived += record;
                try
                {
                    context.injectionBinder.GetInstance<LoadPacksSignal>().Dispatch();
                    Assert.Equal(new[] { "Failed to load PackArtMap." }, logged);

                    context.injectionBinder.GetInstance<FatalOutOfDiskErrorSignal>().Dispatch();
                    Assert.True(fatalView.gameObject.activeSelf);
                }
                finally
                {
                    UnityEngine.Application.logMessageReceived -= record;
                    Object.DestroyImmediate(errorView.gameObject);
                    Object.DestroyImmediate(fatalView.gameObject);
                }
            });
        }

        [Fact]
        public void MessageBoxesCloseBeforeRunningTheChosenAction()
        {
            WithStart((context, loader) =>
            {
                context.injectionBinder.GetInstance<LoadAssetsAndShowLandingScreenSignal>().Dispatch();
                EngineLoop.RunFrames(10);
                string answer = null;
                context.injectionBinder.GetInstance<ShowGenericYesNoMessageBoxSignal>().Dispatch(new GenericYesNoMessageBoxParameters
                {
                    MessageText = "EXIT_CONFIRM_MESSAGE",
                    OnYesButtonTapped = () => answer = "yes:" + loader.GetTopScreen().Name,
                    OnNoButtonTapped = () => answer = "no"
                });
                EngineLoop.RunFrames(10);
                Assert.Equal("GenericYesNoMessageBox", loader.GetTopScreen().Name);
                Click("YesButton");
                Click("YesButton");
                Assert.Equal("yes:LandingScreen", answer);

                bool dismissed = false;
                context.injectionBinder.GetInstance<ShowGenericErrorMessageBoxSignal>().Dispatch(new GenericErrorMessageBoxParameters
                {
                    MessageText = "NO_SUCH_KEY",
                    OnDialogDismissed = () => dismissed = loader.GetTopScreen().Name == "LandingScreen"
                });
                EngineLoop.RunFrames(10);
                Assert.Equal(ScreenName.GENERIC_ERROR_MSG_BOX, loader.GetTopScreen().Name);
                Click("ErrorOkButton");
                Assert.True(dismissed);
            });
        }
    }
}
