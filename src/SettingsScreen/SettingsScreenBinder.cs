/*
 * Supplies the settings screen's bindings through three overrides: injected types,
 * view-to-mediator pairs and one command binding. GetInstance creates a new binder on each call,
 * so a binder object is not shared between callers.
 */
using BravoNor.Application;
using BravoNor.Common;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace BravoNor.SettingsScreen
{
    /// <summary>
    /// Registers the settings overlay: what its open button injects, the mediators of its views
    /// and the generic overlay signal of its screen buttons.
    /// </summary>
    public class SettingsScreenBinder : MvcsContextBinder
    {
        public static SettingsScreenBinder GetInstance()
        {
            return new SettingsScreenBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            // Bound to itself without ToSingleton, so under StrangeIoC's default each injection
            // gets a new SettingsLoadableScreen; CrossContext makes the binding reachable from
            // other contexts too.
            injectionBinder.Bind<SettingsLoadableScreen>().To<SettingsLoadableScreen>().CrossContext();
            // These are singletons across contexts, so every injection point, in this context or
            // another, gets the same model and the same signal instances.
            injectionBinder.Bind<SettingsScreenModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenIsVisibleSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ConcedForPlayerSignal>().ToSingleton().CrossContext();
        }

        public override void BindMediators(IMediationBinder mediationBinder)
        {
            mediationBinder.Bind<SettingsScreenView>().To<SettingsScreenViewMediator>();
            mediationBinder.Bind<SettingsTabView>().To<SettingsTabViewMediator>();
            mediationBinder.Bind<MusicSliderView>().To<MusicSliderViewMediator>();
            mediationBinder.Bind<SfxSliderView>().To<SfxSliderViewMediator>();
            mediationBinder.Bind<NotificationsToggleView>().To<NotificationsToggleViewMediator>();
            mediationBinder.Bind<SetUsageSharingButtonView>().To<SetUsageSharingButtonViewMediator>();
            mediationBinder.Bind<ViewLegalUrlButtonView>().To<ViewLegalUrlButtonViewMediator>();
            mediationBinder.Bind<ConcedeButtonView>().To<ConcedeButtonViewMediator>();
            mediationBinder.Bind<AccountInfoButtonView>().To<AccountInfoButtonMediator>();
        }

        public override void BindCommands(ICommandBinder commandBinder)
        {
            // Under StrangeIoC's command binding, each dispatch of ShowScreenSignal runs its own
            // ShowScreenCommand.
            commandBinder.Bind<ShowScreenSignal>().To<ShowScreenCommand>();
        }
    }
}
