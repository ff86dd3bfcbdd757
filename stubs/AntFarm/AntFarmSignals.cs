// Stand-in for the AntFarm social module's signals: the ones the game dispatches to it and the ones it reports through.
using System;
using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace AntFarm
{
    public class AgeGateSelectionCompleteSignal : Signal { }
    public class CheckIfAuthenticatedByGoogleSignal : Signal { }
    public class FriendScreenHideSignal : Signal { }
    public class FriendScreenShowSignal : Signal { }
    public class FriendScreenToggleSignal : Signal { }
    public class GoogleShowAchievementsScreenSignal : Signal { }
    public class GoogleSignInSignal : Signal { }
    public class GoogleSignOutSignal : Signal { }
    public class HideSocialButtonSignal : Signal { }
    public class ShowSocialButtonSignal : Signal { }
    public class IdentityPersonaReconcileConflictDueToGameCenterSignal : Signal { }
    public class IdentityPersonaReconcileConflictSignal : Signal { }
    public class LoginToGameCenterSignal : Signal { }
    public class SetupAntFarmDisabledSocialComponentsSignal : Signal { }
    public class SetupAntFarmSocialComponentsSignal : Signal { }
    public class StandaloneInitiateIdentityComponentSignal : Signal { }
    public class ConflictResolveWithIdentityChangeSignal : Signal { }
    public class ConflictResolveWithoutIdentityChangeSignal : Signal { }
    public class FriendsAndInvitesFetchedSignal : Signal { }
    public class IdentityReconciliationScreenDisplayedSignal : Signal { }
    public class LoginToSecondaryAuthenticatorFailedSignal : Signal { }
    public class LoginToSecondaryAuthenticatorSuccessfulSignal : Signal { }
    public class OnGameCenterLoginCancelledSignal : Signal { }
    public class OnGameCenterLoginSuccededSignal : Signal { }
    public class OnNimbleInitializeFailedWithoutIdentitySignal : Signal { }
    public class OnNimbleInitializeInvokedSignal : Signal { }
    public class OnSuccessfullyAddedFriendsAndInvitesToDatabaseSignal : Signal { }
    public class SocialTriggerSoftRestartSignal : Signal { }
    public class CheckNetworkConnectivitySignal : Signal<CheckNetworkConnectivityResponse> { }
    public class FetchSocialDataSignal : Signal<FetchSocialDataType> { }
    public class GoogleUnlockAchievementSignal : Signal<string> { }
    public class IdentitySetReconciliationScreenAllowedSignal : Signal<bool> { }
    public class IdentityShowSettingsScreenSignal : Signal<bool> { }
    public class OnCompleteFetchDataForIdentityReconciliationSignal : Signal<IdentityData[]> { }
    public class OnFriendsCachedInformationFetchedSignal : Signal<Dictionary<string, FriendCachedInformation>> { }
    public class PresenceBroadcastSignal : Signal<string> { }
    public class SetupLocalizerSignal : Signal<LocalizerDelegates> { }
    public class SetupResourceLoaderSignal : Signal<ResourceLoaderDelegates> { }
    public class ShowNameEntryScreenSignal : Signal<ShowNameEntryScreenResponse> { }
    public class SocialPresenceSetCustomMetadataSignal : Signal<string> { }
    public class GetPersonaWasAuthenticatedByGameCenterSignal : Signal<bool> { }
    public class GetPersonaWasAuthenticatedByGoogleSignal : Signal<bool> { }
    public class HasIdentityConflictSignal : Signal<bool> { }
    public class IdentityConflictScreenBlockingDialogDismissedSignal : Signal<bool> { }
    public class OnChatUnreadMessageCountChangedSignal : Signal<ChatLog> { }
    public class OnNumberOfInvitesChangedSignal : Signal<int> { }
    public class ScreenViewLoadedSignal : Signal<ScreenView> { }
    public class SocialChallengeAllowClientOverrideSignal : Signal<Action> { }
    public class StartFetchDataForIdentityReconciliationSignal : Signal<List<string>> { }
    public class StartedLoginToSecondaryAuthenticatorSignal : Signal<string> { }
    public class FriendAddedSignal : Signal<FriendRecord> { }
    public class InvitationAddedSignal : Signal<FriendRecord> { }
    public class ChallengeReadyForPlaySignal : Signal<ChallengeState> { }
    public class GoogleIncrementAchievementSignal : Signal<string, int> { }
    public class OnIdentityReconciliationHistoryFetchedSignal : Signal<List<string>, string> { }
    public class SocialChallengeAllowClientOpponentDenialSignal : Signal<FriendRecord, Action> { }
    public class SocialChallengeGetClientOpponentDenialReasonSignal : Signal<FriendRecord, Action<string>> { }
    public class SaveToFriendsInformationCacheSignal : Signal<string, FriendCachedInformation> { }
    public class SaveToIdentityReconciliationHistorySignal : Signal<List<string>, string> { }
    public class SendAntFarmTelemetrySignal : Signal<string, Dictionary<string, string>> { }
}
