/*
 * Checks for an identity conflict, lists the clashing ids and resolves it to one.
 */
namespace BravoNor.Identity
{
    public interface IdentityConflictManager
    {
        bool HasConflict();

        string[] GetConflictingIds();

        void ResolveConflict(string identityToUse);
    }
}
