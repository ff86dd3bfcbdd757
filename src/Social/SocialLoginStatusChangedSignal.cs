/*
 * Carries a SocialLoginStatus; InitialLoginPromptMediator uses it to restore its buttons.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class SocialLoginStatusChangedSignal : Signal<SocialLoginStatus>
    {
    }
}
