/*
 * Persists the pending user delta under its own file name, kept apart from the other User files.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Identity
{
    public class UserDeltaPersister : AbstractIdentityBasedPersister<User>
    {
        protected override string GetFileName()
        {
            return "UserDelta";
        }
    }
}
