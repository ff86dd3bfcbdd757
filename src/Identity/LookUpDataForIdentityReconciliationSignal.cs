using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
    /// <summary>
    /// Asks for the server's data on the conflicting personas the social service holds.
    /// </summary>
    public class LookUpDataForIdentityReconciliationSignal : Signal
    {
    }
}
