/*
 * Configures the application's root StrangeIoC context: BindInjections maps abstractions to
 * implementations, BindMediators pairs one view with its mediator, and BindCommands wires the
 * focus and minimize signals to commands. Nearly every injection is ToSingleton().CrossContext(),
 * so one lazily built instance is shared by this context and every child context.
 * Platform-specific choices are made by asking the DefineReader given to the constructor. These
 * choices cover the native bridge, battery monitor, language querier and JSON wrappers, and each
 * is made once, when the bindings are created.
 */
using LanroNix.Cheats;
using Lanronix.Copernicus;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Networking;
using BravoNor.Utilities;
using BravoNor.Common;
using BravoNor.Common.Localization;
using BravoNor.ContentDelivery;
using BravoNor.Core.Serialization;
using BravoNor.Core.Utilities;
using BravoNor.Game;
using BravoNor.UI;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace BravoNor.Application
{
    public class ApplicationBinder : MvcsContextBinder
    {
        /// <summary>
        /// Source of every platform and feature check in this binder; it is also exposed to
        /// injectees through the value binding in BindInjections.
        /// </summary>
        private readonly DefineReader Defines;

        public ApplicationBinder(DefineReader defines)
        {
            Defines = defines;
        }

        /// <summary>
        /// Uses the process-wide DefineReader instance; constructing the binder with another
        /// DefineReader, whose queries are virtual, changes which implementations get bound.
        /// </summary>
        public static ApplicationBinder GetInstance()
        {
            return new ApplicationBinder(DefineReader.GetInstance());
        }

        /// <summary>
        /// Override this to provide bindings for the injection binder.
        /// The injection binder is the most extensive of the binders exposed.
        /// It is also the most extensible.
        /// There are three fundamental elements to an injection: the
        /// injection binding, the binder, and the reflector.
        /// 1) The *binding* maintains information about how to treat a particular
        /// item if it is requested to be injected
        /// 2) The *binder* is the API used for mapping bindings
        /// 3) The *reflector* interprets the class and determines what to inject and how.
        /// </summary>
        /// <param name="injectionBinder">The common binder exposed by strange.</param>
        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            // CrossContext publishes the binding to the cross-context binder, so contexts created
            // later resolve to this same singleton instead of building their own.
            injectionBinder.Bind<ObjectLifecycleManager>().To<UnityObjectLifecycleManager>().ToSingleton().CrossContext();

            // Signals are singletons so that a dispatch anywhere reaches listeners registered in
            // any context; ApplicationErrorViewMediator and CopyLocalizedStringsCommand share the
            // FatalErrorSignal bound below, for example.
            injectionBinder.Bind<AppGainedFocusSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AppLostFocusSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AppPauseStatusChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AppQuitSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<FatalErrorSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<FatalOutOfDiskErrorSignal>().ToSingleton().CrossContext();

            // Chaining two Bind calls puts both keys on one binding, so injecting Logger or
            // NimbleLogLevelChanger yields the same UnityLogger instance.
            injectionBinder.Bind<Logger>().Bind<NimbleLogLevelChanger>().To<UnityLogger>().ToSingleton().CrossContext();

            // ChannelLogger and ChannelLoggerServer resolve to one ChannelLoggerServer; likewise
            // UnityChannelLogger and LogLevelChanger share one UnityChannelLogger on the next
            // line.
            injectionBinder.Bind<ChannelLogger>().Bind<ChannelLoggerServer>().To<ChannelLoggerServer>().ToSingleton().CrossContext();
            injectionBinder.Bind<UnityChannelLogger>().Bind<LogLevelChanger>().To<UnityChannelLogger>().ToSingleton().CrossContext();
            injectionBinder.Bind<ChannelLoggerHistory>().To<ChannelLoggerHistory>().ToSingleton().CrossContext();

            injectionBinder.Bind<ContextAddedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ContextRemovedSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<TeslaManager>().ToSingleton().CrossContext();

            injectionBinder.Bind<IRoutineRunner>().To<RoutineRunner>().ToSingleton().CrossContext();
            // Unlike its neighbours this binding has no CrossContext, so child contexts cannot
            // resolve CachingRoutineRunner from here.
            injectionBinder.Bind<CachingRoutineRunner>().To<UnityCachingRoutineRunner>().ToSingleton();
            injectionBinder.Bind<IActionRouter>().To<MainThreadActionRouter>().ToSingleton().CrossContext();
            injectionBinder.Bind<CancelableDelayHandler>().To<UnityCancelableDelayHandler>().ToSingleton().CrossContext();

            injectionBinder.Bind<LevelStack>().ToSingleton().CrossContext();
            injectionBinder.Bind<FilePaths>().ToSingleton().CrossContext();
            injectionBinder.Bind<FileSystem>().To<FileSystemImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<IFileReader>().To<FileReader>().ToSingleton().CrossContext();
            // ToValue hands out the exact instance passed to the constructor rather than
            // constructing one.
            injectionBinder.Bind<DefineReader>().ToValue(Defines).CrossContext();
            // The factory runs now, while bindings are built, so its result is fixed before any
            // injection happens.
            injectionBinder.Bind<PlatformProvider>().ToValue(PlatformProviderFactory.CreatePlatformProvider()).CrossContext();

            // JSON wrappers go through a helper because their implementation depends on the time
            // tracking define.
            BindJsonWrappers(injectionBinder);

            injectionBinder.Bind<CsvUtilFactory>().ToSingleton().CrossContext();

            injectionBinder.Bind<ShakeScreenSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<InputNotifierState>().ToSingleton().CrossContext();

            injectionBinder.Bind<StringLoader>().To<ResourceStringLoader>().ToSingleton().CrossContext();
            injectionBinder.Bind<BinaryLoader>().To<ResourceBinaryLoader>().ToSingleton().CrossContext();
            injectionBinder.Bind<StringReaderLoader>().To<StringReaderLocalLoader>().ToSingleton().CrossContext();

            injectionBinder.Bind<PlayerPrefsProvider>().To<UnityPlayerPrefsProvider>().ToSingleton().CrossContext();

            BindBatteryLevelMonitor(injectionBinder);

            injectionBinder.Bind<TopHudProvider>().ToSingleton().CrossContext();

            // Android is tested before iOS; any other target, including the editor, gets
            // EditorPlatformBridge, whose language code call throws.
            if (Defines.IsAndroid())
            {
                injectionBinder.Bind<NativePlatformBridge>().To<AndroidPlatformBridge>().ToSingleton().CrossContext();
            }
            else if (Defines.IsIOS())
            {
                injectionBinder.Bind<NativePlatformBridge>().To<IOSPlatformBridge>().ToSingleton().CrossContext();
            }
            else
            {
                injectionBinder.Bind<NativePlatformBridge>().To<EditorPlatformBridge>().ToSingleton().CrossContext();
            }

            injectionBinder.Bind<LocalizationMapper>().ToSingleton().CrossContext();
            injectionBinder.Bind<IDetectedLocaleSanitizer>().To<DetectedLocaleSanitizer>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocaleProvider>().To<PlatformLocaleProvider>().ToSingleton().CrossContext();
            // Only the editor check matters here; device builds of every platform share
            // SystemLanguageQuerier.
            if (Defines.IsEditor())
            {
                injectionBinder.Bind<ILanguageQuerier>().To<EditorSystemLanguageQuerier>().ToSingleton().CrossContext();
            }
            else
            {
                injectionBinder.Bind<ILanguageQuerier>().To<SystemLanguageQuerier>().ToSingleton().CrossContext();
            }

            injectionBinder.Bind<ILanguageCodeCorrector>().To<LanguageCodeCorrector>().ToSingleton().CrossContext();
            injectionBinder.Bind<LanguageSupporter>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalizedFontProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<StringFormatter>().ToSingleton().CrossContext();
            injectionBinder.Bind<InlineTextTagMapper>().ToSingleton().CrossContext();
            injectionBinder.Bind<InlineTextTagConverter>().ToSingleton().CrossContext();
            // No ToSingleton, so each injection of LocalizedStringReader gets a new
            // AssetBundleLocalizedStringReader.
            injectionBinder.Bind<LocalizedStringReader>().To<AssetBundleLocalizedStringReader>().CrossContext();

            // Also not a singleton, so each injectee gets its own Stopwatch and timing in one
            // cannot reset another's.
            injectionBinder.Bind<Stopwatch>().To<Stopwatch>();
            injectionBinder.Bind<TimeProvider>().To<UnityTimeProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<DateTimeFactory>().To<SystemDateTimeFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<TimerFactory>().To<UtcTimerFactory>().ToSingleton().CrossContext();

            // Singleton but not CrossContext, so the random generator and guid generator are local
            // to this context.
            injectionBinder.Bind<MtRandom>().ToSingleton();
            injectionBinder.Bind<GuidGenerator>().ToSingleton();

            injectionBinder.Bind<SessionInfoProvider>().To<HeroesSessionInfoProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<SystemInfoProvider>().To<UnitySystemInfoProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<BuildInfoProvider>().To<UnityBuildInfoProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<UniqueDeviceIdentifierProvider>().To<UnityUniqueDeviceIdentifierProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<DeviceInfoProvider>().To<UnityDeviceInfoProvider>().ToSingleton().CrossContext();

            // Transient binding: a new factory instance is built per injection.
            injectionBinder.Bind<HeroesNimbleApplicationEnvironmentFactory>().To<HeroesNimbleApplicationEnvironmentFactoryImpl>();
            injectionBinder.Bind<NimbleTelemetry>().To<NimbleTelemetryWrapper>().ToSingleton().CrossContext();
            injectionBinder.Bind<NimbleSynergyEnvironment>().To<NimbleSynergyEnvironmentWrapper>().ToSingleton().CrossContext();

            // The Gats client, key provider, throttles and initializer are singletons shared
            // across contexts, so every context sees the same client state.
            injectionBinder.Bind<GatsAvailableSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GatsFactory>().To<GatsFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<GatsClientInterface>().To<HeroesGatsClient>().ToSingleton().CrossContext();
            injectionBinder.Bind<GatsKeyProvider>().To<GatsKeyProviderComponent>().ToSingleton().CrossContext();
            injectionBinder.Bind<GatsThrottle>().ToSingleton().CrossContext();
            injectionBinder.Bind<CheatThrottle>().ToSingleton().CrossContext();
            injectionBinder.Bind<IThrottleProvider>().To<ThrottleDecider>().ToSingleton().CrossContext();
            injectionBinder.Bind<ICustomErrorLogDataAggregator>().To<CustomErrorLogDataAggregator>().ToSingleton().CrossContext();
            injectionBinder.Bind<GatsInitializer>().ToSingleton().CrossContext();

            injectionBinder.Bind<SlackCrashPoster>().ToSingleton().CrossContext();
        }

        private void BindJsonWrappers(IInjectionBinder injectionBinder)
        {
            // Time tracking swaps in the AutomationServer timed wrappers under the same injection
            // keys, so consumers of JsonWrapper and JsonClassDeserializationWrapper need no
            // change.
            if (Defines.IsTimeTrackingEnabled())
            {
                injectionBinder.Bind<JsonWrapper>().To<AutomationServer.TimedJsonWrapper>().ToSingleton().CrossContext();
                injectionBinder.Bind<JsonClassDeserializationWrapper>().To<AutomationServer.TimedJsonClassSerializationWrapper>().ToSingleton().CrossContext();
            }
            else
            {
                // Each type is bound to itself, so the concrete wrapper classes are built on first
                // request.
                injectionBinder.Bind<JsonWrapper>().ToSingleton().CrossContext();
                injectionBinder.Bind<JsonClassDeserializationWrapper>().ToSingleton().CrossContext();
            }
        }

        private void BindBatteryLevelMonitor(IInjectionBinder injectionBinder)
        {
            // Same platform order as the native bridge: Android, then iOS, then the editor monitor
            // for everything else.
            if (Defines.IsAndroid())
            {
                injectionBinder.Bind<IBatteryLevelMonitor>().To<AndroidBatteryLevelMonitor>().ToSingleton().CrossContext();
            }
            else if (Defines.IsIOS())
            {
                injectionBinder.Bind<IBatteryLevelMonitor>().To<IosBatteryLevelMonitor>().ToSingleton().CrossContext();
            }
            else
            {
                injectionBinder.Bind<IBatteryLevelMonitor>().To<EditorBatteryLevelMonitor>().ToSingleton().CrossContext();
            }
        }

        /// <summary>
        /// Override this to provide bindings for the mediation binder
        /// </summary>
        /// <param name="mediationBinder">The common binder exposed by strange.</param>
        public override void BindMediators(IMediationBinder mediationBinder)
        {
            // Only the landing screen build view gets a mediator here; shared screen views are
            // paired in CommonMediationBindings.
            mediationBinder.Bind<LandingScreen.BuildView>().To<LandingScreen.BuildViewMediator>();
        }
        
        /// <summary>
        /// Override this to provide bindings for the command binder
        /// </summary>
        /// <param name="commandBinder">The common binder exposed by strange.</param>
        public override void BindCommands(ICommandBinder commandBinder)
        {
            // One dispatch of AppGainedFocusSignal triggers all three commands bound in this
            // chain, with the Copernicus session start listed first.
            commandBinder.Bind<AppGainedFocusSignal>()
                .To<CopernicusEvents.SendCopernicusSessionStartFromAppFocusCommand>()
                .To<Progression.FunnelHandleFocusGainedCommand>()
                .To<CopernicusEvents.UIBehaviorHandleFocusGainedCommand>();

            // Focus loss triggers only the funnel and UI behaviour commands; no session command is
            // bound for it.
            commandBinder.Bind<AppLostFocusSignal>()
                .To<Progression.FunnelHandleFocusLostCommand>()
                .To<CopernicusEvents.UIBehaviorHandleFocusLostCommand>();

            // Dispatching MinimizeAndroidAppSignal from anywhere in this context runs
            // MinimizeAndroidAppCommand.
            commandBinder.Bind<MinimizeAndroidAppSignal>().To<MinimizeAndroidAppCommand>();
        }
    }
}
