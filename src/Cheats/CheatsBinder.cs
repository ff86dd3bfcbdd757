/*
 * Wires the debug and cheat tools into the injection context in three groups. BindInjections makes
 * the config, models, signals and debug-menu entry-set builders available, most of them as
 * singletons and several shared across contexts. BindCommands maps signals to the commands they
 * run, some of them as ordered chains. BindMediators pairs debug views with their mediators.
 * Dispatching RequestDebugEntriesSignal runs one scope command per debug-menu section, in the
 * order listed.
 */
using BravoNor.Application;
using BravoNor.AutomationServer;
using BravoNor.Cheats.Automation;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using BravoNor.PVE;
using BravoNor.PVP;
using BravoNor.Utilities;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace BravoNor.Cheats
{
	public class CheatsBinder : MvcsContextBinder
	{
		public override void BindInjections(IInjectionBinder injectionBinder)
		{
			// Code that injects DebugConfig receives a CheatsConfig. CrossContext lets other
			// contexts resolve this same single instance.
			injectionBinder.Bind<DebugConfig>().To<CheatsConfig>().ToSingleton().CrossContext();

			injectionBinder.Bind<CheatsModel>().ToSingleton().CrossContext();

			// These signals are cross-context singletons, so a dispatch in one context reaches
			// listeners registered in another. Separate per-context instances would never meet.
			injectionBinder.Bind<RequestDebugEntriesSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<DebugEntryHasChangedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<AddDebugEntriesSignal>().ToSingleton().CrossContext();
			// Builders bound without CrossContext are single instances only within this context.
			injectionBinder.Bind<UserDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<PveMenuDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<PerformanceDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<QuestDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<LoggingDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<PvpDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<FacebookDebugEntrySetBuilder>().ToSingleton();
			// Requests for FacebookInfoProvider resolve to the NimbleFacebookInfoProvider
			// implementation.
			injectionBinder.Bind<FacebookInfoProvider>().To<NimbleFacebookInfoProvider>().ToSingleton();
			injectionBinder.Bind<IdentityDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<AssetBundleDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<DraperDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<MetagameDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<PurchasingDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<CheatExceptionThrowerDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<SocialDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<NarrativeDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<ForceInitializeCheatsMenuSignal>().ToSingleton().CrossContext();

			injectionBinder.Bind<ScreenLoaderInfoDebugViewController>().ToSingleton().CrossContext();

			injectionBinder.Bind<DebugMenuModel>().ToSingleton().CrossContext();
			// The canvas provider and the debug menu model are shared across contexts, like the
			// signals above.
			injectionBinder.Bind<DebugCanvasProvider>().To<UnityDebugCanvasProvider>().ToSingleton().CrossContext();
			// The debug canvases' root is an object of the first scene.
			injectionBinder.Bind<DebugCanvasRoot>().ToValue(UnityEngine.Object.FindObjectOfType<DebugCanvasRoot>()).CrossContext();
		}

		/// <summary>
		/// When a signal is bound to several commands, they run in the order listed. In the PVE and
		/// automation chains SetPveCommand runs first, before the screen or game command that
		/// follows it.
		/// </summary>
		public override void BindCommands(ICommandBinder commandBinder)
		{
			// add debug menu item to activate pve
			commandBinder.Bind<ShowDebugPVESignal>()
				.To<SetPveCommand>()
				.To<ShowDebugPVECommand>();

			// automated game launch
			commandBinder.Bind<PlayAutomatedGameSignal>()
				.To<SetPveCommand>()
				.To<PlayAutomatedGameCommand>();

			// This signal shows the automated-game screen instead of launching play, but it still
			// sets PVE first.
			commandBinder.Bind<StartAutomatedGameSignal>()
				.To<SetPveCommand>()
				.To<ShowAutomatedGameCommand>();

			// performance overlay
			commandBinder.Bind<ShowPerformanceMetricsSignal>()
				.To<ShowPerformanceMetricsCommand>();
			// Hiding uses its own signal and command, which look up the overlay that the show
			// command created.
			commandBinder.Bind<HidePerformanceMetricsSignal>()
				.To<HidePerformanceMetricsCommand>();

			//Clear player progress commands
			commandBinder.Bind<ClearPlayerProgressSignal>().To<ClearPlayerProgressCommand>();
			// Each clearing signal maps to exactly one command, so these actions are independent
			// of each other.
			commandBinder.Bind<ClearProgressionNodeProgressSignal>().To<ClearProgressionNodeProgressCommand>();
			//Clear local data
			commandBinder.Bind<ClearLocalDataSignal>().To<ClearLocalDataCommand>();
			//Clear user's credentials
			commandBinder.Bind<ResetCurrentUserSignal>().To<ResetCurrentUserCommand>();

			// add sections to the debug menu (this has to be last so it is after all other add debug sections have executed and injected their set builders)
			commandBinder.Bind<RequestDebugEntriesSignal>()
				.To<UserDebugScopeCommand>()
				.To<FeatureToggleDebugScopeCommand>()
				.To<PveMenuDebugScopeCommand>()
				.To<PerformanceDebugScopeCommand>()
				.To<PvpDebugScopeCommand>()
				.To<MetagameDebugScopeCommand>()
				.To<DraperDebugScopeCommand>()
				.To<PurchasingDebugScopeCommand>()
				.To<QuestDebugScopeCommand>()
				.To<LoggingDebugScopeCommand>()
				.To<FacebookDebugScopeCommand>()
				.To<IdentityDebugScopeCommand>()
				.To<AssetBundleDebugScopeCommand>()
				.To<SocialDebugScopeCommand>()
				.To<CheatExceptionThrowerDebugScopeCommand>()
				.To<NarrativeDebugScopeCommand>();
		}

		/// <summary>
		/// A mediator is created for each instance of the view type it is bound to.
		/// </summary>
		public override void BindMediators(IMediationBinder mediationBinder)
		{
			mediationBinder.Bind<DebugMenuComponent>().To<DebugMenuMediator>();
			mediationBinder.Bind<DebugProgressionMapView>().To<DebugProgressionMapMediator>();
			mediationBinder.Bind<CheatsPerformanceMetricsView>().To<CheatsPerformanceMetricsViewMediator>();
		}
	}
}
