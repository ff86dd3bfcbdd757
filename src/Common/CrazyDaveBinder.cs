/*
 * Registers the Crazy Dave signals, the message runner and the view mediators with a StrangeIoC
 * context. Every signal is bound as a cross-context singleton, so the runner and the mediators
 * receive the same instances in whichever context they are injected. CrazyDaveMessageRunner is
 * bound without ToSingleton, so each injection creates a new runner. GetInstance creates a new
 * binder on every call.
 */
using BravoNor.Application;
using BravoNor.Game;
using BravoNor.Store;
using BravoNor.Tutorial;
using BravoNor.Utilities;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    /// <summary>
    /// These signals carry no payload except ShowCrazyDaveMessageSignal, which carries the already
    /// translated message text.
    /// </summary>
    public class CrazyDaveIntroCompleteSignal : Signal { }
    public class CrazyDaveOutroCompleteSignal : Signal { }
    public class ShowCrazyDaveMessageSignal : Signal<string> { }
    public class ShowCrazyDaveSignal : Signal { }
    public class HideCrazyDaveSignal : Signal { }
    public class CrazyDaveTappedSignal : Signal { }
    public class ScrimHoleObjectClickedSignal : Signal{ }
    public class ScrimHoleClickObjectSignal : Signal{ }

    public class CrazyDaveBinder : MvcsContextBinder
	{
        public static CrazyDaveBinder GetInstance()
        {
            return new CrazyDaveBinder();
        }

        public override void BindInjections(IInjectionBinder binder)
        {
            binder.Bind<CrazyDaveIntroCompleteSignal>().ToSingleton().CrossContext();
            binder.Bind<CrazyDaveOutroCompleteSignal>().ToSingleton().CrossContext();
            binder.Bind<ShowCrazyDaveMessageSignal>().ToSingleton().CrossContext();
            binder.Bind<ShowCrazyDaveSignal>().ToSingleton().CrossContext();
            binder.Bind<HideCrazyDaveSignal>().ToSingleton().CrossContext();
            binder.Bind<CrazyDaveTappedSignal>().ToSingleton().CrossContext();
            binder.Bind<TutorialOverlayedSignal>().ToSingleton().CrossContext();
            binder.Bind<ScrimHoleObjectClickedSignal>().ToSingleton().CrossContext();
            binder.Bind<ScrimHoleClickObjectSignal>().ToSingleton().CrossContext();
            binder.Bind<CrazyDaveMessageRunner>().To<CrazyDaveMessageRunner>().CrossContext();
        }

        public override void BindMediators(IMediationBinder binder)
        {
            // Each view of these types that registers with the context gets its own mediator
            // instance.
            binder.Bind<CrazyDaveView>().To<CrazyDaveViewMediator>();
            binder.Bind<ScreenSpaceScrimView>().To<ScreenSpaceScrimViewMediator>();
        }


    }
}
