/*
 * Stores User data under the file name User, apart from the delta and sync batch files.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Identity
{
    public class UserPersister : AbstractIdentityBasedPersister<User>
    {
        protected override string GetFileName()
        {
            return "User";
        }
    }
}
