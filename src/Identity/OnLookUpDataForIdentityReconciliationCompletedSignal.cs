using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
    /// <summary>
    /// Carries the looked-up persona data; the set is empty when the lookup failed.
    /// </summary>
    public class OnLookUpDataForIdentityReconciliationCompletedSignal : Signal<IdentityDataSet>
    {
    }
}
