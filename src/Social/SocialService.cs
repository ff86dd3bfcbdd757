/*
 * Declares the social layer the game calls for startup, identity and persona naming, friends and
 * invites, presence, Google Play and Game Center sign-in, and cheat hooks. Results mostly come
 * back through callbacks or registered listeners rather than return values. Start is the first
 * case: it takes one action for when Nimble initialization is invoked and another for when it
 * fails without an identity. Listeners are added and removed in matching pairs that take the same
 * delegates, so a caller should remove exactly the instances it added.
 */
using System;
using System.Collections.Generic;
using AntFarm;

namespace BravoNor.Social
{
    public interface SocialService
    {
        bool IsOffline();
        bool IsKillSwitched();

        void Start(Action onNimbleInitializeInvoked, Action onNimbleInitializeFailedWithoutIdentity);
        
        void InitiateSocialComponents();

        void TriggerStandaloneInitiateIdentityComponent();
        
        bool GetAllowIdentityReconciliationScreen();
        void SetAllowIdentityReconciliationScreen(bool val);
        
        bool HasPersonaNameBeenSetByUser();
        string GetPersonaNameSetByUser();
        /// <summary>
        /// The signature has only a success action and no failure callback parameter.
        /// </summary>
        void ShowPersonaNameSelector(Action personaNameSetSuccessAction);

        int GetPendingInvitesCount();

        void ShowSocialButton();
        void HideSocialButton();
        
        /// <summary>
        /// Connectivity is reported through the two actions rather than through a return value.
        /// </summary>
        void CheckNetworkConnectivity(Action onConnected, Action onNotConnected);

        void CoppaAgeEntered();
        void CoppaAgeEnteredForEditor(int age);

        void FetchFriendsAndInvites();
        void ShowFriendsList();
        void HideFriendsList();
        void ToggleFriendsList();

        /// <summary>
        /// The flag defaults to false, so calls that leave it out pass false.
        /// </summary>
        void ShowIdentitySettingsScreen(bool isComingFromReturningPlayerScreen = false);
        void ShowIdentityReconciliationScreen();
        bool HandleAndroidBackButton();

        bool HasConflictedIds();

        void CloseAllSocialScreenViews();
        bool AreSocialScreenViewsOpen();

        void SetSocialNetworkBlockingPopup(ISocialNetworkBlockingPopup popup);
        ISocialNetworkBlockingPopup GetSocialNetworkBlockingPopup();

        //Google Play
        void GoogleSignIn();
        void GoogleSignOut();
        void GoogleShowAchievementsMenu();
        void GoogleUnlockAchievement(string achievementId);
        void GoogleIncrementAchievement(string achievementId, int incrementValue);
        void CheckIfAuthenticatedByGoogle();
        /// <summary>
        /// This flag can be set as well as read, and the listeners added by the next method receive
        /// an Action&lt;bool&gt;.
        /// </summary>
        bool WasPersonaAuthenticatedByGoogle { get; set; }
        void AddWasPersonaAuthenticatedByGoogleListener(Action<bool> wasAuthenticatedByGoogleListener);
        void RemoveWasPersonaAuthenticatedByGoogleListener(Action<bool> wasAuthenticatedByGoogleListener);
        
        //iOS Social Service
        void StartGameCenterLoginFlow();
        void AddGameCenterLoginListeners(Action gameCenterLoggedInListener, Action gameCenterLoginCancelListener);
        void RemoveGameCenterLoginListeners(Action gameCenterLoggedInListener, Action gameCenterLoginCancelListener);
        /// <summary>
        /// Unlike the Google and identity-conflict listener methods, this add/remove pair takes no
        /// delegate argument.
        /// </summary>
        void AddWasPersonaAuthenticatedByGameCenterListener();
        void RemoveWasPersonaAuthenticatedByGameCenterListener();
        void AddIdentityConflictListener(Action<bool> identityConflictListener);
        void RemoveIdentityConflictListener(Action<bool> identityConflictListener);
        void AddIdentityConflictScreenBlockingDialogDismissedListener(Action<bool> identityConflictScreenDismissedListener);
        void RemoveIdentityConflictScreenBlockingDialogDismissedListener(Action<bool> identityConflictScreenDismissedListener);
        void ShowGameCenterPersonaConflictScreen();
        /// <summary>
        /// Both Game Center persona flags are read-only here, unlike the Google flag above, which
        /// also has a setter.
        /// </summary>
        bool WasPersonaAuthenticatedByGameCenter { get; }
        bool HasConflictedPersonaUserDataFromGameServer { get; }

        //Cheats
        void CheatResetPersonaName();
        void CheatShowMenu();

        List<string> GetConflictedPersonaIDs();
        List<string> GetFriendsPersionaIds();

        int GetChatUnreadMessageCount();

        /// <summary>
        /// The fetched flag is both read and written through this interface, so code outside the
        /// service can change it.
        /// </summary>
        bool GetFriendsAndInvitesFetchedFlag();
        void SetFriendsAndInvitesFetchedFlag(bool value);

        void Cheat_StartFetchDataForIdentityReconciliationSignal(List<string> personaIDs);

        void AddFriendRecordFilters();
        void SetPresenceStatus(string status);
        string GetPresenceStatusKey();
        void PresenceAddCustomDefinition(UserPresence presence);

        void NotifyAboutIdentityReconciliationHistory();
        void NotifyAboutFriendsInformationCache();
    }
}
