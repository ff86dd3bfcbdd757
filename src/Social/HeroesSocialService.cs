/*
 * Bridges the game to the AntFarm social SDK, whose AntFarmInterface component comes from a prefab
 * and exchanges typed signals in both directions. Start must run first: it creates that interface,
 * subscribes the game's handlers to the SDK signals for identity reconciliation, secondary logins,
 * telemetry, chat, friends and challenges, and hands the SDK resource-loading and localization
 * callbacks. SDK events are relayed as injected game signals, while public methods mostly dispatch
 * SDK signals and do nothing when the interface is missing. Identity choices and friend details
 * are saved to local data so they can be replayed to the SDK later. The GATS kill switch makes
 * several calls return early.
 */
using System;
using System.Collections.Generic;
using AntFarm;
using AntFarmExtensions;
using BravoNor.Audio;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using BravoNor.Progression;
using BravoNor.PVP;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Social
{
    /// <summary>
    /// Most public members that dispatch to the SDK first check that AntFarmInterface is not null,
    /// but several getters and listener helpers call it directly, so they throw if Start failed to
    /// create it.
    /// </summary>
    public class HeroesSocialService : SocialService
    {
        /// <summary>
        /// Only written through the WasPersonaAuthenticatedByGoogle setter; nothing in this class
        /// derives it.
        /// </summary>
        private bool WasAuthenticatedByGoogle;
        /// <summary>
        /// Null whenever the interface prefab failed to load or had no AntFarmInterface component;
        /// all SDK traffic goes through this reference.
        /// </summary>
        private AntFarm.AntFarmInterface AntFarmInterface;
        /// <summary>
        /// Holds the last prefab instantiated by InstantiateSocialPrefab. Start instantiates the
        /// interface prefab first and the AntView prefab second, so after Start this refers to the
        /// AntView instance, which CheatShowMenu searches.
        /// </summary>
        private GameObject AntViewGameObject;
        /// <summary>
        /// Stored by ShowPersonaNameSelector and invoked by PersonaNameSelectorResponse when the
        /// SDK reports that a name was chosen.
        /// </summary>
        private System.Action PersonaNameSetSuccessAction;
        /// <summary>
        /// Reported to the funnel tracker with the UsernameInput event; Start and
        /// CheatResetPersonaName set it to zero.
        /// </summary>
        private int PersonaNameSelectorAttemptsForSuccess;
        /// <summary>
        /// Found by name the first time a social prefab is instantiated, then reused as the parent
        /// for later prefabs.
        /// </summary>
        private GameObject ApplicationRootGameObject;
        private bool WasAuthenticatedByGameCenter;
        /// <summary>
        /// True only after a lookup returned at least one identity and that data was forwarded to
        /// the SDK; an empty lookup resets it to false.
        /// </summary>
        private bool HasUserDataForConflictedPersonasLoaded;
        private ISocialNetworkBlockingPopup SocialNetworkBlockingPopup;
        /// <summary>
        /// Records only statuses that were actually broadcast; calls skipped by the kill switch or
        /// a missing interface leave the previous value.
        /// </summary>
        private string LastSetPresenceStatus;
        /// <summary>
        /// Kept locally so GetAllowIdentityReconciliationScreen can answer without asking the SDK.
        /// </summary>
        private bool AllowIdentityReconciliationScreen;
        /// <summary>
        /// Mirrors the count last sent by the SDK's invite-count signal; it is zero until the first
        /// such signal.
        /// </summary>
        private int NumberOfPendingInvites;
        /// <summary>
        /// Reset to false by Start and set to true when the SDK reports that friends and invites
        /// were fetched.
        /// </summary>
        private bool AreFriendsAndInvitesFetched;

        /// <summary>
        /// Prefix of every path InstantiateSocialPrefab loads, so "Prefabs/AntViewHeroes" becomes
        /// "Social/Prefabs/AntViewHeroes".
        /// </summary>
        public readonly string SocialBundlePath = "Social/";
        public readonly string AntViewPrefabPath = "Prefabs/AntViewHeroes";
        public readonly string AntFarmInterfacePath = "Prefabs/AntFarmInterface";

        /// <summary>
        /// Replaced with a fresh copy of the SDK's persona list each time a reconciliation fetch
        /// starts, so the caller's list is never kept.
        /// </summary>
        private List<string> ConflictedIDs = new List<string>();

        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { get; set; }

        [Inject]
        public SocialAudioeventGeneratorInjectSignal AudioeventGeneratorInjectSignal { private get; set; }

        [Inject]
        public GameObjectInstantiator GameObjectInstantiator { get; set; }

        /// <summary>
        /// Bound by the Social throttle cheat key rather than by type alone.
        /// </summary>
        [Inject(BravoNor.Cheats.ThrottleCheats.Social)]
        public BravoNor.Cheats.ThrottleCheatEnabledProvider SocialServiceEnabledProvider { get; set; }

        [Inject]
        public StartChallengeGameSignal StartChallengeGameSignal { private get; set; }

        /// <summary>
        /// Source of the "AntelopeSocialActive" property that IsKillSwitched reads.
        /// </summary>
        [Inject]
        public GatsClientInterface GatsClientInterface { get; set; }

        /// <summary>
        /// The game raises this after answering a LookUpDataForIdentityReconciliationSignal; its
        /// result is converted and returned to the SDK.
        /// </summary>
        [Inject]
        public OnLookUpDataForIdentityReconciliationCompletedSignal OnLookUpDataForIdentityReconciliationCompletedSignal { private get; set; }

        [Inject]
        public IdentityChangedSignal IdentityChangedSignal { private get; set; }

        [Inject]
        public LookUpDataForIdentityReconciliationSignal LookUpDataForIdentityReconciliationSignal { private get; set; }

        [Inject]
        public OnlineRequiredForIdentityReconciliationSignal OnlineRequiredForIdentityReconciliationSignal { private get; set; }

        [Inject]
        public GenericSoundSignal SoundSignal { private get; set; }

        [Inject]
        public OnChatMessageSignal OnChatMessageSignal { private get; set; }

        [Inject]
        public OnPendingInviteSignal OnPendingInviteSignal { private get; set; }

        [Inject]
        public TryDisplayFriendsScreenSignal TryDisplayFriendsScreenSignal { private get; set; }

        [Inject]
        public SocialTelemetryService SocialTelemetryUtilities { private get; set; }

        /// <summary>
        /// Used by IsOffline to decide whether choosing an identity may proceed.
        /// </summary>
        [Inject]
        public NimbleNetwork NimbleNetworkWrapper { private get; set; }

        [Inject]
        public SocialLoginStatusChangedSignal SocialLoginStatusChangedSignal { private get; set; }

        [Inject]
        public SocialIdentityReconciliationSignal SocialIdentityReconciliationSignal { private get; set; }

        [Inject]
        public SocialAccountSelectionSignal SocialAccountSelectionSignal { private get; set; }
        
        [Inject]
        public INetworkMonitorService NetworkMonitorService { private get; set; }
        
        [Inject]
        public StringFormatter StringFormatter { private get; set; }
        
        [Inject]
        public MinimizeAndroidAppSignal MinimizeAndroidAppSignal { private get; set; }
        
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        /// <summary>
        /// Its Dispatch method is attached directly as the listener to the SDK's challenge override
        /// signal, so the SDK's Action reaches game listeners unchanged.
        /// </summary>
        [Inject]
        public HandleClientChallengeOverrideRequestSignal HandleClientChallengeOverrideRequestSignal { private get; set; }
        
        /// <summary>
        /// Game-side source of presence metadata; each value is forwarded to the SDK signal of the
        /// same name.
        /// </summary>
        [Inject]
        public SocialPresenceSetCustomMetadataSignal SocialPresenceSetCustomMetadataSignal { private get; set; }
        
        [Inject]
        public SocialChallengeAllowClientOpponentDenialSignal SocialChallengeAllowClientOpponentDenialSignal { private get; set; }
        
        [Inject]
        public SocialChallengeGetClientOpponentDenialReasonSignal SocialChallengeGetClientOpponentDenialReasonSignal { private get; set; }

        public bool GetAllowIdentityReconciliationScreen()
        {
            return AllowIdentityReconciliationScreen;
        }

        /// <summary>
        /// Keeps the local flag and the SDK's setting in step; the dispatch needs a non-null
        /// AntFarmInterface, which is why Start calls this only after its null check.
        /// </summary>
        public void SetAllowIdentityReconciliationScreen(bool val)
        {
            AllowIdentityReconciliationScreen = val;
            AntFarmInterface.DispatchSignalWithValue<IdentitySetReconciliationScreenAllowedSignal, bool>(val);
        }

        /// <summary>
        /// Returns the negation of the GATS property, so a "false" value of AntelopeSocialActive
        /// means social is switched off. Every call reads the property again and logs it.
        /// </summary>
        public bool IsKillSwitched()
        {
            bool antelopeSocialActive = GatsClientInterface.GetBooleanProperty("AntelopeSocialActive", true);
            ChannelLogger.LogDebug("SOCIAL", "Social Active via GATS : " + antelopeSocialActive);
            return !antelopeSocialActive;
        }
        
        /// <summary>
        /// Any Nimble status other than Connected counts as offline.
        /// </summary>
        public bool IsOffline()
        {
            return NimbleNetworkWrapper.GetNetworkStatus() != NimbleBridge_Network.NimbleBridge_Network_Status.Connected;
        }
        
        /// <summary>
        /// Returns the stored list itself, so changes made by the caller alter this service's copy.
        /// </summary>
        public List<string> GetConflictedPersonaIDs()
        {
            return ConflictedIDs;
        }

        public bool WasPersonaAuthenticatedByGoogle
        {
            set { WasAuthenticatedByGoogle = value; }
            get { return WasAuthenticatedByGoogle; }
        }

        /// <summary>
        /// Set by the one-shot Game Center listener that StartGameCenterLoginFlow registers; false
        /// until that listener has run.
        /// </summary>
        public bool WasPersonaAuthenticatedByGameCenter
        {
            get { return WasAuthenticatedByGameCenter; }
        }

        /// <summary>
        /// Meaningful only after a reconciliation lookup has finished.
        /// </summary>
        public bool HasConflictedPersonaUserDataFromGameServer
        {
            get { return HasUserDataForConflictedPersonasLoaded; }
        }

        /// <summary>
        /// Sets up the social layer in a fixed order: create the SDK interface, subscribe the
        /// handlers, then hand over the loader and localizer callbacks. Each of the two callbacks
        /// may run now, when the SDK has already reached that state, and again through the signal
        /// listener whenever the SDK dispatches it later.
        /// </summary>
        public virtual void Start(System.Action onNimbleInitializeInvoked, System.Action onNimbleInitializeFailedWithoutIdentity)
        {
            ChannelLogger.LogVerbose("SOCIAL", "Starting up Social Service");

            // Everything inside the following block relies on the interface, so if the prefab
            // fails to load none of the listeners exist and the setup calls below do nothing.
            CreateAntFarmInterface();
            if (AntFarmInterface != null)
            {
                // Reconciliation screens start disallowed, and the flag reaches the SDK before any
                // listener can react to a conflict.
                SetAllowIdentityReconciliationScreen(false);
                AreFriendsAndInvitesFetched = false;
                AddListenersForIdentityReconciliation();
                AddListenersForSecondaryAuthenticators();
                AddListenersForAntFarmTelemetry();
                AddListenersForChat();
                AddHasIdentityConflictListener();
                AddListenersForFriendServices();
                AddListenersForChallengeOverride();
                AddListenersForChallengeDenialChecks();
                // Covers initialization that happened before this service subscribed, which the
                // signal listeners added below would not see. At most one of the two callbacks
                // runs here.
                if (AntFarmInterface.IsNimbleInitializeInvoked())
                {
                    onNimbleInitializeInvoked();
                }
                else if (AntFarmInterface.IsNimbleInitializeFailedWithoutIdentityInvoked())
                {
                    onNimbleInitializeFailedWithoutIdentity();
                }
                // Subscribing after the state check means a later dispatch still reaches the
                // callers.
                AddListenersForNimbleInitialization(onNimbleInitializeInvoked, onNimbleInitializeFailedWithoutIdentity);
                // Hands a finished challenge over to the game, closing the social screens first.
                AntFarmInterface.GetChallengeReadyForPlaySignal().AddListener(HandleChallengeReadyForPlay);
                // Every loaded social screen triggers a sound event named after its GameObject.
                AntFarmInterface.GetSignalWithParam<ScreenViewLoadedSignal, ScreenView>().AddListener(HandleScreenViewLoaded);
            }

            // Instantiated whether or not the interface exists. It replaces AntViewGameObject with
            // the view instance and reuses the ApplicationRoot parent found while creating the
            // interface.
            InstantiateSocialPrefab(AntViewPrefabPath);

            // Both setup calls dispatch to the SDK only when the interface exists.
            SetupResourceLoader();
            SetupLocalizer();
            
            NetworkMonitorService.StartMonitor();
            
            // Restarts the attempt count reported with the UsernameInput funnel event.
            PersonaNameSelectorAttemptsForSuccess = 0;
        }

        /// <summary>
        /// The caller's delegates are added directly, so removing them later needs the same
        /// delegate instances.
        /// </summary>
        private void AddListenersForNimbleInitialization(System.Action onNimbleInitializeInvoked, System.Action onNimbleInitializeFailedWithoutIdentity)
        {
            AntFarmInterface.GetSignal<OnNimbleInitializeInvokedSignal>().AddListener(onNimbleInitializeInvoked);
            AntFarmInterface.GetSignal<OnNimbleInitializeFailedWithoutIdentitySignal>().AddListener(onNimbleInitializeFailedWithoutIdentity);
        }
        
        /// <summary>
        /// Silently does nothing if the interface was not created.
        /// </summary>
        public void TriggerStandaloneInitiateIdentityComponent()
        {
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignal<StandaloneInitiateIdentityComponentSignal>();
            }
        }
        
        /// <summary>
        /// Returns true when a social screen took the back press, false otherwise. The blocking
        /// popup, if set, is always notified, but that does not change the return value.
        /// </summary>
        public bool HandleAndroidBackButton()
        {
            //Social Network Blocking Screen
            ISocialNetworkBlockingPopup socialNetworkBlockingPopup = GetSocialNetworkBlockingPopup();
            if (socialNetworkBlockingPopup != null)
            {
                socialNetworkBlockingPopup.OnBackPressed();
            }
            
            //Handle Screen-Specific Android Behaviour
            List<GameObject> screenGameObjects = GetSocialScreenGameObjects();
            // Walks the list from the end and stops at the first screen that has an
            // AndroidBackButtonHandler. For screens [A with handler, B without], B is skipped, A
            // is handled, and the method returns true.
            for (int i = screenGameObjects.Count - 1; i >= 0; i--)
            {
                GameObject screen = screenGameObjects[i];
                AndroidBackButtonHandler buttonHandler = screen.GetComponent<AndroidBackButtonHandler>();
                if (buttonHandler == null)
                {
                    continue;
                }
                HandleAndroidButtonBehaviour(screen, buttonHandler);
                // Only one screen reacts to each back press, even if earlier screens also have
                // handlers.
                return true;
            }
            // Also reached when the interface or screen loader is missing, because the screen list
            // is then empty.
            return false;
        }

        /// <summary>
        /// Behaviour values other than the three listed cases are ignored, though
        /// HandleAndroidBackButton still returns true for that screen.
        /// </summary>
        private void HandleAndroidButtonBehaviour(GameObject screen, AndroidBackButtonHandler buttonHandler)
        {
            switch (buttonHandler.BackButtonBehaviour)
            {
                // Closing a popup and going back are handled the same way: the screen's
                // close-button signal is dispatched as if the user had tapped it.
                case BackButtonBehaviour.ClosePopUp:
                case BackButtonBehaviour.GoToPreviousScreen:
                    PopSocialScreen(screen);
                    break;
                // Minimizing goes through a confirmation popup instead of happening at once.
                case BackButtonBehaviour.MinimizeApp:
                    ShowConfirmMinimizeAppScreen();
                    break;
            }
        }
        
        /// <summary>
        /// Yields an empty list instead of null when no loader is available, so callers can iterate
        /// without checking.
        /// </summary>
        private List<GameObject> GetSocialScreenGameObjects()
        {
            IScreenLoader screenLoader = GetScreenLoader();
            return screenLoader == null 
                ? new List<GameObject>() 
                : screenLoader.GetScreenGameObjects();
        }

        private IScreenLoader GetScreenLoader()
        {
            return AntFarmInterface == null 
                ? null 
                : AntFarmInterface.GetInstance<IScreenLoader>();
        }
        
        /// <summary>
        /// Screens without a ScreenView component are left open.
        /// </summary>
        private void PopSocialScreen(GameObject go)
        {
            ScreenView screenView = go.GetComponent<ScreenView>();
            if (screenView == null)
            {
                return;
            }
            screenView.OnCloseButtonClickedSignal.Dispatch();
        }
        
        /// <summary>
        /// The loader is used without a null check. This is reached only when
        /// HandleAndroidBackButton found a screen, which requires a non-null loader.
        /// </summary>
        private void ShowConfirmMinimizeAppScreen()
        {
            string path = SocialBundlePath + "Prefabs/ConfirmMinimizeAppPopup";
            // A new listener is attached each time the popup is loaded, so each popup instance
            // carries its own handler.
            ConfirmMinimizeAppView confirmMinimizeAppView = GetScreenLoader().LoadView<ConfirmMinimizeAppView>(path, null);
            confirmMinimizeAppView.OnYesPressedSignal.AddListener(HandleConfirmMinimizeApp);
        }

        private void HandleConfirmMinimizeApp()
        {
            MinimizeAndroidAppSignal.Dispatch();
        }
        
        /// <summary>
        /// Unread-count changes from the SDK are re-raised as the game's OnChatMessageSignal with
        /// the same ChatLog.
        /// </summary>
        private void AddListenersForChat()
        {
            OnChatUnreadMessageCountChangedSignal unreadMessageChangedSignal = AntFarmInterface.GetSignalWithParam<OnChatUnreadMessageCountChangedSignal, ChatLog>();
            unreadMessageChangedSignal.AddListener(OnChatUnreadMessageCountChanged);
        }

        private void OnChatUnreadMessageCountChanged(ChatLog log)
        {
            OnChatMessageSignal.Dispatch(log);
        }

        /// <summary>
        /// Reports 0 when the interface is missing instead of throwing.
        /// </summary>
        public int GetChatUnreadMessageCount()
        {
            return AntFarmInterface == null 
                ? 0 
                : AntFarmInterface.ChatGetUnreadMessageCount();
        }

        /// <summary>
        /// Listeners to OnPendingInviteSignal receive no value and read the count here.
        /// </summary>
        public int GetPendingInvitesCount()
        {
            return NumberOfPendingInvites;
        }

        public bool GetFriendsAndInvitesFetchedFlag()
        {
            return AreFriendsAndInvitesFetched;
        }

        /// <summary>
        /// Public so the game can clear the flag and wait for the next fetch notification.
        /// </summary>
        public void SetFriendsAndInvitesFetchedFlag(bool value)
        {
            AreFriendsAndInvitesFetched = value;
        }

        /// <summary>
        /// The Action argument the SDK supplies is passed through to
        /// HandleClientChallengeOverrideRequestSignal listeners as is.
        /// </summary>
        private void AddListenersForChallengeOverride()
        {
            AntFarmInterface.GetSignalWithParam<SocialChallengeAllowClientOverrideSignal, Action>().AddListener(HandleClientChallengeOverrideRequestSignal.Dispatch);
        }

        /// <summary>
        /// Bridges challenge checks in both directions: presence metadata flows from the game to
        /// the SDK, while the two opponent-denial queries flow from the SDK to the game together
        /// with the callback the game must invoke.
        /// </summary>
        private void AddListenersForChallengeDenialChecks()
        {
            AntFarm.SocialPresenceSetCustomMetadataSignal antFarmSocialSetCustomMetadataSignal = AntFarmInterface.GetSignalWithParam<AntFarm.SocialPresenceSetCustomMetadataSignal, string>();
            // The SDK signal is fetched once and captured, so each later metadata dispatch reuses
            // that same instance.
            SocialPresenceSetCustomMetadataSignal.AddListener(metadata => { antFarmSocialSetCustomMetadataSignal.Dispatch(metadata); });
            // Game listeners get the friend record and a deny callback; the SDK acts only if that
            // callback is invoked.
            AntFarmInterface.GetSignalWithParams<AntFarm.SocialChallengeAllowClientOpponentDenialSignal, FriendRecord, Action>().AddListener((friendRecord, denyCallback) => { SocialChallengeAllowClientOpponentDenialSignal.Dispatch(friendRecord, denyCallback); });
            AntFarmInterface.GetSignalWithParams<AntFarm.SocialChallengeGetClientOpponentDenialReasonSignal, FriendRecord, Action<string>>().AddListener((friendRecord, denyReasonCallback) => { SocialChallengeGetClientOpponentDenialReasonSignal.Dispatch(friendRecord, denyReasonCallback); });

        }

        /// <summary>
        /// Order matters: screens close, the state is copied, the SDK's challenge is cleared, and
        /// only then does the game receive the copy.
        /// </summary>
        private void HandleChallengeReadyForPlay(ChallengeState challengeState)
        {
            CloseAllSocialScreenViews();
            // The copy captures the four fields before ClearChallenge runs, so the dispatched
            // state does not depend on what clearing does to the original.
            ChallengeState challengeStateClone = CloneChallengeState(challengeState);
            ClearChallengeState();
            StartChallengeGameSignal.Dispatch(challengeStateClone);
        }
        
        /// <summary>
        /// Assumes the interface exists; unlike the back-button path there is no null check.
        /// </summary>
        public void CloseAllSocialScreenViews()
        {
            AntFarmInterface.GetInstance<IScreenLoader>().CloseAllScreenViews();
        }
        
        public bool AreSocialScreenViewsOpen()
        {
            return AntFarmInterface.GetInstance<IScreenLoader>().AreScreenViewsOpen();
        }
        
        /// <summary>
        /// The stored popup gets the first look at each Android back press.
        /// </summary>
        public void SetSocialNetworkBlockingPopup(ISocialNetworkBlockingPopup screen)
        {
            SocialNetworkBlockingPopup = screen;
        }

        public ISocialNetworkBlockingPopup GetSocialNetworkBlockingPopup()
        {
            return SocialNetworkBlockingPopup;
        }

        private void ClearChallengeState()
        {
            AntFarmInterface.GetInstance<ChallengeManager>().ClearChallenge();
        }
        
        /// <summary>
        /// Copies only these four fields into a new instance; any other ChallengeState fields keep
        /// their defaults in the copy. Object-typed values are shared by reference rather than
        /// duplicated.
        /// </summary>
        private ChallengeState CloneChallengeState(ChallengeState original)
        {
            ChallengeState clone = new ChallengeState();
            clone.GameMetadataOpponent = original.GameMetadataOpponent;
            clone.GameMetadataPlayer = original.GameMetadataPlayer;
            clone.PersonaID = original.PersonaID;
            clone.Status = original.Status;

            return clone;
        }

        /// <summary>
        /// Each SDK login or conflict-resolution event is translated into the game's login-status
        /// and reconciliation signals by the handlers further down.
        /// </summary>
        private void AddListenersForSecondaryAuthenticators()
        {
            AntFarmInterface.GetSignalWithParam<StartedLoginToSecondaryAuthenticatorSignal, string>().AddListener(OnStartedLoginToSecondaryAuthenticator);
            AntFarmInterface.GetSignal<LoginToSecondaryAuthenticatorFailedSignal>().AddListener(OnLoginToSecondaryAuthenticatorFailed);
            AntFarmInterface.GetSignal<LoginToSecondaryAuthenticatorSuccessfulSignal>().AddListener(OnLoginToSecondaryAuthenticatorSuccessful);
            AntFarmInterface.GetSignal<ConflictResolveWithIdentityChangeSignal>().AddListener(OnConflictResolvedWithIdentityChange);
            AntFarmInterface.GetSignal<ConflictResolveWithoutIdentityChangeSignal>().AddListener(OnConflictResolvedWithoutIdentityChange);
            AntFarmInterface.GetSignal<IdentityReconciliationScreenDisplayedSignal>().AddListener(OnIdentityReconciliationScreenDisplayed);
        }
        
        /// <summary>
        /// Same result as AntFarmInterface.HasConflictedIds(), and throws if the interface is
        /// missing.
        /// </summary>
        public bool HasConflictedIds()
        {
            bool res = false;
            
            if (AntFarmInterface.HasConflictedIds())
            {
                res = true;
            }
            
            return res;
        }

        /// <summary>
        /// Runs the reconciliation round trip: the SDK asks for data, the game looks it up and
        /// answers through OnLookUpDataForIdentityReconciliationCompletedSignal, and the SDK then
        /// sends the player's choice and a soft-restart request.
        /// </summary>
        private void AddListenersForIdentityReconciliation()
        {
            StartFetchDataForIdentityReconciliationSignal startFetchSignal = AntFarmInterface.GetSignalWithParam<StartFetchDataForIdentityReconciliationSignal, List<string>>();
            startFetchSignal.AddListener(OnStartFetchDataForIdentityReconciliationSignal);

            SocialTriggerSoftRestartSignal providerChosenSignal = AntFarmInterface.GetSignal<SocialTriggerSoftRestartSignal>();
            providerChosenSignal.AddListener(OnPlayerChoseIdentity);

            // This is a game signal, not an SDK one, so it is registered on the injected instance.
            OnLookUpDataForIdentityReconciliationCompletedSignal.AddListener(OnFetchDataForIdentityReconciliationCompleted);
            //Call back to save history on PersonaID picked
            AntFarmInterface.GetSignalWithParams<SaveToIdentityReconciliationHistorySignal, List<string>, string>().AddListener(OnIdentityPicked);
        }
        
        /// <summary>
        /// Must remove exactly the handlers added by AddListenersForIdentityReconciliation;
        /// OnPlayerChoseIdentity calls it once an identity change is committed.
        /// </summary>
        private void RemoveListenersForIdentityReconciliation()
        {
            StartFetchDataForIdentityReconciliationSignal startFetchSignal = AntFarmInterface.GetSignalWithParam<StartFetchDataForIdentityReconciliationSignal, List<string>>();
            startFetchSignal.RemoveListener(OnStartFetchDataForIdentityReconciliationSignal);

            SocialTriggerSoftRestartSignal providerChosenSignal = AntFarmInterface.GetSignal<SocialTriggerSoftRestartSignal>();
            providerChosenSignal.RemoveListener(OnPlayerChoseIdentity);

            OnLookUpDataForIdentityReconciliationCompletedSignal.RemoveListener(OnFetchDataForIdentityReconciliationCompleted);
            //Call back to save history on PersonaID picked
            AntFarmInterface.GetSignalWithParams<SaveToIdentityReconciliationHistorySignal, List<string>, string>().RemoveListener(OnIdentityPicked);
        }

        /// <summary>
        /// SDK telemetry events are handed to SocialTelemetryService unchanged.
        /// </summary>
        private void AddListenersForAntFarmTelemetry()
        {
            SendAntFarmTelemetrySignal telemetrySignal = AntFarmInterface.GetSignalWithParams<SendAntFarmTelemetrySignal, string, Dictionary<string, string>>();
            telemetrySignal.AddListener(OnAntFarmTelemetryEvent);
        }

        private void RemoveListenersForAntFarmTelemetry()
        {
            SendAntFarmTelemetrySignal telemetrySignal = AntFarmInterface.GetSignalWithParams<SendAntFarmTelemetrySignal, string, Dictionary<string, string>>();
            telemetrySignal.RemoveListener(OnAntFarmTelemetryEvent);
        }

        private void OnAntFarmTelemetryEvent(string eventType, Dictionary<string, string> eventParams)
        {
            SocialTelemetryUtilities.ProcessTelemetryEvent(eventType, eventParams);
        }

        /// <summary>
        /// Appends one history entry per pick and persists it straight away. Missing containers are
        /// created first, so the first pick on a fresh profile also works.
        /// </summary>
        private void OnIdentityPicked(List<string> personaIdsToPickFrom, string personaIDPicked)
        {
            LocalData localData = LocalDataProvider.GetLocalData();
            if (localData.ProfileSelectionHistory == null)
                localData.ProfileSelectionHistory = new IdentityReconciliationHistory();
            if (localData.ProfileSelectionHistory.Selections == null)
                localData.ProfileSelectionHistory.Selections = new List<IdentityReconciliationSelections>();
            
            IdentityReconciliationSelections selections = new IdentityReconciliationSelections();
            // A copy is stored so that later changes to the SDK's list do not alter the saved
            // record.
            selections.IdentitiesToPickFrom = new List<string>(personaIdsToPickFrom);
            selections.IdentityPicked = personaIDPicked;
            localData.ProfileSelectionHistory.Selections.Add(selections);
            LocalDataProvider.PersistLocalData();
        }

        /// <summary>
        /// Replays each saved pick to the SDK in the order it was recorded, one dispatch per entry.
        /// A missing or empty history sends nothing.
        /// </summary>
        public void NotifyAboutIdentityReconciliationHistory()
        {
            LocalData localData = LocalDataProvider.GetLocalData();
            if (localData.ProfileSelectionHistory == null || localData.ProfileSelectionHistory.Selections == null 
                || localData.ProfileSelectionHistory.Selections.Count == 0)
            {
                return;
            }
            
            foreach (IdentityReconciliationSelections selection  in localData.ProfileSelectionHistory.Selections)
            {
                AntFarmInterface.DispatchSignalWithValues<OnIdentityReconciliationHistoryFetchedSignal, List<string>, string>(selection.IdentitiesToPickFrom, selection.IdentityPicked);
            }
        }

        /// <summary>
        /// Stores only the COPPA flag per persona ID, so a later save for the same ID replaces the
        /// earlier entry, and each save is persisted at once.
        /// </summary>
        private void OnAttemptSaveFriendInformationToCache(string personaID, AntFarm.FriendCachedInformation info)
        {
            LocalData localData = LocalDataProvider.GetLocalData();
            if (localData.FriendsInformationCache == null)
            {
                localData.FriendsInformationCache = new FriendsInformationCache();
            }
            if (localData.FriendsInformationCache.FriendInfo == null)
            {
                localData.FriendsInformationCache.FriendInfo = new Dictionary<string, FriendInformation>();
            }

            FriendInformation friendInformation = new FriendInformation();
            friendInformation.IsCoppaCompliant = info.IsCoppaCompliant;

            // Both branches leave one entry per persona; the containment check just chooses
            // between adding and replacing.
            if (!localData.FriendsInformationCache.FriendInfo.ContainsKey(personaID))
            {
                localData.FriendsInformationCache.FriendInfo.Add(personaID, friendInformation);
            }
            else
            {
                localData.FriendsInformationCache.FriendInfo[personaID] = friendInformation;
            }
            
            LocalDataProvider.PersistLocalData();
        }
        
        /// <summary>
        /// Rebuilds the SDK's cache type from local data and sends it in a single dispatch. Keys
        /// come from a dictionary, so Add cannot meet a duplicate. When nothing is cached, nothing
        /// is sent.
        /// </summary>
        public void NotifyAboutFriendsInformationCache()
        {
            LocalData localData = LocalDataProvider.GetLocalData();
            if (localData.FriendsInformationCache == null || localData.FriendsInformationCache.FriendInfo == null
                || localData.FriendsInformationCache.FriendInfo.Count == 0)
            {
                return;
            }

            Dictionary<string, AntFarm.FriendCachedInformation> cachedFriendInformations = new Dictionary<string, AntFarm.FriendCachedInformation>();

            foreach (KeyValuePair<string, FriendInformation> entry in localData.FriendsInformationCache.FriendInfo)
            {
                cachedFriendInformations.Add(entry.Key, new AntFarm.FriendCachedInformation(entry.Value.IsCoppaCompliant));
            }

            AntFarmInterface.DispatchSignalWithValue<OnFriendsCachedInformationFetchedSignal, Dictionary<string, AntFarm.FriendCachedInformation>>(cachedFriendInformations);
        }

        /// <summary>
        /// Does nothing if the interface is missing.
        /// </summary>
        public void ShowIdentityReconciliationScreen()
        {
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignal<IdentityPersonaReconcileConflictSignal>();
            }
        }
        
        /// <summary>
        /// Converts the game's lookup result element by element into SDK IdentityData, keeping each
        /// entry's position. A set of two personas yields a two-element array that is dispatched
        /// and sets the loaded flag; an empty set dispatches nothing.
        /// </summary>
        private void OnFetchDataForIdentityReconciliationCompleted(IdentityDataSet set)
        {
            AntFarm.IdentityData[] identityDataArray = new AntFarm.IdentityData[set.DataSet.Count];
            for (int i = 0; i < set.DataSet.Count; ++i)
            {
                identityDataArray[i] = new AntFarm.IdentityData(set.DataSet[i].Index, set.DataSet[i].PersonaID, set.DataSet[i].LastPlayed, set.DataSet[i].CardsCollected);
            }

            if (AntFarmInterface != null && identityDataArray.Length > 0)
            {
                HasUserDataForConflictedPersonasLoaded = true;
                AntFarmInterface.DispatchSignalWithValue<OnCompleteFetchDataForIdentityReconciliationSignal, AntFarm.IdentityData[]>(identityDataArray);
            }
            else
            {
                // Also reached when the interface is missing, so the flag reads false even if data
                // was found.
                HasUserDataForConflictedPersonasLoaded = false;
            }
        }

        /// <summary>
        /// Lets a cheat start the same lookup without an SDK request.
        /// </summary>
        public void Cheat_StartFetchDataForIdentityReconciliationSignal(List<string> personaIDs)
        {
            OnStartFetchDataForIdentityReconciliationSignal(personaIDs);
        }

        private void OnStartFetchDataForIdentityReconciliationSignal(List<string> personaIDs)
        {
            // Saved so GetConflictedPersonaIDs can tell the lookup which personas to load.
            ConflictedIDs = new List<string>(personaIDs);
            LookUpDataForIdentityReconciliationSignal.Dispatch();
        }

        /// <summary>
        /// Switching identity requires a connection. When online, the reconciliation and telemetry
        /// handlers are removed before IdentityChangedSignal fires; when offline, they stay
        /// registered so the player can retry.
        /// </summary>
        private void OnPlayerChoseIdentity()
        {
            if (!IsOffline())
            {
                // Removal happens before the dispatch, so these handlers cannot react to SDK
                // signals raised during the identity change.
                RemoveListenersForIdentityReconciliation();
                RemoveListenersForAntFarmTelemetry();
                IdentityChangedSignal.Dispatch();
            }
            else
            {
                OnlineRequiredForIdentityReconciliationSignal.Dispatch();
            }
        }

        /// <summary>
        /// OnHasIdentityConflict removes itself after one call, so this is called again for each
        /// new login flow.
        /// </summary>
        private void AddHasIdentityConflictListener()
        {
            HasIdentityConflictSignal identityConflictSignal = AntFarmInterface.GetSignalWithParam<HasIdentityConflictSignal, bool>();
            identityConflictSignal.AddListener(OnHasIdentityConflict);
        }

        private void RemoveHasIdentityConflictListener()
        {
            HasIdentityConflictSignal identityConflictSignal = AntFarmInterface.GetSignalWithParam<HasIdentityConflictSignal, bool>();
            identityConflictSignal.RemoveListener(OnHasIdentityConflict);
        }

        /// <summary>
        /// Covers invite counts, fetch completion, database updates that may show the friends
        /// screen, and saves to the friend information cache.
        /// </summary>
        private void AddListenersForFriendServices()
        {
            AntFarmInterface.GetSignalWithParam<OnNumberOfInvitesChangedSignal, int>().AddListener(OnNumberOfInvitesChanged);
            AntFarmInterface.GetSignal<FriendsAndInvitesFetchedSignal>().AddListener(OnFriendsAndInvitesFetched);
            AntFarmInterface.GetSignal<OnSuccessfullyAddedFriendsAndInvitesToDatabaseSignal>().AddListener(OnSuccessfullyAddedFriendsAndInvitesToDatabase);
            AntFarmInterface.GetSignalWithParams<SaveToFriendsInformationCacheSignal, string, AntFarm.FriendCachedInformation>().AddListener(OnAttemptSaveFriendInformationToCache);
        }
        
        private void OnSuccessfullyAddedFriendsAndInvitesToDatabase()
        {
            TryDisplayFriendsScreenSignal.Dispatch();
        }

        private void OnFriendsAndInvitesFetched()
        {
            SetFriendsAndInvitesFetchedFlag(true);
        }

        /// <summary>
        /// Loads the prefab under the social bundle path and logs and returns null if it is
        /// missing. Otherwise the instance is stored in AntViewGameObject and parented under
        /// ApplicationRoot when that object exists.
        /// </summary>
        private GameObject InstantiateSocialPrefab(string path)
        {
            GameObject antFarmGameObjectBase = ResourceLoader.LoadResource<GameObject>(SocialBundlePath + path);
            if (antFarmGameObjectBase == null)
            {
                ChannelLogger.LogError("SOCIAL", "antFarmGameObjectBase is null.");
                return null;
            }

            AntViewGameObject = GameObject.Instantiate(antFarmGameObjectBase);

            // The name lookup runs only while no root is stored, so after it is found later calls
            // reuse it.
            ApplicationRootGameObject = ApplicationRootGameObject ?? GameObject.Find("ApplicationRoot");

            // worldPositionStays is false, so the prefab keeps its own local transform values
            // under the new parent.
            if (ApplicationRootGameObject != null)
                AntViewGameObject.transform.SetParent(ApplicationRootGameObject.transform, false);
            
            return AntViewGameObject;
        }

        /// <summary>
        /// Leaves AntFarmInterface null when the prefab fails to load; if the prefab has no
        /// AntFarmInterface component, GetComponent also yields null.
        /// </summary>
        private void CreateAntFarmInterface()
        {
            GameObject antFarmInterfaceGo = InstantiateSocialPrefab(AntFarmInterfacePath);

            if (antFarmInterfaceGo != null)
            {
                AntFarmInterface = antFarmInterfaceGo.GetComponent<AntFarm.AntFarmInterface>();
            }
        }

        /// <summary>
        /// Gives the SDK three callbacks so its assets are loaded and instantiated by the game,
        /// sharing the local resource cache.
        /// </summary>
        private void SetupResourceLoader()
        {
            if (AntFarmInterface != null)
            {
                ResourceLoaderDelegates delegates = new ResourceLoaderDelegates
                {
                    loader = LoadResource,
                    asyncLoader = LoadResourceAsync,
                    instantiator = InstantiatePrefab
                };
                AntFarmInterface.DispatchSignalWithValue<SetupResourceLoaderSignal, ResourceLoaderDelegates>(delegates);
            }
        }

        /// <summary>
        /// Keyed by the exact path string; entries are never evicted in this class and are shared
        /// by the synchronous and asynchronous loaders.
        /// </summary>
        private readonly Dictionary<string, UnityEngine.Object> LocalResourceCache = new Dictionary<string, UnityEngine.Object>();
        
        /// <summary>
        /// The first call for a path loads it and caches the result, even if that result is null;
        /// later calls return the cached value without loading again.
        /// </summary>
        private UnityEngine.Object LoadResource(string path)
        {
            if (LocalResourceCache.ContainsKey(path))
            {
                return LocalResourceCache[path];
            }
            LocalResourceCache[path] = ResourceLoader.LoadResource<UnityEngine.Object>(path);
            return LocalResourceCache[path];
        }

        /// <summary>
        /// A cached path invokes the callback at once, before this method returns; otherwise the
        /// callback runs after the loader finishes.
        /// </summary>
        private void LoadResourceAsync(string path, System.Action<UnityEngine.Object> onResourceReady)
        {
            if (LocalResourceCache.ContainsKey(path))
            {
                onResourceReady(LocalResourceCache[path]);
                return;
            }
            // Two requests for the same path before the first load finishes each start a load, and
            // the later result overwrites the earlier cache entry.
            ResourceLoader.LoadResourceAsync<UnityEngine.Object>(path, (gobj) => {HandleLoadResourceAsyncFinished(path, gobj, onResourceReady);});
        }

        private void HandleLoadResourceAsyncFinished(string path, UnityEngine.Object gObj, System.Action<UnityEngine.Object> onComplete)
        {
            // The cache is filled before the callback runs, so a callback that requests the same
            // path again gets the cached value.
            LocalResourceCache[path] = gObj;
            onComplete(gObj);
        }

        /// <summary>
        /// Each instance made for the SDK gets audio-event components injected, keyed by the
        /// template's name.
        /// </summary>
        private GameObject InstantiatePrefab(GameObject templategameobject)
        {
            GameObject GameObjectClone = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(templategameobject);
            AudioeventGeneratorInjectSignal.Dispatch(GameObjectClone, templategameobject.name);
            return GameObjectClone;
        }

        /// <summary>
        /// Builds the sound ID from the screen object's name. For "FriendsScreen(Clone)", the
        /// format gives "Play_ScreenLoaded_FriendsScreen(Clone)", removing "(Clone)" gives
        /// "Play_ScreenLoaded_FriendsScreen", and that is then sanitized.
        /// </summary>
        private void HandleScreenViewLoaded(ScreenView screenView)
        {
            string soundId = string.Format("Play_ScreenLoaded_{0}", screenView.gameObject.name);
            // Instantiated objects carry the "(Clone)" suffix, which would otherwise become part
            // of the event name.
            soundId = soundId.Replace("(Clone)", string.Empty);
            soundId = AudioEventNameSanitizer.Sanitize(soundId);
            GenericSoundData soundEvent = new GenericSoundData(soundId);
            SoundSignal.Dispatch(soundEvent);
        }
        
        /// <summary>
        /// The SDK's key checks, text translation and date formatting are all answered by the
        /// game's localization services.
        /// </summary>
        private void SetupLocalizer()
        {
            if (AntFarmInterface != null)
            {
                LocalizerDelegates delegates = new LocalizerDelegates
                {
                    hasLocalization = HasLoclizationKey,
                    getLocalizedString = GetLocalizedString,
                    getLocalizedDate = GetLocalizedDate
                };
                AntFarmInterface.DispatchSignalWithValue<SetupLocalizerSignal, LocalizerDelegates>(delegates);
            }
        }

        private bool HasLoclizationKey(string key)
        {
            return LocalizationMapper.HasKey(key);
        }

        private string GetLocalizedString(string key)
        {
            return LocalizationMapper.TranslateString(key);
        }
        
        private string GetLocalizedDate(DateTime dateTime, string formatSpecifier)
        {
            return StringFormatter.FormatDate(dateTime, formatSpecifier);
        }

        /// <summary>
        /// Chooses between the SDK's disabled and full component setup from the GATS flag at the
        /// time of the call. Nothing happens without an interface.
        /// </summary>
        public void InitiateSocialComponents()
        {
            if (AntFarmInterface != null)
            {
                if (IsKillSwitched())
                {
                    Debug.Log("Social is kill switched : Initializing Disabled Setup.");
                    AntFarmInterface.DispatchSignal<SetupAntFarmDisabledSocialComponentsSignal>();
                }
                else
                {
                    AntFarmInterface.DispatchSignal<SetupAntFarmSocialComponentsSignal>();
                }
            }
        }

        /// <summary>
        /// When social is switched off, the name counts as set; otherwise the SDK is asked
        /// directly, which needs the interface.
        /// </summary>
        public bool HasPersonaNameBeenSetByUser()
        {
            if (IsKillSwitched())
            {
                return true;
            }
            return AntFarmInterface.HasPersonaNameBeenSet();
        }

        /// <summary>
        /// Returns an empty string when social is switched off, so callers get a non-null value in
        /// that case.
        /// </summary>
        public string GetPersonaNameSetByUser()
        {
            if (IsKillSwitched())
            {
                return string.Empty;
            }
            return AntFarmInterface.GetPersonaName();
        }
        
        public void CoppaAgeEnteredForEditor(int age)
        {
        }
        
        /// <summary>
        /// Tells the SDK that age-gate selection is complete; without an interface nothing is sent.
        /// </summary>
        public void CoppaAgeEntered()
        {
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignal<AgeGateSelectionCompleteSignal>();
            }
        }

        /// <summary>
        /// The success action is stored and run later by PersonaNameSelectorResponse. When social
        /// is switched off or the interface is missing, the screen is not shown and the action is
        /// never run.
        /// </summary>
        public virtual void ShowPersonaNameSelector(System.Action personaNameSetSuccessAction)
        {
            if (IsKillSwitched())
            {
                return;
            }
            ChannelLogger.LogVerbose("SOCIAL", "Show Persona Name Selector");

            if (AntFarmInterface != null)
            {
                FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.UsernamePrompt);
                // A second call before the first finishes replaces the stored action, so only the
                // latest one runs.
                PersonaNameSetSuccessAction = personaNameSetSuccessAction;
                
                ShowNameEntryScreenResponse showNameEntryScreenResponse = new ShowNameEntryScreenResponse
                {
                    NameSelectedAction = PersonaNameSelectorResponse
                };
                AntFarmInterface.DispatchSignalWithValue<ShowNameEntryScreenSignal, ShowNameEntryScreenResponse>(showNameEntryScreenResponse);
            }
            else
            {
                ChannelLogger.LogError("SOCIAL", "Unable to show name selector. AntFarmInterface is null.");
            }
        }

        /// <summary>
        /// The count is stored before the signal fires so listeners read the new value.
        /// </summary>
        private void OnNumberOfInvitesChanged(int count)
        {
            NumberOfPendingInvites = count;
            OnPendingInviteSignal.Dispatch();
        }

        /// <summary>
        /// Invoked by the SDK through the response object. It records the funnel event with the
        /// current attempt counter, then runs the stored success action.
        /// </summary>
        private void PersonaNameSelectorResponse(int failureCount)
        {
            FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.UsernameInput, PersonaNameSelectorAttemptsForSuccess);
            PersonaNameSetSuccessAction.Invoke();
        }

        public void ShowSocialButton()
        {
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignal<ShowSocialButtonSignal>();
            }
        }

        public void HideSocialButton()
        {
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignal<HideSocialButtonSignal>();
            }
        }

        /// <summary>
        /// Switched-off or interface-less calls return before the status is recorded, so
        /// GetPresenceStatusKey keeps reporting the last status actually broadcast.
        /// </summary>
        public void SetPresenceStatus(string status)
        {
            if (IsKillSwitched())
            {
                return;
            }

            if (AntFarmInterface == null)
            {
                ChannelLogger.LogWarning("SOCIAL", "SetPresenceStatus failed as AntFarmInterface is null.");
                return;
            }
            
            LastSetPresenceStatus = status;
            AntFarmInterface.DispatchSignalWithValue<PresenceBroadcastSignal, string>(status);
        }

        /// <summary>
        /// Null until a status has been broadcast.
        /// </summary>
        public string GetPresenceStatusKey()
        {
            return LastSetPresenceStatus;
        }

        /// <summary>
        /// Unlike SetPresenceStatus, the kill switch is not checked here.
        /// </summary>
        public void PresenceAddCustomDefinition(UserPresence presence)
        {
            if (AntFarmInterface == null)
            {
                ChannelLogger.LogWarning("SOCIAL", "PresenceAddCustomDefinition failed as AntFarmInterface is null.");
                return;
            }

            AntFarmInterface.PresenceAddCustomDefinition(presence);
        }

        /// <summary>
        /// With no interface, neither callback is invoked.
        /// </summary>
        public void CheckNetworkConnectivity(System.Action onConnected, System.Action onNotConnected)
        {
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignalWithValue<CheckNetworkConnectivitySignal, CheckNetworkConnectivityResponse>(new CheckNetworkConnectivityResponse
                {
                    NetworkConnectedAction = onConnected,
                    NetworkNotConnectedAction = onNotConnected
                });
            }
        }

        /// <summary>
        /// Completion comes back through FriendsAndInvitesFetchedSignal, which sets the fetched
        /// flag.
        /// </summary>
        public void FetchFriendsAndInvites()
        {
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignalWithValue<FetchSocialDataSignal, FetchSocialDataType>(FetchSocialDataType.FriendsAndInvites);
            }
        }
        
        public void ShowFriendsList()
        {
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignal<FriendScreenShowSignal>();
            }
        }
        
        public void HideFriendsList()
        {
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignal<FriendScreenHideSignal>();
            }
        }

        public void ToggleFriendsList()
        {
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignal<FriendScreenToggleSignal>();
            }
        }

        /// <summary>
        /// Returns whatever list the SDK provides, and throws if the interface is missing.
        /// </summary>
        public List<AntFarm.FriendRecord> GetFriends()
        {
            return AntFarmInterface.GetFriends();
        }

        /// <summary>
        /// Collects the persona IDs of the friends in order, skipping null records and empty IDs.
        /// For records with IDs "a", "" and "b", the result is ["a", "b"].
        /// </summary>
        public List<string> GetFriendsPersionaIds()
        {
            List<AntFarm.FriendRecord> friends = GetFriends();
            List<string> personaIds = new List<string>();
            for (int i = 0; i < friends.Count; i++)
            {
                FriendRecord record = friends[i];
                if (record == null 
                    || string.IsNullOrEmpty(record.PersonaId))
                {
                    continue;
                }
                personaIds.Add(record.PersonaId);
            }
            return personaIds;
        }

        //When the social SDK sends friend records up to hero code they are not sanitized - they
        //can contain + and UTF8 encoded emoji characters,
        // AntFarmInterface notification signals expose listeners to be called after a change to
        // FriendRecords is added to the DB, the listener receives the FriendRecord after the DB
        // has been updated with the raw data.

        // This function adds a listener for the friend added and invitation added signals.
        public void AddFriendRecordFilters()
        {
            // Both signals get the same filter. A missing signal is skipped; calling this twice
            // adds the filter twice.
            var listener = AntFarmInterface.GetFriendAddedSignal();
            if (listener != null)
            {
                listener.AddListener(DoFilterIncomingFriendRecord);
            }

            listener = AntFarmInterface.GetInvitationAddedSignal();
            if (listener != null)
            {
                listener.AddListener(DoFilterIncomingFriendRecord);
            }
        }

        // Replaces characters that cannot be displayed in the friend record's display name.
        private void DoFilterIncomingFriendRecord(AntFarm.FriendRecord friendRecord)
        {
            AntFarm.NameValidatorService nameValidator;
            // Anonymous friends are checked with the player-name validator, and all others with
            // the FacebookNameValidatorService.
            if (friendRecord.IsAnonymousFriend)
            {
                nameValidator = AntFarmInterface.GetInstance<AntFarm.PlayerNameValidatorService>();
            }
            else
            {
                nameValidator = AntFarmInterface.GetInstance<AntFarm.FacebookNameValidatorService>();
            }

            // Checks one UTF-16 char at a time and replaces each invalid char with '?', so the
            // length never changes. "Ann+" with '+' invalid becomes "Ann?", and an emoji stored as
            // two invalid surrogate chars becomes "??".
            char[] charArray = friendRecord.DisplayName.ToCharArray();
            for (int i = 0; i < charArray.Length; ++i)
            {
                if (!nameValidator.IsCharacterValid(charArray[i]))
                {
                    charArray[i] = '?';
                }
            }
            friendRecord.DisplayName = new string(charArray);
        }
        

        /// <summary>
        /// The flag tells the SDK whether the settings screen was opened from the returning-player
        /// screen.
        /// </summary>
        public void ShowIdentitySettingsScreen(bool isComingFromReturningPlayerScreen = false)
        {
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignalWithValue<IdentityShowSettingsScreenSignal, bool>(isComingFromReturningPlayerScreen);
            }
        }

        /// <summary>
        /// Google sign-in and sign-out are only requested here; the result comes back through SDK
        /// signals.
        /// </summary>
        public void GoogleSignIn()
        { 
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignal<GoogleSignInSignal>();
            }
        }

        public void GoogleSignOut()
        { 
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignal<GoogleSignOutSignal>();
            }
        }
        
        /// <summary>
        /// The achievement ID is forwarded to the SDK unchanged.
        /// </summary>
        public void GoogleUnlockAchievement(string achievementId)
        {
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignalWithValue<GoogleUnlockAchievementSignal, string>(achievementId);
            }
        }

        /// <summary>
        /// The increment is forwarded to the SDK as given.
        /// </summary>
        public void GoogleIncrementAchievement(string achievementId, int incrementValue)
        {
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignalWithValues<GoogleIncrementAchievementSignal, string, int>(achievementId, incrementValue);
            }
        }
        
        /// <summary>
        /// The answer comes through GetPersonaWasAuthenticatedByGoogleSignal to listeners added
        /// with AddWasPersonaAuthenticatedByGoogleListener.
        /// </summary>
        public void CheckIfAuthenticatedByGoogle()
        { 
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignal<CheckIfAuthenticatedByGoogleSignal>();
            }
        }

        /// <summary>
        /// Needs the interface; a missing signal is ignored.
        /// </summary>
        public void AddWasPersonaAuthenticatedByGoogleListener(System.Action<bool> wasAuthenticatedByGoogleListener)
        {
            GetPersonaWasAuthenticatedByGoogleSignal signal = AntFarmInterface.GetSignalWithParam<GetPersonaWasAuthenticatedByGoogleSignal, bool>();
            if (signal != null)
            {
                signal.AddListener(wasAuthenticatedByGoogleListener);
            }
        }

        public void RemoveWasPersonaAuthenticatedByGoogleListener(System.Action<bool> wasAuthenticatedByGoogleListener)
        {
            GetPersonaWasAuthenticatedByGoogleSignal signal = AntFarmInterface.GetSignalWithParam<GetPersonaWasAuthenticatedByGoogleSignal, bool>();
            if (signal != null)
            {
                signal.RemoveListener(wasAuthenticatedByGoogleListener);
            }
        }

        /// <summary>
        /// Each listener is attached only when it and its signal are non-null, so either one can be
        /// omitted.
        /// </summary>
        public void AddGameCenterLoginListeners(System.Action gameCenterLoggedInListener, System.Action gameCenterLoginCancelListener)
        {
            if (AntFarmInterface != null)
            {
                OnGameCenterLoginSuccededSignal gameCenterLoginSignal = AntFarmInterface.GetSignal<OnGameCenterLoginSuccededSignal>();
                if (gameCenterLoggedInListener != null
                    && gameCenterLoginSignal != null)
                {
                    gameCenterLoginSignal.AddListener(gameCenterLoggedInListener);
                }

                OnGameCenterLoginCancelledSignal gameCenterLoginCancelSignal = AntFarmInterface.GetSignal<OnGameCenterLoginCancelledSignal>();
                if (gameCenterLoginCancelListener != null
                    && gameCenterLoginCancelSignal != null)
                {
                    gameCenterLoginCancelSignal.AddListener(gameCenterLoginCancelListener);
                }
            }
        }

        /// <summary>
        /// Needs the same delegate instances that were added, or nothing is removed.
        /// </summary>
        public void RemoveGameCenterLoginListeners(System.Action gameCenterLoggedInListener, System.Action gameCenterLoginCancelListener)
        {
            if (AntFarmInterface != null)
            {
                OnGameCenterLoginSuccededSignal gameCenterLoginSignal = AntFarmInterface.GetSignal<OnGameCenterLoginSuccededSignal>();
                if (gameCenterLoggedInListener != null
                    && gameCenterLoginSignal != null)
                {
                    gameCenterLoginSignal.RemoveListener(gameCenterLoggedInListener);
                }

                OnGameCenterLoginCancelledSignal gameCenterLoginCancelSignal = AntFarmInterface.GetSignal<OnGameCenterLoginCancelledSignal>();
                if (gameCenterLoginCancelListener != null
                    && gameCenterLoginCancelSignal != null)
                {
                    gameCenterLoginCancelSignal.RemoveListener(gameCenterLoginCancelListener);
                }
            }
        }

        /// <summary>
        /// Adding this while it is still registered would attach the same handler twice.
        /// </summary>
        public void AddWasPersonaAuthenticatedByGameCenterListener()
        {
            GetPersonaWasAuthenticatedByGameCenterSignal signal = AntFarmInterface.GetSignalWithParam<GetPersonaWasAuthenticatedByGameCenterSignal, bool>();

            if (signal != null)
            {
                signal.AddListener(OnWasPersonaAuthenticatedByGameCenter);
            }
        }

        public void RemoveWasPersonaAuthenticatedByGameCenterListener()
        {
            GetPersonaWasAuthenticatedByGameCenterSignal signal = AntFarmInterface.GetSignalWithParam<GetPersonaWasAuthenticatedByGameCenterSignal, bool>();

            if (signal != null)
            {
                signal.RemoveListener(OnWasPersonaAuthenticatedByGameCenter);
            }
        }

        /// <summary>
        /// One-shot: the first result is stored and the handler unregisters itself, so later
        /// results are ignored until the listener is added again.
        /// </summary>
        private void OnWasPersonaAuthenticatedByGameCenter(bool wasAuthenticated)
        {
            WasAuthenticatedByGameCenter = wasAuthenticated;
            RemoveWasPersonaAuthenticatedByGameCenterListener();
        }

        /// <summary>
        /// Both one-shot listeners are registered before the login signal is dispatched, so the
        /// conflict result and the Game Center result are caught.
        /// </summary>
        public void StartGameCenterLoginFlow()
        {
            if (AntFarmInterface != null)
            {
                AntFarmLog.Log("StartGameCenterLoginFlow Start");
                // Re-added here because OnHasIdentityConflict removed the copy registered by Start
                // after its first call.
                AddHasIdentityConflictListener();
                AddWasPersonaAuthenticatedByGameCenterListener();
                AntFarmInterface.DispatchSignal<LoginToGameCenterSignal>();
            }
        }
        
        /// <summary>
        /// Unlike the internal conflict handler, the caller's listener stays attached until removed
        /// with RemoveIdentityConflictListener.
        /// </summary>
        public void AddIdentityConflictListener(System.Action<bool> identityConflictListener)
        {
            HasIdentityConflictSignal identityConflictSignal = AntFarmInterface.GetSignalWithParam<HasIdentityConflictSignal, bool>();
            identityConflictSignal.AddListener(identityConflictListener);
        }

        public void RemoveIdentityConflictListener(System.Action<bool> identityConflictListener)
        {
            HasIdentityConflictSignal identityConflictSignal = AntFarmInterface.GetSignalWithParam<HasIdentityConflictSignal, bool>();
            identityConflictSignal.RemoveListener(identityConflictListener);
        }

        /// <summary>
        /// A null listener or a missing signal is ignored.
        /// </summary>
        public void AddIdentityConflictScreenBlockingDialogDismissedListener(System.Action<bool> identityConflictScreenDismissedListener)
        {
            IdentityConflictScreenBlockingDialogDismissedSignal identityConflictDialogListener = AntFarmInterface.GetSignalWithParam<IdentityConflictScreenBlockingDialogDismissedSignal, bool>();
            if (identityConflictScreenDismissedListener != null
                && identityConflictDialogListener != null)
            {
                identityConflictDialogListener.AddListener(identityConflictScreenDismissedListener);
            }
        }

        public void RemoveIdentityConflictScreenBlockingDialogDismissedListener(System.Action<bool> identityConflictScreenDismissedListener)
        {
            IdentityConflictScreenBlockingDialogDismissedSignal identityConflictDialogListener = AntFarmInterface.GetSignalWithParam<IdentityConflictScreenBlockingDialogDismissedSignal, bool>();
            if (identityConflictScreenDismissedListener != null
                && identityConflictDialogListener != null)
            {
                identityConflictDialogListener.RemoveListener(identityConflictScreenDismissedListener);
            }
        }

        /// <summary>
        /// Dispatches the Game Center variant of the persona conflict signal; nothing happens
        /// without an interface.
        /// </summary>
        public void ShowGameCenterPersonaConflictScreen()
        {
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignal<IdentityPersonaReconcileConflictDueToGameCenterSignal>();
            }
        }

        public void GoogleShowAchievementsMenu()
        {
            if (AntFarmInterface != null)
            {
                AntFarmInterface.DispatchSignal<GoogleShowAchievementsScreenSignal>();
            }
        }

        /// <summary>
        /// The authenticator name goes to account selection before the login status changes, so
        /// listeners of both signals see the name first.
        /// </summary>
        private void OnStartedLoginToSecondaryAuthenticator(string authenticatorType)
        {
            SocialAccountSelectionSignal.Dispatch(authenticatorType);
            SocialLoginStatusChangedSignal.Dispatch(SocialLoginStatus.LaunchedExternalAuthenticator);
        }

        private void OnLoginToSecondaryAuthenticatorFailed()
        {
            SocialLoginStatusChangedSignal.Dispatch(SocialLoginStatus.ExternalAuthenticatorFailedOrClosed);
        }

        /// <summary>
        /// A successful secondary login is reported as logged in with possible conflicts; the
        /// conflict check reports separately.
        /// </summary>
        private void OnLoginToSecondaryAuthenticatorSuccessful()
        {
            SocialLoginStatusChangedSignal.Dispatch(SocialLoginStatus.UserLoggedInPotentialConflicts);
        }

        /// <summary>
        /// Both signals report that a restart is needed; the handler below reports that none is
        /// needed.
        /// </summary>
        private void OnConflictResolvedWithIdentityChange()
        {
            SocialIdentityReconciliationSignal.Dispatch(SocialIdentityReconciliationStatus.ConflictResolvedRestartNeeded);
            SocialLoginStatusChangedSignal.Dispatch(SocialLoginStatus.ConflictResolvedRestartNeeded);
        }

        private void OnConflictResolvedWithoutIdentityChange()
        {
            SocialIdentityReconciliationSignal.Dispatch(SocialIdentityReconciliationStatus.ConflictResolvedNoRestartNeeded);
            SocialLoginStatusChangedSignal.Dispatch(SocialLoginStatus.ConflictResolvedNoRestartNeeded);
        }

        private void OnIdentityReconciliationScreenDisplayed()
        {
            SocialLoginStatusChangedSignal.Dispatch(SocialLoginStatus.IdentityConflictResolutionScreenShown);
        }

        /// <summary>
        /// Only the no-conflict result is turned into a status here. The handler removes itself
        /// after the first result, conflict or not.
        /// </summary>
        private void OnHasIdentityConflict(bool hasConflict)
        {
            if (!hasConflict)
            {
                SocialLoginStatusChangedSignal.Dispatch(SocialLoginStatus.UserLoggedInNoConflictsFound);
            }

            RemoveHasIdentityConflictListener();
        }

        /// <summary>
        /// Asks the SDK directly; throws if the interface is missing.
        /// </summary>
        public bool IsLoggedInToSecondaryAuthenticator()
        {
            return AntFarmInterface.IsLoggedInToSecondaryAuthenticator();
        }

        /// <summary>
        /// Blocked by the kill switch; otherwise the attempt counter is reset along with the SDK's
        /// stored name.
        /// </summary>
        public void CheatResetPersonaName()
        {
            if (IsKillSwitched())
            {
                return;
            }
            PersonaNameSelectorAttemptsForSuccess = 0;
            AntFarmInterface.CheatResetPersonaName();
        }
        
        /// <summary>
        /// Logs a warning instead of spawning when social is switched off.
        /// </summary>
        public void CheatShowMenu()
        {
            if (IsKillSwitched())
            {
                ChannelLogger.LogWarning("SOCIAL", "Cheat Menu : Disabled due to kill switch or GATS.");
                return;
            }
            // Searches the AntView instance stored by Start, including its children; nothing is
            // spawned if no spawner is found.
            Carrot.CheatMenuSpawner cheatMenuSpawner = AntViewGameObject.GetComponentInChildren<Carrot.CheatMenuSpawner>();
            if (cheatMenuSpawner != null)
            {
                cheatMenuSpawner.SpawnCheatMenu();
            }
        }
    }
}
