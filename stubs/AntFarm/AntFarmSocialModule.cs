// Stand-in for the AntFarm social module's core: the friends list, chat, presence, persona name and sign-in answers, kept in memory. Friends are the known players the player adds, and outside sign-ins (Game Center, Google) answer signed out.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AntFarm
{
    public class AntFarmSocialModule
    {
        public const string PREFAB_FOLDER = "Social/Prefabs/";
        public const int MIN_NAME_LENGTH = 3;
        public const int MAX_NAME_LENGTH = 16;
        public const string PLAYERS_RESOURCE = "Social/Players";

        public bool NimbleInitializeInvoked;
        public bool NimbleInitializeFailedWithoutIdentity;
        public bool SocialComponentsEnabled;
        public bool SocialButtonVisible;
        public bool ReconciliationScreenAllowed;
        public string PresenceStatus;
        public string CustomMetadata;
        public readonly List<FriendRecord> Friends = new List<FriendRecord>();
        public readonly List<FriendRecord> Invitations = new List<FriendRecord>();
        public readonly Dictionary<string, ChatLog> ChatLogs = new Dictionary<string, ChatLog>();
        public readonly Dictionary<string, UserPresence> PresenceDefinitions = new Dictionary<string, UserPresence>();
        public readonly List<string> ConflictedPersonaIds = new List<string>();
        public readonly Dictionary<string, FriendCachedInformation> FriendsCache = new Dictionary<string, FriendCachedInformation>();
        public readonly HashSet<string> UnlockedAchievements = new HashSet<string>();
        public LocalizerDelegates Localizer;

        private ShowNameEntryScreenResponse NameEntryResponse;
        private int NameEntryFailures;

        [Inject] public IScreenLoader ScreenLoader { get; set; }
        [Inject] public PlayerNameValidatorService PlayerNameValidator { get; set; }
        [Inject] public SetupLocalizerSignal SetupLocalizerSignal { get; set; }
        [Inject] public SetupAntFarmSocialComponentsSignal SetupAntFarmSocialComponentsSignal { get; set; }
        [Inject] public SetupAntFarmDisabledSocialComponentsSignal SetupAntFarmDisabledSocialComponentsSignal { get; set; }
        [Inject] public StandaloneInitiateIdentityComponentSignal StandaloneInitiateIdentityComponentSignal { get; set; }
        [Inject] public OnNimbleInitializeInvokedSignal OnNimbleInitializeInvokedSignal { get; set; }
        [Inject] public OnNimbleInitializeFailedWithoutIdentitySignal OnNimbleInitializeFailedWithoutIdentitySignal { get; set; }
        [Inject] public FetchSocialDataSignal FetchSocialDataSignal { get; set; }
        [Inject] public FriendsAndInvitesFetchedSignal FriendsAndInvitesFetchedSignal { get; set; }
        [Inject] public OnSuccessfullyAddedFriendsAndInvitesToDatabaseSignal FriendsAddedToDatabaseSignal { get; set; }
        [Inject] public OnNumberOfInvitesChangedSignal OnNumberOfInvitesChangedSignal { get; set; }
        [Inject] public FriendAddedSignal FriendAddedSignal { get; set; }
        [Inject] public SaveToFriendsInformationCacheSignal SaveToFriendsInformationCacheSignal { get; set; }
        [Inject] public OnFriendsCachedInformationFetchedSignal OnFriendsCachedInformationFetchedSignal { get; set; }
        [Inject] public FriendScreenShowSignal FriendScreenShowSignal { get; set; }
        [Inject] public FriendScreenHideSignal FriendScreenHideSignal { get; set; }
        [Inject] public FriendScreenToggleSignal FriendScreenToggleSignal { get; set; }
        [Inject] public ShowSocialButtonSignal ShowSocialButtonSignal { get; set; }
        [Inject] public HideSocialButtonSignal HideSocialButtonSignal { get; set; }
        [Inject] public ShowNameEntryScreenSignal ShowNameEntryScreenSignal { get; set; }
        [Inject] public PresenceBroadcastSignal PresenceBroadcastSignal { get; set; }
        [Inject] public SocialPresenceSetCustomMetadataSignal SocialPresenceSetCustomMetadataSignal { get; set; }
        [Inject] public OnChatUnreadMessageCountChangedSignal OnChatUnreadMessageCountChangedSignal { get; set; }
        [Inject] public CheckNetworkConnectivitySignal CheckNetworkConnectivitySignal { get; set; }
        [Inject] public LoginToGameCenterSignal LoginToGameCenterSignal { get; set; }
        [Inject] public GetPersonaWasAuthenticatedByGameCenterSignal WasAuthenticatedByGameCenterSignal { get; set; }
        [Inject] public OnGameCenterLoginCancelledSignal OnGameCenterLoginCancelledSignal { get; set; }
        [Inject] public GoogleSignInSignal GoogleSignInSignal { get; set; }
        [Inject] public StartedLoginToSecondaryAuthenticatorSignal StartedLoginToSecondaryAuthenticatorSignal { get; set; }
        [Inject] public LoginToSecondaryAuthenticatorFailedSignal LoginToSecondaryAuthenticatorFailedSignal { get; set; }
        [Inject] public CheckIfAuthenticatedByGoogleSignal CheckIfAuthenticatedByGoogleSignal { get; set; }
        [Inject] public GetPersonaWasAuthenticatedByGoogleSignal WasAuthenticatedByGoogleSignal { get; set; }
        [Inject] public GoogleUnlockAchievementSignal GoogleUnlockAchievementSignal { get; set; }
        [Inject] public IdentitySetReconciliationScreenAllowedSignal IdentitySetReconciliationScreenAllowedSignal { get; set; }
        [Inject] public IdentityPersonaReconcileConflictSignal IdentityPersonaReconcileConflictSignal { get; set; }
        [Inject] public HasIdentityConflictSignal HasIdentityConflictSignal { get; set; }
        [Inject] public IdentityShowSettingsScreenSignal IdentityShowSettingsScreenSignal { get; set; }

        [PostConstruct]
        public void Init()
        {
            SetupLocalizerSignal.AddListener(localizer => Localizer = localizer);
            SetupAntFarmSocialComponentsSignal.AddListener(() => InitializeNimble(true));
            SetupAntFarmDisabledSocialComponentsSignal.AddListener(() => InitializeNimble(false));
            StandaloneInitiateIdentityComponentSignal.AddListener(() => InitializeNimble(SocialComponentsEnabled));
            FetchSocialDataSignal.AddListener(type => FetchFriendsAndInvites());
            OnFriendsCachedInformationFetchedSignal.AddListener(AddToFriendsCache);
            FriendScreenShowSignal.AddListener(ShowFriendsScreen);
            FriendScreenHideSignal.AddListener(HideFriendsScreen);
            FriendScreenToggleSignal.AddListener(() => { if (FindFriendsScreen() == null) ShowFriendsScreen(); else HideFriendsScreen(); });
            ShowSocialButtonSignal.AddListener(() => SocialButtonVisible = true);
            HideSocialButtonSignal.AddListener(() => SocialButtonVisible = false);
            ShowNameEntryScreenSignal.AddListener(ShowNameEntryScreen);
            PresenceBroadcastSignal.AddListener(status => PresenceStatus = status);
            SocialPresenceSetCustomMetadataSignal.AddListener(metadata => CustomMetadata = metadata);
            CheckNetworkConnectivitySignal.AddListener(CheckNetworkConnectivity);
            LoginToGameCenterSignal.AddListener(LoginToGameCenter);
            GoogleSignInSignal.AddListener(GoogleSignIn);
            CheckIfAuthenticatedByGoogleSignal.AddListener(() => WasAuthenticatedByGoogleSignal.Dispatch(false));
            GoogleUnlockAchievementSignal.AddListener(id => UnlockedAchievements.Add(id));
            IdentitySetReconciliationScreenAllowedSignal.AddListener(allowed => ReconciliationScreenAllowed = allowed);
            IdentityPersonaReconcileConflictSignal.AddListener(() => HasIdentityConflictSignal.Dispatch(ConflictedPersonaIds.Count > 1));
            IdentityShowSettingsScreenSignal.AddListener(ShowIdentitySettingsScreen);
        }

        /// <summary>
        /// The Nimble identity is the account service's anonymous persona, so it is always found.
        /// </summary>
        private void InitializeNimble(bool socialComponentsEnabled)
        {
            SocialComponentsEnabled = socialComponentsEnabled;
            if (NimbleInitializeInvoked)
            {
                return;
            }
            NimbleBridge.NexusService.GetComponent().RequestPersona((persona, error) =>
            {
                if (persona == null)
                {
                    NimbleInitializeFailedWithoutIdentity = true;
                    OnNimbleInitializeFailedWithoutIdentitySignal.Dispatch();
                    return;
                }
                NimbleInitializeInvoked = true;
                OnNimbleInitializeInvokedSignal.Dispatch();
            });
        }

        public bool IsOnline()
        {
            return NimbleBridge_Network.GetStatus() != NimbleBridge_Network.NimbleBridge_Network_Status.NotReachable;
        }

        private void CheckNetworkConnectivity(CheckNetworkConnectivityResponse response)
        {
            Action action = IsOnline() ? response.NetworkConnectedAction : response.NetworkNotConnectedAction;
            action?.Invoke();
        }

        private void FetchFriendsAndInvites()
        {
            if (!SocialComponentsEnabled)
            {
                return;
            }
            FriendsAndInvitesFetchedSignal.Dispatch();
            OnNumberOfInvitesChangedSignal.Dispatch(Invitations.Count);
            FriendsAddedToDatabaseSignal.Dispatch();
        }

        private void AddToFriendsCache(Dictionary<string, FriendCachedInformation> cache)
        {
            foreach (KeyValuePair<string, FriendCachedInformation> entry in cache)
            {
                FriendsCache[entry.Key] = entry.Value;
            }
        }

        public FriendsMenuView FindFriendsScreen()
        {
            foreach (GameObject screen in ScreenLoader.GetScreenGameObjects())
            {
                FriendsMenuView view = screen.GetComponentInChildren<FriendsMenuView>(true);
                if (view != null)
                {
                    return view;
                }
            }
            return null;
        }

        private void ShowFriendsScreen()
        {
            if (SocialComponentsEnabled && FindFriendsScreen() == null)
            {
                ScreenLoader.LoadView<FriendsMenuView>(PREFAB_FOLDER + "FriendsMenu", null);
            }
        }

        private void HideFriendsScreen()
        {
            FriendsMenuView screen = FindFriendsScreen();
            if (screen != null)
            {
                screen.CloseImmediately();
            }
        }

        /// <summary>
        /// Adds the player of that name as a friend; null when the name is not a valid player name,
        /// no player the servers know (Resources/Social/Players.json), the player's own or already
        /// a friend's.
        /// </summary>
        public FriendRecord AddFriend(string displayName)
        {
            string ownName = NimbleBridge.NexusService.GetComponent().GetDisplayName();
            JObject known = !PlayerNameValidator.IsNameValid(displayName) ? null
                : JArray.Parse(((TextAsset)Resources.Load(PLAYERS_RESOURCE)).text).OfType<JObject>().FirstOrDefault(player => (string)player["DisplayName"] == displayName);
            if (known == null || displayName == ownName || Friends.Exists(friend => friend.DisplayName == displayName))
            {
                return null;
            }
            FriendRecord record = new FriendRecord { PersonaId = (string)known["PersonaId"], DisplayName = displayName, IsAnonymousFriend = true };
            Friends.Add(record);
            ChatLogs[record.PersonaId] = new ChatLog { PersonaId = record.PersonaId };
            FriendAddedSignal.Dispatch(record);
            SaveToFriendsInformationCacheSignal.Dispatch(record.PersonaId, new FriendCachedInformation(true));
            RefreshFriendsScreen();
            return record;
        }

        public void RemoveFriend(FriendRecord friend)
        {
            if (Friends.Remove(friend))
            {
                ChatLogs.Remove(friend.PersonaId);
                RefreshFriendsScreen();
            }
        }

        private void RefreshFriendsScreen()
        {
            FriendsMenuView screen = FindFriendsScreen();
            if (screen != null)
            {
                screen.Refresh();
            }
        }

        public ChatLog GetChatLog(FriendRecord friend)
        {
            ChatLog log;
            if (!ChatLogs.TryGetValue(friend.PersonaId, out log))
            {
                log = new ChatLog { PersonaId = friend.PersonaId };
                ChatLogs[friend.PersonaId] = log;
            }
            return log;
        }

        public ChatMessage SendChatMessage(FriendRecord friend, string text)
        {
            ChatMessage message = new ChatMessage { SenderPersonaId = NimbleBridge.NexusService.GetComponent().GetPersona().PersonaId, Text = text, Time = DateTime.UtcNow };
            GetChatLog(friend).Messages.Add(message);
            return message;
        }

        /// <summary>
        /// A message from a friend, as the chat service delivers it; it stays unread until the
        /// chat with that friend is opened.
        /// </summary>
        public void ReceiveChatMessage(string personaId, string text)
        {
            FriendRecord friend = Friends.Find(f => f.PersonaId == personaId);
            if (friend == null)
            {
                return;
            }
            ChatLog log = GetChatLog(friend);
            log.Messages.Add(new ChatMessage { SenderPersonaId = personaId, Text = text, Time = DateTime.UtcNow });
            log.UnreadCount++;
            friend.UnreadMessages = log.UnreadCount;
            OnChatUnreadMessageCountChangedSignal.Dispatch(log);
            if (log.UnreadCount > 0 && CurrentPresenceAllowsChatToast())
            {
                ToasterView toast = ScreenLoader.LoadView<ToasterView>(PREFAB_FOLDER + "Toaster", null);
                if (toast != null)
                {
                    toast.SetMessage(friend.DisplayName + ": " + text);
                }
            }
        }

        /// <summary>
        /// A presence the game defined without chat toasts (busy, in the store, ...) keeps them away.
        /// </summary>
        private bool CurrentPresenceAllowsChatToast()
        {
            UserPresence presence;
            return PresenceStatus == null || !PresenceDefinitions.TryGetValue(PresenceStatus, out presence) || presence.CanChatToast;
        }

        public void MarkChatRead(FriendRecord friend)
        {
            ChatLog log = GetChatLog(friend);
            if (log.UnreadCount > 0)
            {
                log.UnreadCount = 0;
                friend.UnreadMessages = 0;
                OnChatUnreadMessageCountChangedSignal.Dispatch(log);
            }
        }

        public int GetUnreadMessageCount()
        {
            int count = 0;
            foreach (ChatLog log in ChatLogs.Values)
            {
                count += log.UnreadCount;
            }
            return count;
        }

        public void SetPersonaName(string name)
        {
            NimbleBridge.NexusService.GetComponent().Initialize(null, null);
            NimbleBridge.NexusService.GetComponent().GetPersona().DisplayName = name;
        }

        private void ShowNameEntryScreen(ShowNameEntryScreenResponse response)
        {
            NameEntryResponse = response;
            NameEntryFailures = 0;
            ScreenLoader.LoadView<NameEntryView>(PREFAB_FOLDER + "NameEntry", null);
        }

        /// <summary>
        /// Checks the chosen name; on success the name is the persona's and the game's callback
        /// gets the number of failed tries.
        /// </summary>
        public NameEntryResult SubmitPersonaName(string name)
        {
            NameEntryResult result = !IsOnline() ? NameEntryResult.NotConnected
                : !PlayerNameValidator.IsNameValid(name) ? NameEntryResult.Invalid
                : Friends.Exists(friend => friend.DisplayName == name) ? NameEntryResult.Duplicate
                : NameEntryResult.Accepted;
            if (result != NameEntryResult.Accepted)
            {
                NameEntryFailures++;
                return result;
            }
            SetPersonaName(name);
            ShowNameEntryScreenResponse response = NameEntryResponse;
            NameEntryResponse = null;
            response?.NameSelectedAction?.Invoke(NameEntryFailures);
            return result;
        }

        private void ShowIdentitySettingsScreen(bool isComingFromReturningPlayerScreen)
        {
            IdentitySettingsView screen = ScreenLoader.LoadView<IdentitySettingsView>(PREFAB_FOLDER + "IdentitySettings", null);
            if (screen != null)
            {
                screen.Show(NimbleBridge.NexusService.GetComponent().GetPersona(), false, isComingFromReturningPlayerScreen);
            }
        }

        /// <summary>
        /// There is no Game Center account on this platform: the login ends as cancelled.
        /// </summary>
        private void LoginToGameCenter()
        {
            WasAuthenticatedByGameCenterSignal.Dispatch(false);
            OnGameCenterLoginCancelledSignal.Dispatch();
        }

        private void GoogleSignIn()
        {
            StartedLoginToSecondaryAuthenticatorSignal.Dispatch("Google");
            LoginToSecondaryAuthenticatorFailedSignal.Dispatch();
        }
    }

    public enum NameEntryResult
    {
        Accepted,
        Invalid,
        Duplicate,
        NotConnected
    }
}
