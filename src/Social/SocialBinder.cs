/*
 * Registers the social feature's injection, view-mediator and signal-command bindings for a
 * StrangeIoC context. Bindings marked CrossContext are shared with other contexts, and the rest
 * stay local to this one. Several signals are bound both as injection singletons and to commands.
 * Dispatching the injected instance of such a signal then runs its command; examples are the
 * presence-status, friends-rank update and network lost/restored signals.
 */
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Cheats;
using BravoNor.PVP;

namespace BravoNor.Social
{
	public class SocialBinder: MvcsContextBinder
	{
		public SocialBinder() { }
		/// <summary>
		/// Each call returns a new binder, not a shared instance.
		/// </summary>
		public static SocialBinder GetInstance() { return new SocialBinder(); }

		public override void BindInjections(IInjectionBinder injectionBinder)
		{
			// Every class that injects SocialService in this context, such as the debug-menu
			// builder, receives this one HeroesSocialService.
			injectionBinder.Bind<SocialService>().To<HeroesSocialService>().ToSingleton();
			injectionBinder.Bind<INetworkMonitorService>().To<SocialNetworkMonitorService>().ToSingleton();
			injectionBinder.Bind<OnChatMessageSignal>().ToSingleton();
			injectionBinder.Bind<OnPendingInviteSignal>().ToSingleton();
			injectionBinder.Bind<TryDisplayFriendsScreenSignal>().ToSingleton();
			injectionBinder.Bind<HeroesPresence>().ToSingleton();
			injectionBinder.Bind<DisableChatIconSignal>().ToSingleton().CrossContext();

			//Social Ranking/Tower of Fate
			injectionBinder.Bind<HeroesCustomPresenceMetadataService>().ToSingleton().CrossContext();
			// Without ToSingleton, each injection of these converters gets its own new instance.
			injectionBinder.Bind<IFriendRankDataConverter>().To<FriendRankDataConverter>()
				.CrossContext();
			injectionBinder.Bind<IFriendRankDataDtoConverter>().To<FriendRankDataDtoConverter>()
				.CrossContext();
			injectionBinder.Bind<IFriendsRankService>().To<FriendsRankService>().ToSingleton().CrossContext();
			
			
			injectionBinder.Bind<FriendRankJsonDataService>().ToSingleton().CrossContext();
			injectionBinder.Bind<UpdateFriendsRankListSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<OnUpdateFriendsRankListCompleteSignal>().ToSingleton().CrossContext();
			
			injectionBinder.Bind<SocialTelemetryService>().ToSingleton().CrossContext();
			
			//Login Changed
			injectionBinder.Bind<SocialLoginStatusChangedSignal>().ToSingleton().CrossContext();

			injectionBinder.Bind<SocialIdentityReconciliationSignal>().ToSingleton().CrossContext();

			injectionBinder.Bind<SocialAccountSelectionSignal>().ToSingleton().CrossContext();

			// NOTE: Keeping these signals in crosscontext might cause backward firing if they do not match 		
			// between this and app context. 
			injectionBinder.Bind<NetworkLostSignal>().ToSingleton();
			injectionBinder.Bind<NetworkRestoredSignal>().ToSingleton();

			// Shared across contexts and also mapped to SetPresenceStatusCommand below, so this
			// binding's single instance is the one that triggers the command.
			injectionBinder.Bind<SetPresenceStatusSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<SocialPresenceSetCustomMetadataSignal>().ToSingleton().CrossContext();
			
			injectionBinder.Bind<SocialChallengeAllowClientOpponentDenialSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<SocialChallengeGetClientOpponentDenialReasonSignal>().ToSingleton().CrossContext();

			// Debug Cheats
			ThrottleCheatBinder.BindThrottleCheat(injectionBinder, ThrottleCheats.Social, false);

		}

		/// <summary>
		/// Each view type is paired with the mediator that Strange creates for it when the view
		/// registers.
		/// </summary>
		public override void BindMediators(IMediationBinder mediationBinder)
		{
			mediationBinder.Bind<ChatHudIconView>().To<ChatHudIconViewMediator>();
			mediationBinder.Bind<ChallengeHoldingTankView>().To<ChallengeHoldingTankMediator>();

			mediationBinder.Bind<ManualChallengeView>().To<ManualChallengeMediator>();
			mediationBinder.Bind<InitialLoginPromptView>().To<InitialLoginPromptMediator>();

			mediationBinder.Bind<SocialNameDisplayView>().To<SocialNameDisplayMediator>();

		}

		public override void BindCommands(ICommandBinder commandBinder)
		{

			// The signal is also bound above as a cross-context singleton, so dispatching the
			// injected instance runs UpdateFriendsRankListCommand.
			commandBinder.Bind<UpdateFriendsRankListSignal>().To<UpdateFriendsRankListCommand>();

			// Name changing stuff
			commandBinder.Bind<ShowPersonaNameSelectorSignal>().To<ShowPersonaNameSelectorCommand>();
			// Showing PVP is routed through this module, which first checks that a persona name
			// has been chosen.
			commandBinder.Bind<BravoNor.PVP.ShowPVPSignal>().To<VerifyPersonaNameSelectedForPVPCommand>();

			commandBinder.Bind<StartChallengeGameSignal>().To<StartChallengeGameCommand>();
			
			commandBinder.Bind<ShowManualChallengeScreenSignal>().To<ShowManualChallengeScreenCommand>();
			
			commandBinder.Bind<SetPresenceStatusSignal>().To<SetPresenceStatusCommand>();
			
			commandBinder.Bind<ShowInitialLoginPromptSignal>().To<ShowInitialLoginPromptCommand>();
			
			commandBinder.Bind<NetworkLostSignal>().To<SocialHandleNetworkLostCommand>();
			commandBinder.Bind<NetworkRestoredSignal>().To<SocialHandleNetworkRestoredCommand>();
			
			commandBinder.Bind<SocialAudioeventGeneratorInjectSignal>().To<SocialAudioEventGeneratorInjectCommand>();

			// Maps the client challenge override request to its handler command, like the other
			// signal bindings here.
			commandBinder.Bind<HandleClientChallengeOverrideRequestSignal>()
				.To<HandleClientChallengeOverrideRequestCommand>();
		}
	}


}
