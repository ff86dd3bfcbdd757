/*
 * Handles a conflict through a PersonaConflictResolver, which carries the conflicted persona ids.
 */
namespace BravoNor.Identity
{
    public interface IdentityConflictResolver
    {
        void HandleConflict(PersonaConflictResolver resolver);
    }
}
