using BravoNor.Identity;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// Stores the funnel progress per identity, under the file name "FunnelProgress".
    /// </summary>
    public class FunnelProgressPersister : AbstractIdentityBasedPersister<FunnelPersistence>
    {
        protected override string GetFileName()
        {
            return "FunnelProgress";
        }
    }
}
