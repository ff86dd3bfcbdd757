/*
 * Holds the user batch SyncUserCommand sends; while the file exists, that batch is unconfirmed.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Identity
{
    public class UserSyncPersister : AbstractIdentityBasedPersister<User>
    {
        protected override string GetFileName()
        {
            return "UserSyncInProgress";
        }
    }
}
