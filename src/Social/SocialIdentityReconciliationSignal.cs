/*
 * Signal whose listeners each receive one SocialIdentityReconciliationStatus.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class SocialIdentityReconciliationSignal : Signal<SocialIdentityReconciliationStatus>
    {
    }
}
