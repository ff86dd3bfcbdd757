using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using BravoNor;
using BravoNor.Application;
using BravoNor.AutomationServer;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Core.Serialization;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Multiplayer.Networking;
using BravoNor.Quests;
using BravoNor.Screens.Common;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Game.Tests.Game
{
    // The app side a match runs under, bound as the app context would (cross-context), with the
    // show-game signals joined to ShowGameCommand; services of other areas that a match only
    // reads get a fake answering defaults (empty lists, false, null).
    public sealed class MatchTestApp : IDisposable
    {
        private readonly string Persistent = Path.Combine(Path.GetTempPath(), "match-" + Guid.NewGuid().ToString("N"));
        private readonly GameObject Root;

        private class AppLikeContext : BaseContext
        {
            public AppLikeContext(MonoBehaviour view) : base(view, true) { }

            protected override Signal GetStartSignal() { return injectionBinder.GetInstance<StartAppSignal>(); }

            protected override void mapBindings()
            {
                Cross<StartAppSignal>();
                Cross<ContextAddedSignal>();
                Cross<ContextRemovedSignal>();
                Cross<GameConfig>();
                Cross<BravoNor.MatchType>();
                Cross<PvpModel>();
                Cross<GenericSoundSignal>();
                injectionBinder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton().CrossContext();
                injectionBinder.Bind<IRoutineRunner>().To<RoutineRunner>().ToSingleton().CrossContext();
                injectionBinder.Bind<ObjectLifecycleManager>().To<UnityObjectLifecycleManager>().ToSingleton().CrossContext();
                Cross<UnityResourceLoader>();
                injectionBinder.Bind<ResourceLoader>().To<IdInterpreterLoader>().ToSingleton().CrossContext();
                injectionBinder.Bind<ResourceInstantiator>().To<UnityResourceInstantiator>().ToSingleton().CrossContext();
                injectionBinder.Bind<GameObjectInstantiator>().To<UnityResourceInstantiator>().ToSingleton().CrossContext();
                injectionBinder.Bind<ResourceCache>().To<HeroesResourceCache>().ToSingleton().CrossContext();
                Cross<ScreenTransitionViewFactory>();
                Cross<ScreenTransitionFactory>();
                Cross<ScreenTransitionQueue>();
                injectionBinder.Bind<ScreenLoader>().To<HeroesScreenLoader>().ToSingleton().CrossContext();
                Cross<ApplyTopHudConfigSignal>();
                Cross<AddScreenToLayerSignal>();
                Cross<SetFadeStateSignal>();
                Cross<ScreenLoadedSignal>();
                injectionBinder.Bind<PrefabListLoadableScreen>().To<PrefabListLoadableScreen>().CrossContext();
                injectionBinder.Bind<AddUnityResourceLoaderInterpreterCommand>().To<AddUnityResourceLoaderInterpreterCommand>();
                injectionBinder.Bind<JsonClassDeserializationWrapper>().ToSingleton().CrossContext();
                injectionBinder.Bind<CardDataProvider>().To<CardDataMapper>().ToSingleton().CrossContext();
                injectionBinder.Bind<HeroDataService>().To<JsonHeroDataService>().ToSingleton().CrossContext();
                injectionBinder.Bind<DeckDataService>().To<JsonDeckDataService>().ToSingleton().CrossContext();
                Cross<ConfigurableDeckDataService>();
                Cross<QuestDefinitionDataService>();
                Cross<QuestRefreshTimeKeeper>();
                injectionBinder.Bind<LocalizationMapper>().ToValue(new LocalizationMapper()).ToInject(false).CrossContext();
                foreach (Type service in new[] { typeof(AutomationTimeRecorder), typeof(UserService), typeof(FeatureUnlockUtils), typeof(DebugConfig),
                    typeof(AsyncScheduler), typeof(QuestProvider), typeof(IHeroQuestProgressService) })
                {
                    injectionBinder.Bind(service).ToValue(DefaultsProxy.Create(service)).ToInject(false).CrossContext();
                }
                commandBinder.Bind<ShowGameSignal>().To<ShowGameCommand>();
                commandBinder.Bind<ShowVersusScreenSignal>().To<ShowGameCommand>();
            }

            private void Cross<T>()
            {
                injectionBinder.Bind<T>().ToSingleton().CrossContext();
            }
        }

        public MatchTestApp()
        {
            EngineLoop.Reset();
            EngineLoop.Configure(ShippedAssets(), Persistent);
            Root = new GameObject("ApplicationRoot");
            var view = Root.AddComponent<ContextView>();
            Context = new AppLikeContext(view);
            view.context = Context;
            Get<AddUnityResourceLoaderInterpreterCommand>().Execute();
            ((CardDataMapper)Get<CardDataProvider>()).LoadCardData();
            ((JsonHeroDataService)Get<HeroDataService>()).LoadHeroData();
        }

        public BaseContext Context { get; }

        public T Get<T>()
        {
            return Context.injectionBinder.GetInstance<T>();
        }

        public GameView Board
        {
            get { return UnityEngine.Object.FindObjectOfType<GameView>(); }
        }

        public bool RunUntil(Func<bool> condition, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
            {
                EngineLoop.RunFrame();
            }
            return condition();
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            EngineLoop.RunFrame();
            Directory.Delete(Persistent, true);
        }

        private static string ShippedAssets([CallerFilePath] string file = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "../../../src/Assets"));
        }

        // An interface answered with defaults: empty collections for collection results.
        public class DefaultsProxy : DispatchProxy
        {
            public static object Create(Type service)
            {
                MethodInfo create = typeof(DispatchProxy).GetMethod("Create", 2, Type.EmptyTypes).MakeGenericMethod(service, typeof(DefaultsProxy));
                return create.Invoke(null, null);
            }

            protected override object Invoke(MethodInfo method, object[] args)
            {
                Type type = method.ReturnType;
                if (type == typeof(void) || type == typeof(string))
                {
                    return null;
                }
                if (type.IsValueType)
                {
                    return Activator.CreateInstance(type);
                }
                if (typeof(IEnumerable).IsAssignableFrom(type) && type.IsGenericType)
                {
                    Type list = typeof(List<>).MakeGenericType(type.GetGenericArguments()[0]);
                    return type.IsAssignableFrom(list) ? Activator.CreateInstance(list) : null;
                }
                return null;
            }
        }
    }
}
