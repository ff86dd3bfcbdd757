/*
 * Says whether resolving a conflict needs a restart.
 */
namespace BravoNor.Social
{
    public enum SocialIdentityReconciliationStatus
    {
        ConflictResolvedNoRestartNeeded,
        ConflictResolvedRestartNeeded
    }
}
