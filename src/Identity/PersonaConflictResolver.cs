/*
 * Lists conflicted persona ids, flags an invalid state, and resolves the conflict by picking one
 * active persona id.
 */
namespace BravoNor.Identity
{
    public interface PersonaConflictResolver
    {
        void ResolveConflict(string activePersonaId);

        bool IsInvalid { get; }

        string[] GetConflictedPersonaIds();
    }
}
