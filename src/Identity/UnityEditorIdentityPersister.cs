/*
 * Stores UnityEditorIdentity as JSON through the generic persister at a fixed relative path.
 */
using BravoNor.Utilities;

namespace BravoNor.Identity
{
    public class UnityEditorIdentityPersister : GenericJsonPersister<UnityEditorIdentity>
    {
        const string RELATIVE_PATH = "/UnityEditorIdentity";

        public UnityEditorIdentityPersister() : base(RELATIVE_PATH)
        {
        }
    }
}
