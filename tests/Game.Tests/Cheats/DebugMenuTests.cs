using System.Collections.Generic;
using System.Linq;
using BravoNor;
using BravoNor.Application;
using BravoNor.AutomationServer;
using BravoNor.Cheats;
using BravoNor.Cheats.Automation;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Utilities;
using strange.extensions.context.impl;
using Game.Tests.Collection;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Cheats
{
    [Collection("Engine")]
    public class DebugMenuTests
    {
        private class CheatsDefines : DefineReader
        {
            public override bool IsCheatsEnabled() { return true; }
        }

        // The debug menu as CheatsBinder binds it, with the Performance scope in the entries request.
        private class DebugMenuContext : BaseContext
        {
            public DebugMenuContext(MonoBehaviour view) : base(view, true) { }

            protected override Signal GetStartSignal()
            {
                return injectionBinder.GetInstance<ForceInitializeCheatsMenuSignal>();
            }

            protected override void mapBindings()
            {
                injectionBinder.Bind<ContextAddedSignal>().ToSingleton();
                injectionBinder.Bind<ContextRemovedSignal>().ToSingleton();
                injectionBinder.Bind<DefineReader>().ToValue(new CheatsDefines());
                injectionBinder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton();
                injectionBinder.Bind<IRoutineRunner>().To<RoutineRunner>().ToSingleton();
                injectionBinder.Bind<ResourceLoader>().To<UnityResourceLoader>().ToSingleton();
                injectionBinder.Bind<ResourceInstantiator>().To<UnityResourceInstantiator>().ToSingleton();
                injectionBinder.Bind<ObjectLifecycleManager>().To<UnityObjectLifecycleManager>().ToSingleton();
                injectionBinder.Bind<FilePaths>().ToSingleton();
                injectionBinder.Bind<JsonClassDeserializationWrapper>().ToSingleton();
                injectionBinder.Bind<AutomationServerData>().ToSingleton();
                injectionBinder.Bind<ScreenLoaderInfoDebugViewController>().ToValue(new ScreenLoaderInfoDebugViewController()).ToInject(false);
                injectionBinder.Bind<PlayAutomatedGameSignal>().ToSingleton();

                injectionBinder.Bind<DebugConfig>().To<CheatsConfig>().ToSingleton();
                injectionBinder.Bind<DebugMenuModel>().ToSingleton();
                injectionBinder.Bind<RequestDebugEntriesSignal>().ToSingleton();
                injectionBinder.Bind<DebugEntryHasChangedSignal>().ToSingleton();
                injectionBinder.Bind<AddDebugEntriesSignal>().ToSingleton();
                injectionBinder.Bind<ForceInitializeCheatsMenuSignal>().ToSingleton();
                injectionBinder.Bind<PerformanceDebugEntrySetBuilder>().ToSingleton();
                commandBinder.Bind<ShowPerformanceMetricsSignal>().To<ShowPerformanceMetricsCommand>();
                commandBinder.Bind<HidePerformanceMetricsSignal>().To<HidePerformanceMetricsCommand>();
                commandBinder.Bind<RequestDebugEntriesSignal>().To<PerformanceDebugScopeCommand>();
                mediationBinder.Bind<DebugMenuComponent>().To<DebugMenuMediator>();
            }
        }

        private static GameObject Find(GameObject root, string name)
        {
            return root.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
        }

        private static void Press(GameObject root, string itemName)
        {
            GameObject item = Find(root, "Menu Item: " + itemName);
            Assert.True(item != null, "no menu item " + itemName);
            item.GetComponent<Button>().onClick.Invoke();
        }

        private static void WithMenu(System.Action<DebugMenuContext, DebugMenuComponent, GameObject> test)
        {
            CollectionTestAssets.WithShippedAssets(() =>
            {
                var root = new GameObject("ApplicationRoot");
                var contextView = root.AddComponent<ContextView>();
                var context = new DebugMenuContext(contextView);
                contextView.context = context;
                var menu = new GameObject("DebugMenu");
                menu.transform.SetParent(root.transform);
                var view = menu.AddComponent<DebugMenuComponent>();
                try
                {
                    EngineLoop.RunFrame();
                    test(context, view, root);
                }
                finally
                {
                    Object.DestroyImmediate(root);
                    EngineLoop.RunFrame();
                }
            });
        }

        [Fact]
        public void TheGestureRequestsTheEntriesFilesThemByPathAndAMetricsEntryOpensTheOverlay()
        {
            WithMenu((context, view, root) =>
            {
                view.ShowOrHideMenuGestureDetected.Dispatch();

                Assert.True(context.injectionBinder.GetInstance<DebugMenuModel>().DebugMenuOpen);
                Assert.NotNull(Find(root, "Menu Item: Game"));
                Press(root, "Performance");
                Press(root, "Toggle Metrics : Fps");
                GameObject overlay = GameObject.Find("PerformanceMetrics(Clone)");
                Assert.NotNull(overlay);
                Assert.Equal(PerformanceRunType.Fps, overlay.GetComponent<CheatsPerformanceMetricsView>().RunType);
                Assert.True(context.injectionBinder.GetInstance<DebugConfig>().PerformanceMetricsVisible);

                Press(root, "Toggle Metrics : Fps");
                EngineLoop.RunFrame();
                Assert.Null(GameObject.Find("PerformanceMetrics(Clone)"));

                view.ShowOrHideMenuGestureDetected.Dispatch();
                EngineLoop.RunFrame();
                Assert.Null(Find(root, "Debug Menu"));
            });
        }

        [Fact]
        public void EntriesThatArriveAfterTheMenuOpenedAreFiledUnderTheirSubmenuAndShown()
        {
            WithMenu((context, view, root) =>
            {
                view.ShowOrHideMenuGestureDetected.Dispatch();
                var late = new DebugMenuEntrySet();
                late.AddActionEntry("Game/Late/Entry", () => { });
                context.injectionBinder.GetInstance<AddDebugEntriesSignal>().Dispatch(late.Entries);
                EngineLoop.RunFrame();

                Press(root, "Game");
                Assert.NotNull(Find(root, "Menu Item: Max FPS"));
                Press(root, "Late");
                Assert.NotNull(Find(root, "Menu Item: Entry"));
            });
        }
    }
}
