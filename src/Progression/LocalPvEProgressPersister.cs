/*
 * Persists ProgressionData through the identity-based persister, using "ProgressionData" as the
 * file name.
 */
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Progression
{
    public class LocalPvEProgressPersister : AbstractIdentityBasedPersister<ProgressionData>
    {
        protected override string GetFileName()
        {
            return "ProgressionData";
        }
    }
}
