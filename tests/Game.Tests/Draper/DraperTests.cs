using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BravoNor;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Draper;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Utilities;
using LanroNix.DraperClient;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Draper
{
    [Collection("Engine")]
    public class DraperTests
    {
        private class StartAdsSignal : Signal
        {
        }

        // The ad services as the app context binds them, with the GATS attribute builder (the debug
        // alternative) in place of the player-data providers.
        private class AdsContext : BaseContext
        {
            public AdsContext(MonoBehaviour view) : base(view, true) { }

            protected override Signal GetStartSignal()
            {
                return injectionBinder.GetInstance<StartAdsSignal>();
            }

            protected override void mapBindings()
            {
                base.mapBindings();
                injectionBinder.Bind<ContextAddedSignal>().ToSingleton();
                injectionBinder.Bind<ContextRemovedSignal>().ToSingleton();
                injectionBinder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton();
                injectionBinder.Bind<IRoutineRunner>().To<RoutineRunner>().ToSingleton();
                injectionBinder.Bind<IActionRouter>().To<MainThreadActionRouter>().ToSingleton();
                injectionBinder.Bind<TimerFactory>().To<UtcTimerFactory>().ToSingleton();
                injectionBinder.Bind<DefineReader>().ToValue(DefineReader.GetInstance());
                injectionBinder.Bind<FilePaths>().ToSingleton();
                injectionBinder.Bind<BuildInfoProvider>().To<UnityBuildInfoProvider>().ToSingleton();
                injectionBinder.Bind<ServerEnvironment>().ToSingleton();
                injectionBinder.Bind<HttpFactory>().ToSingleton();
                injectionBinder.Bind<GatsFactory>().ToSingleton();
                injectionBinder.Bind<GatsClientInterface>().To<HeroesGatsClient>().ToSingleton();
                injectionBinder.Bind<DraperAttributesBuilderInterface>().To<GatsDraperAttributesBuilder>().ToSingleton();
                injectionBinder.Bind<DraperBase>().ToSingleton();
                injectionBinder.Bind<DraperAdShownSignal>().ToSingleton();
                injectionBinder.Bind<DraperService>().Bind<DraperServiceHolder>().To<DraperServiceHolder>().ToSingleton();
                injectionBinder.Bind<HeroesDraperClient>().To<HeroesDraperClientImpl>().ToSingleton();
                injectionBinder.Bind<HeroesDraperInterstitialCoordinator>().To<HeroesDraperInterstitialCoordinatorImpl>().ToSingleton();
                commandBinder.Bind<StartAdsSignal>().InSequence().Once()
                    .To<InitializeDraperCommand>()
                    .To<LoadAndShowSessionStartDraperInterstitialCommand>();
            }
        }

        [Fact]
        public void SessionStartInterstitialIsRequestedAndNothingIsShownWhenTheServiceHasNoAd()
        {
            var root = new GameObject("ApplicationRoot");
            var contextView = root.AddComponent<ContextView>();
            var context = new AdsContext(contextView);
            contextView.context = context;
            try
            {
                var draperBase = context.injectionBinder.GetInstance<DraperBase>();
                var coordinator = (HeroesDraperInterstitialCoordinatorImpl)context.injectionBinder.GetInstance<HeroesDraperInterstitialCoordinator>();
                var request = Assert.Single(draperBase.Requests);
                Assert.Equal("Load", request.Kind);
                Assert.Equal(DraperPlacementNames.SessionStartInterstitial, request.PlacementName);
                Assert.Contains("AgeVerified", request.Attributes.Keys);
                Assert.Equal(InterstitialCoordinatorState.Idle, coordinator.GetCurrentState());

                int adShown = 0;
                context.injectionBinder.GetInstance<DraperAdShownSignal>().AddListener(() => adShown++);
                bool? clicked = null;
                coordinator.Load(DraperPlacementNames.POST_PVE_GAME_INTERSTITIAL);
                coordinator.ShowIfReady(wasClicked => clicked = wasClicked);

                Assert.False(clicked);
                Assert.Equal(0, adShown);
                Assert.DoesNotContain(draperBase.Requests, r => r.Kind == "Show");
            }
            finally
            {
                Object.DestroyImmediate(root);
                EngineLoop.RunFrame();
            }
        }

        [Fact]
        public void AdClickActionsGoToTheirSignalsAndTheRestToTheSdk()
        {
            var binder = new InjectionBinder();
            binder.Bind<StartOneClickPurchaseSignal>().ToSingleton();
            binder.Bind<ShowScreenSignal>().ToSingleton();
            binder.Bind<RateUsAdClickedSignal>().ToSingleton();
            binder.Bind<HeroesNativeAdProviderActionDelegatee>().ToSingleton();
            var delegatee = binder.GetInstance<HeroesNativeAdProviderActionDelegatee>();
            var provider = new DraperNativeCanvasAdProvider();
            delegatee.DefaultHandler = provider.DoAction;
            var received = new List<string>();
            binder.GetInstance<StartOneClickPurchaseSignal>().AddListener(sku => received.Add("buy " + sku));
            binder.GetInstance<ShowScreenSignal>().AddListener(screen => received.Add("open " + screen));
            binder.GetInstance<RateUsAdClickedSignal>().AddListener(() => received.Add("rated"));

            delegatee.HandleAction(new Hashtable { { "action", "Purchase:gems_100" } }, true);
            delegatee.HandleAction(new Hashtable { { "action", "Purchase:gems_500" } }, false);
            delegatee.HandleAction(new Hashtable { { "action", "OpenScreen:store-packs" } }, false);
            delegatee.HandleAction(new Hashtable { { "action", "Rate:market://app" } }, true);
            delegatee.HandleAction(new Hashtable { { "action", "http://example.invalid/" } }, true);

            Assert.Equal(new[] { "buy gems_100", "open store-packs", "rated" }, received);
            Assert.Equal(new[] { "market://app", "http://example.invalid/" }, provider.HandledActions.Select(a => (string)a["action"]));
        }
    }
}
