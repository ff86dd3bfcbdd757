/*
 * Login steps from None through external login, the conflict checks and resolution; the last two
 * share names with the reconciliation statuses.
 */
namespace BravoNor.Social
{
    public enum SocialLoginStatus
    {
        None,
        LaunchedExternalAuthenticator,
        ExternalAuthenticatorFailedOrClosed,
        UserLoggedInPotentialConflicts,
        UserLoggedInNoConflictsFound,
        IdentityConflictResolutionScreenShown,
        ConflictResolvedNoRestartNeeded,
        ConflictResolvedRestartNeeded
    }
}
