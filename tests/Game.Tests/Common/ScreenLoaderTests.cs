/*
 * Drives the screen loader inside a dependency-injection context bound like the app's, loading
 * prefabs from the shipped Assets folder. It checks how the screen stack behaves under replace,
 * overlay, maintain, pop, pop-to and pop-all. Each test runs through WithScreens, which points the
 * engine loop at the shipped assets, builds the context root and registers the Unity resource
 * interpreter. Afterwards it destroys the created objects and restores the previous asset path.
 * Loads complete over frames, so each test issues loader calls, advances a fixed number of frames
 * with EngineLoop.RunFrames, and then inspects the screen grid's layers.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using BravoNor;
using BravoNor.AutomationServer;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.HeroReward;
using BravoNor.Screens.Common;
using BravoNor.UI;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Common
{
    /// <summary>
    /// Joins the Engine collection because it reconfigures the engine loop's global asset path and
    /// creates scene objects.
    /// </summary>
    [Collection("Engine")]
    public class ScreenLoaderTests
    {
        /// <summary>
        /// Discards every timing; only GetCurrentTime returns a value, the engine's frame time.
        /// </summary>
        private class FrameTimeRecorder : AutomationTimeRecorder
        {
            public void RecordTransitionTime(ScreenRequest request, float startTime) { }
            public void RecordTime(string name, float startTime) { }
            public void RecordTimingStep(TimingStep step) { }
            public float GetCurrentTime() { return Time.time; }
        }

        // The screen system as the app context binds it, loading from the shipped Resources.
        private class ScreenContext : MVCSContext
        {
            public ScreenContext(MonoBehaviour view) : base(view) { }

            /// <summary>
            /// Services and signals are singletons, so every screen shares one loader, queue and
            /// signal set. The two screen types are bound without ToSingleton, so each GetInstance
            /// returns a fresh screen request.
            /// </summary>
            protected override void mapBindings()
            {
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
                injectionBinder.Bind<NarrativeLoadableScreen>().To<NarrativeLoadableScreen>();
                injectionBinder.Bind<AddUnityResourceLoaderInterpreterCommand>().To<AddUnityResourceLoaderInterpreterCommand>();
            }
        }

        /// <summary>
        /// Resolves src/Assets three folders above this source file's directory, using the path
        /// CallerFilePath supplies at compile time, so the result does not depend on the working
        /// directory.
        /// </summary>
        private static string ShippedAssets([CallerFilePath] string file = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "../../../src/Assets"));
        }

        private static void WithScreens(Action<ScreenContext, ScreenLoader> test)
        {
            // Saves the current data path so the finally block can restore it; the persistent path
            // is passed through unchanged.
            string assets = Application.dataPath, persistent = Application.persistentDataPath;
            EngineLoop.Configure(ShippedAssets(), persistent);
            var root = new GameObject("ApplicationRoot");
            var contextView = root.AddComponent<ContextView>();
            var context = new ScreenContext(contextView);
            contextView.context = context;
            try
            {
                // Runs before the test touches the loader, so resource loads go through the Unity
                // loader interpreter.
                context.injectionBinder.GetInstance<AddUnityResourceLoaderInterpreterCommand>().Execute();
                test(context, context.injectionBinder.GetInstance<ScreenLoader>());
            }
            finally
            {
                // Destroying the root removes the context view and everything under it; the object
                // named RoutineRunner is also destroyed so the next test starts without it.
                Object.DestroyImmediate(root);
                Object.DestroyImmediate(GameObject.Find("RoutineRunner"));
                EngineLoop.Configure(assets, persistent);
            }
        }

        /// <summary>
        /// Resolves a new request on each call, because the type is not bound as a singleton, and
        /// then fills in its name and prefab paths.
        /// </summary>
        private static PrefabListLoadableScreen Screen(ScreenContext context, string name, params string[] prefabPaths)
        {
            var screen = context.injectionBinder.GetInstance<PrefabListLoadableScreen>();
            screen.Name = name;
            screen.PrefabPaths.AddRange(prefabPaths);
            return screen;
        }

        /// <summary>
        /// Throws a null reference if no screen is on top.
        /// </summary>
        private static GameObject Root(ScreenLoader loader)
        {
            return loader.GetTopScreen().RootGameObject;
        }

        /// <summary>
        /// The overlay adds a second layer and keeps the landing screen active. The pop removes
        /// only the overlay and leaves landing on top and interactable again.
        /// </summary>
        [Fact]
        public void OverlayKeepsTheScreenBelowAndPopDestroysOnlyTheOverlay()
        {
            WithScreens((context, loader) =>
            {
                loader.ReplaceScreenAsync(Screen(context, "LandingScreen", "Bootstrap/ReusableDownloadScreen"));
                EngineLoop.RunFrames(5);
                GameObject landing = Root(loader);
                Assert.NotNull(landing.GetComponentInChildren<Canvas>());

                loader.OverlayScreenBlocking(Screen(context, "SettingsScreen", "Bootstrap/ReusableDownloadScreen"));
                EngineLoop.RunFrames(5);
                GameObject settings = Root(loader);
                Assert.Equal(2, loader.GetScreenGrid().GetNumberOfActiveLayers());
                Assert.True(landing.activeSelf && settings.activeSelf);

                loader.PopScreen();
                EngineLoop.RunFrames(5);
                // Unity's overloaded == reports a destroyed object as equal to null, so this
                // checks destruction where Assert.Null would not.
                Assert.True(settings == null);
                Assert.Equal("LandingScreen", loader.GetTopScreen().Name);
                Assert.True(landing.activeSelf);
                // An interactable CanvasGroup shows the lower screen takes input again once the
                // overlay is gone.
                Assert.True(landing.GetComponent<CanvasGroup>().interactable);
            });
        }

        /// <summary>
        /// Maintain hides the replaced screen on the same layer, so only one layer is active.
        /// Popping destroys the new screen and reactivates the hidden one, and a plain replace then
        /// destroys it, leaving one request on layer 0.
        /// </summary>
        [Fact]
        public void ReplaceDestroysTheOldScreenWhileMaintainHidesItUntilThePop()
        {
            WithScreens((context, loader) =>
            {
                loader.ReplaceScreenAsync(Screen(context, "Splash"));
                EngineLoop.RunFrames(5);
                GameObject splash = Root(loader);

                loader.ReplaceScreenAndMaintainAsync(Screen(context, "PrologueNarrative"));
                EngineLoop.RunFrames(5);
                GameObject prologue = Root(loader);
                Assert.False(splash.activeSelf);
                Assert.Equal(1, loader.GetScreenGrid().GetNumberOfActiveLayers());
                // The visible screen on layer 0 is the new top, not the hidden splash.
                Assert.Same(loader.GetTopScreen(), loader.GetScreenGrid().GetVisibleScreenOnLayer(0));

                loader.PopScreen();
                EngineLoop.RunFrames(5);
                Assert.True(prologue == null);
                Assert.True(splash.activeSelf);

                loader.ReplaceScreenAsync(Screen(context, "LandingScreen"));
                EngineLoop.RunFrames(5);
                Assert.True(splash == null);
                Assert.Single(loader.GetScreenGrid().GetLayer(0).ScreenRequests);
            });
        }

        [Fact]
        public void PopToAndPopAllAndShowUnwindTheStack()
        {
            WithScreens((context, loader) =>
            {
                loader.ReplaceScreenAsync(Screen(context, "Game"));
                // All three calls are queued before any frame runs; the ten frames let them finish
                // in order. That leaves Game on layer 0, PVEYouWon on layer 1 and GameOverRewards
                // on top.
                loader.OverlayScreenAsync(Screen(context, "PVEYouWon"));
                loader.OverlayScreenAsync(Screen(context, "GameOverRewards"));
                EngineLoop.RunFrames(10);
                GameObject won = loader.GetScreenGrid().GetVisibleScreenOnLayer(1).RootGameObject;
                GameObject rewards = Root(loader);

                loader.PopToScreen("PVEYouWon");
                // A pop to a name not on the stack changes nothing: after both calls only the
                // rewards screen is gone and two layers stay active.
                loader.PopToScreen("NoSuchScreen");
                EngineLoop.RunFrames(5);
                Assert.True(rewards == null);
                Assert.True(won.activeSelf);
                Assert.Equal(2, loader.GetScreenGrid().GetNumberOfActiveLayers());

                // Destroys every existing screen and leaves the new one as the only request on
                // layer 0.
                loader.PopAllAndShow(Screen(context, "ReusableDownloadScreen", "Bootstrap/ReusableDownloadScreen"));
                EngineLoop.RunFrames(10);
                Assert.True(won == null);
                Assert.Equal("ReusableDownloadScreen", loader.GetTopScreen().Name);
                Assert.Single(loader.GetScreenGrid().GetLayer(0).ScreenRequests);
                Assert.NotNull(Root(loader).GetComponentInChildren<Canvas>());
            });
        }

        /// <summary>
        /// One real prefab and one missing path: the screen still loads and its view registers. A
        /// single tap on Continue completes the narrative exactly once.
        /// </summary>
        [Fact]
        public void PrologueCompletesWhenThePlayerTapsThroughIt()
        {
            WithScreens((context, loader) =>
            {
                var prologue = context.injectionBinder.GetInstance<NarrativeLoadableScreen>();
                prologue.Name = "PrologueNarrative";
                prologue.PrefabPaths.Add("Prefabs/FTUE/Prologue");
                prologue.PrefabPaths.Add("Prefabs/FTUE/NoSuchPrefab");
                int completed = 0;
                prologue.OnNarrativeComplete.AddOnce(() => completed++);
                loader.ReplaceScreenAndMaintainAsync(prologue);
                EngineLoop.RunFrames(10);

                var view = Root(loader).GetComponentInChildren<NarrativeScreenView>();
                Assert.True(view.registeredWithContext);
                // The click goes straight to the button's handler with event data for the current
                // event system, without simulated input.
                view.ContinueButton.OnPointerClick(new PointerEventData(EventSystem.current));
                Assert.Equal(1, completed);
            });
        }

        /// <summary>
        /// For a missing path the async load still calls back within two frames, passing null, and
        /// the synchronous load also returns null.
        /// </summary>
        [Fact]
        public void AsyncLoadOfAMissingResourceCallsBackWithNull()
        {
            WithScreens((context, loader) =>
            {
                var resources = context.injectionBinder.GetInstance<ResourceLoader>();
                bool called = false;
                GameObject loaded = null;
                resources.LoadResourceAsync<GameObject>("Prefabs/NoSuchPrefab", prefab => { called = true; loaded = prefab; });
                EngineLoop.RunFrames(2);
                Assert.True(called);
                Assert.Null(loaded);
                Assert.Null(resources.LoadResource<GameObject>("Prefabs/NoSuchPrefab"));
            });
        }
    }
}
